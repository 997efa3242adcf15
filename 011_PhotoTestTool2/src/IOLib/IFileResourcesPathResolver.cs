namespace IOLib;

/// <summary>Finds files shipped beside the program (data files, bundled photos).</summary>
public interface IFileResourcesPathResolver
{
    string Resolve(params string[] pathParts);
}
