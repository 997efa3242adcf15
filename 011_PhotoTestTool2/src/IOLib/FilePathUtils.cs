namespace IOLib;

public static class FilePathUtils
{
    /// <summary>A new unique path in the system temp folder, with <paramref name="extension"/> (".png" or "png") if given.</summary>
    public static string GetTempFilePath(string? extension = null) => GetTempFilePathInFolder(Path.GetTempPath(), extension);

    /// <summary>A new unique path in <paramref name="folder"/>; nothing is created.</summary>
    public static string GetTempFilePathInFolder(string folder, string? extension = null)
    {
        string name = Guid.NewGuid().ToString("N");
        if (!string.IsNullOrEmpty(extension))
            name += extension!.StartsWith(".") ? extension : "." + extension;
        return Path.Combine(folder, name);
    }

    /// <summary>Whether both name the same file (full paths, ignoring case); a null path equals only null.</summary>
    public static bool ComparePaths(string? a, string? b) =>
        a == null || b == null ? a == b : string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase);
}
