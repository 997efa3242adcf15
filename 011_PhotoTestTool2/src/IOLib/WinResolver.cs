namespace IOLib;

/// <summary>
/// Resolves resource paths against the folder the program runs from.
/// </summary>
public class WinResolver : IFileResourcesPathResolver
{
    public string Resolve(params string[] parts) => Path.Combine([AppDomain.CurrentDomain.BaseDirectory, .. parts]);
}
