namespace IOLib;

<<<<<<< HEAD
/// <summary>
/// Finds the program's resource files (help site, test photos, runtimes) by their path parts.
/// </summary>
public interface IFileResourcesPathResolver
{
    string Resolve(params string[] parts);
=======
/// <summary>Finds files shipped beside the program (data files, bundled photos).</summary>
public interface IFileResourcesPathResolver
{
    string Resolve(params string[] pathParts);
>>>>>>> main
}
