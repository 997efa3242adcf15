using System.Diagnostics;

namespace SysLib;

public static class SystemUtils
{
    /// <summary>
    /// Opens the address in the user's default browser (the shell's handler on Windows, xdg-open
    /// elsewhere).
    /// </summary>
    public static void OpenHyperlink(string url)
    {
        var startInfo = Environment.OSVersion.Platform == PlatformID.Unix
            ? new ProcessStartInfo("xdg-open", $"\"{url}\"") { UseShellExecute = false }
            : new ProcessStartInfo(url) { UseShellExecute = true };
        using (Process.Start(startInfo))
        {
        }
    }
}
