using System;

namespace SystemDialogs
{
    /// <summary>
    /// Implements <see cref="IShowInExplorer"/> on Windows based on explorer.exe.
    /// </summary>
    public class ShowInExplorerImpl : IShowInExplorer
    {
        /// <inheritdoc />
        public void ShowInExplorer(string path, bool openTarget)
        {
            string operation = openTarget ? "open" : "select";
            // Quotes are stripped so the path cannot close the quoted argument early; a null path
            // stays null and yields an empty quoted argument.
            string safePath = path?.Replace("\"", string.Empty);

            // Disposing releases only the process handle; explorer.exe keeps running.
            using var _ = System.Diagnostics.Process.Start("explorer.exe", $"/{operation}, \"{safePath}\"");
        }
    }
}
