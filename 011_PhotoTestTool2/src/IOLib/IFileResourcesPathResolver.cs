namespace IOLib;

/// <summary>
/// Finds the program's resource files (help site, test photos, runtimes) by their path parts.
/// </summary>
public interface IFileResourcesPathResolver
{
    string Resolve(params string[] parts);
}
