namespace IOLib;

public static class FilesystemUtils
{
    /// <summary>Copies the folder tree; existing files are replaced only when <paramref name="overwrite"/> is set.</summary>
    public static void CopyDirectory(string source, string destination, bool overwrite)
    {
        Directory.CreateDirectory(destination);
        foreach (var file in Directory.GetFiles(source))
            File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), overwrite);
        foreach (var dir in Directory.GetDirectories(source))
            CopyDirectory(dir, Path.Combine(destination, Path.GetFileName(dir)), overwrite);
    }

    /// <summary>Deletes the file if it exists; with <paramref name="throwOnError"/> unset, IO errors are swallowed.</summary>
    public static void DeleteFile(string path, bool throwOnError = true)
    {
        try
        {
            if (File.Exists(path))
                File.Delete(path);
        }
        catch (Exception ex) when (!throwOnError && ex is IOException or UnauthorizedAccessException)
        {
        }
    }
}
