using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace PhotoTestTool2;

/// <summary>The projects opened or saved lately, newest first, kept in a file in the user's application data.</summary>
public static class RecentFiles
{
    public const int MaxCount = 10;

    public class Entry
    {
        public string name;
        public string path;

        /// <summary>The project's preview (preview.png in its data folder), or a blank picture when it has none.</summary>
        public SixLabors.ImageSharp.Image GetPreview()
        {
            var preview = Path.Combine(Path.ChangeExtension(path, null) + "_data", "preview.png");
            return File.Exists(preview) ? SixLabors.ImageSharp.Image.Load(preview) : new Image<Rgba32>(64, 64, SixLabors.ImageSharp.Color.White);
        }
    }

    /// <summary>Where the list is kept; one full path a line.</summary>
    public static string StorePath { get; set; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PhotoTestTool2", "recent.txt");

    public static IEnumerable<Entry> GetEntries() =>
        ReadPaths().Where(File.Exists).Select(p => new Entry { name = Path.GetFileNameWithoutExtension(p), path = p });

    public static void Add(string path) =>
        WritePaths(new[] { path }.Concat(ReadPaths().Where(p => !string.Equals(p, path, StringComparison.OrdinalIgnoreCase))).Take(MaxCount));

    public static void Remove(string path) =>
        WritePaths(ReadPaths().Where(p => !string.Equals(p, Path.GetFullPath(path), StringComparison.OrdinalIgnoreCase)));

    public static void Clear() => WritePaths([]);

    private static List<string> ReadPaths() =>
        File.Exists(StorePath) ? File.ReadAllLines(StorePath).Where(l => l.Length > 0).ToList() : [];

    private static void WritePaths(IEnumerable<string> paths)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(StorePath)!);
        File.WriteAllLines(StorePath, paths.ToArray());
    }
}
