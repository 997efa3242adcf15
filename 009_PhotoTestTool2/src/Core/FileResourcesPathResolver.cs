using IOLib;

namespace PhotoTestTool2.Core;

/// <summary>Finds the files shipped beside the program (Data, TestPhotos, ...) through the resolver the container holds.</summary>
public static class FileResourcesPathResolver
{
    /// <summary>Set by UseCore when the container is built; until then the program's folder.</summary>
    public static IFileResourcesPathResolver Resolver { get; set; } = new WinResolver();

    public static string Resolve(params string[] pathParts) => Resolver.Resolve(pathParts);
}
