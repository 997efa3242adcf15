namespace IOLib;

/// <summary>Resolves resource paths against the program's folder.</summary>
public class AppFolderResourcesPathResolver : IFileResourcesPathResolver
{
    public string Resolve(params string[] pathParts) =>
        Path.Combine([AppDomain.CurrentDomain.BaseDirectory, .. pathParts]);
}
