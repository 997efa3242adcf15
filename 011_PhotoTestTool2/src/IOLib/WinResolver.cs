namespace IOLib;

/// <summary>
/// The resolver WebControl names: resource paths against the folder the program runs from.
/// </summary>
public class WinResolver : IFileResourcesPathResolver
{
    public string Resolve(params string[] pathParts) =>
        Path.Combine([AppDomain.CurrentDomain.BaseDirectory, .. pathParts]);
}
