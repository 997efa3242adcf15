// Part of the Photoshop stand-in: its own document format, written under the .psd name. A ZIP holding
// manifest.txt (first line: width, height, resolution; then one line per layer or group, top to bottom and
// groups before their content: kind, depth, visible, opacity, name, tab-separated) and layerN.png for the
// art layer on manifest line N. Other images open as a one-layer document.
using System.Globalization;
using System.IO.Compression;
using System.Drawing.Imaging;

namespace Photoshop;

internal static class DocumentFile
{
    private const string Manifest = "manifest.txt";

    public static void Save(Document document, string path)
    {
        using var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create);
        var lines = new List<string> { Invariant($"{document.Width}\t{document.Height}\t{document.Resolution}") };
        Write(document, 0);
        using (var writer = new StreamWriter(zip.CreateEntry(Manifest).Open()))
        {
            writer.Write(string.Join("\n", lines));
        }

        void Write(LayerContainer container, int depth)
        {
            foreach (var item in container.Items)
            {
                if (item is LayerSet set)
                {
                    lines.Add(Invariant($"set\t{depth}\t{set.Visible}\t{set.Opacity}\t{set.Name}"));
                    Write(set, depth + 1);
                }
                else if (item is ArtLayer layer)
                {
                    lines.Add(Invariant($"art\t{depth}\t{layer.Visible}\t{layer.Opacity}\t{layer.Name}"));
                    using var png = zip.CreateEntry($"layer{lines.Count - 1}.png").Open();
                    layer.Pixels.Save(png, ImageFormat.Png);
                }
            }
        }
    }

    public static Document Load(Application application, string path)
    {
        Document document;
        if (!string.Equals(System.IO.Path.GetExtension(path), ".psd", StringComparison.OrdinalIgnoreCase))
        {
            using var image = new Bitmap(path);
            document = new Document(application, image.Width, image.Height, 72, "");
            var layer = document.ArtLayers.Add();
            layer.Name = "Background";
            using var graphics = Graphics.FromImage(layer.Pixels);
            graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
        }
        else
        {
            using var zip = ZipFile.OpenRead(path);
            string[] lines;
            using (var reader = new StreamReader(zip.GetEntry(Manifest)!.Open()))
            {
                lines = reader.ReadToEnd().Split('\n');
            }

            var size = lines[0].Split('\t').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            document = new Document(application, size[0], size[1], size[2], "");
            // The containers open at each depth: the document at 0, then the groups being read.
            var containers = new List<LayerContainer> { document };
            for (var i = 1; i < lines.Length; i++)
            {
                var fields = lines[i].Split(['\t'], 5);
                var depth = int.Parse(fields[1], CultureInfo.InvariantCulture);
                var parent = containers[depth];
                containers.RemoveRange(depth + 1, containers.Count - depth - 1);
                object item;
                if (fields[0] == "set")
                {
                    var set = new LayerSet(document, fields[4]) { Visible = bool.Parse(fields[2]), Opacity = double.Parse(fields[3], CultureInfo.InvariantCulture) };
                    containers.Add(set);
                    item = set;
                }
                else
                {
                    var layer = new ArtLayer(document, fields[4]) { Visible = bool.Parse(fields[2]), Opacity = double.Parse(fields[3], CultureInfo.InvariantCulture) };
                    using (var png = zip.GetEntry($"layer{i}.png")!.Open())
                    using (var image = new Bitmap(png))
                    using (var graphics = Graphics.FromImage(layer.Pixels))
                    {
                        graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
                    }

                    document.ActiveLayer ??= layer;
                    item = layer;
                }

                parent.Items.Add(item);
            }
        }

        document.SetFullName(path);
        return document;
    }

    private static string Invariant(FormattableString text) => text.ToString(CultureInfo.InvariantCulture);
}
