using PhotoTestTool2.Images;
using PhotoTestTool2.Project;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace PhotoTestTool2;

/// <summary>The projects opened or saved lately, newest first, kept in a file in the user's application data.</summary>
public static class RecentFiles
{
    public const int MaxCount = 10;

    public class Entry
    {
        public string name;
        public string path;

        /// <summary>
        /// The project's picture, 64×64: its template's first orientation composed of the layers' PNGs that the parse
        /// exported; a blank picture for a project never parsed or a template without a size.
        /// </summary>
        public SixLabors.ImageSharp.Image GetPreview()
        {
            var orientation = Ptt2Project.Load(path).Template?.Frames.FirstOrDefault()?.orientations.Values.FirstOrDefault();
            if (orientation is not { Width: > 0, Height: > 0 })
                return new Image<Rgba32>(64, 64, SixLabors.ImageSharp.Color.White);
            var image = ImageExporter.MakeImage(orientation.Layers.Where(x => File.Exists(x.LayerPngPath)), new System.Drawing.Rectangle(0, 0, orientation.Width, orientation.Height));
            image.Mutate(x => x.Resize(new ResizeOptions { Size = new(64, 64), Mode = ResizeMode.Pad }).BackgroundColor(SixLabors.ImageSharp.Color.White));
            return image;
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
