using System.IO;

namespace SharedInstallPathValidation;

/// <summary>The program's folders: its per-user data folder and the check of its install folder.</summary>
public static class SharedPathLogic
{
    private const string AppFolderName = "PhotoTestTool2";

    /// <summary>The program's folder under the user's application data (created when missing).</summary>
    public static string GetMyAppDataSubfolder()
    {
        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppFolderName);
        Directory.CreateDirectory(path);
        return path;
    }

    /// <summary>
    /// The install folder is valid when it is a rooted path of plain ASCII characters with none that a
    /// path may not hold: the worker it starts takes the path in its narrow command line.
    /// </summary>
    public static bool InstallPathValid(string path)
    {
        return !string.IsNullOrWhiteSpace(path)
            && Path.IsPathRooted(path)
            && path.All(c => c >= ' ' && c < 127)
            && path.IndexOfAny(Path.GetInvalidPathChars()) < 0;
    }
}
