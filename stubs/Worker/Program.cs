// Stand-in for the renderer (the worker that applies a prepared template to photos).
// Usage: Worker <resources folder> <result path (.jpg/.png/.gif)> <photo> [<photo> ...]
// Reads resources/inserttemplate.xml and composes a plain result: the basis image of the orientation
// closest to the first photo (unless the template is transparent), then each layer by id (of a
// template with several orientations, only the layers of the one that suits the photo): its layer
// image, or for a user-photo layer the photo at its image_index, stretched to the rectangle of its
// insert points (the whole frame without them; on an auto-resized canvas in proportion to the frame), drawn with its opacity. Methods, masks and
// detections are not applied. A .gif result gets one frame per animation frame index.
using System.Globalization;
using System.Xml.Linq;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Worker;

internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length < 3)
        {
            Console.Error.WriteLine("Usage: Worker <resources folder> <result path> <photo> [<photo> ...]");
            return 2;
        }
        try
        {
            Render(args[0], args[1], args.Skip(2).ToList());
            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.Message);
            return 1;
        }
    }

    private static string? Attr(XElement e, string name) => e.Attribute(name)?.Value;

    private static float Number(XElement e, string name, float fallback) =>
        Attr(e, name) is { } v ? float.Parse(v, CultureInfo.InvariantCulture) : fallback;

    private static void Render(string resources, string resultPath, List<string> photos)
    {
        var root = XDocument.Load(Path.Combine(resources, "inserttemplate.xml")).Root!;
        var template = root.Element("TEMPLATE") ?? new XElement("TEMPLATE");
        bool transparent = Attr(root, "transparent") == "1";
        var autoResize = template.Element("AUTO_RESIZE");
        var bases = template.Element("BACKGROUND_BASIS")?.Elements("LAYER").ToList() ?? [];
        var layers = template.Element("LAYERS")?.Elements("INSERT_IMAGE").OrderBy(x => Number(x, "id", 0)).ToList() ?? [];

        using var firstPhoto = Image.Load<Rgba32>(photos[0]);
        float photoProportion = (float)firstPhoto.Width / firstPhoto.Height;
        // The orientation of the template proportion closest to the photo's (basis layers first on a
        // tie); the layers of the other orientations are skipped, those of proportion 0 belong to all.
        var proportions = bases.Concat(layers).Select(x => Number(x, "proportion", 0)).Where(x => x != 0).ToList();
        int orientation = proportions.Count == 0 ? 0
            : OrientationOf(proportions.OrderBy(x => Math.Abs(x - photoProportion)).First());
        layers = layers.Where(x => Number(x, "proportion", 0) == 0 || OrientationOf(Number(x, "proportion", 0)) == orientation).ToList();
        string? basisFile = bases
            .OrderBy(x => Math.Abs(Number(x, "proportion", 0) - photoProportion))
            .Select(x => Attr(x, "file")).FirstOrDefault();
        using Image<Rgba32>? basis = basisFile != null ? Image.Load<Rgba32>(Path.Combine(resources, basisFile)) : null;

        Size size = autoResize != null && Attr(autoResize, "enabled") == "true"
            ? Image.Identify(Photo(photos, (int)Number(autoResize, "image_index", 0))).Size()
            : basis?.Size() ?? firstPhoto.Size();

        // An auto-resized canvas takes the template's layers in proportion to the frame (the basis image's size).
        SizeF scale = basis == null ? new(1, 1) : new((float)size.Width / basis.Width, (float)size.Height / basis.Height);

        var frames = layers.SelectMany(Frames).Where(f => f >= 0).Distinct().OrderBy(f => f).ToList();
        bool animated = Path.GetExtension(resultPath).Equals(".gif", StringComparison.OrdinalIgnoreCase) && frames.Count > 0;
        if (!animated)
            frames = [-1];

        Image<Rgba32>? result = null;
        foreach (int frame in frames)
        {
            var canvas = new Image<Rgba32>(size.Width, size.Height, transparent ? Color.Transparent : Color.White);
            if (!transparent && basis != null)
                canvas.Mutate(c => c.DrawImage(basis.Clone(b => b.Resize(size)), 1f));
            foreach (var layer in layers.Where(l => !animated || Attr(l, "frame_index") == null || Frames(l).Contains(frame)))
                DrawLayer(canvas, layer, resources, photos, scale);
            if (result == null)
                result = canvas;
            else
            {
                result.Frames.AddFrame(canvas.Frames.RootFrame);
                canvas.Dispose();
            }
        }
        foreach (var f in result!.Frames)
            f.Metadata.GetGifMetadata().FrameDelay = 50;
        result.Save(resultPath);
        result.Dispose();
    }

    /// <summary>The orientation a proportion (width / height) falls in, as the program's TemplateOrientation reads it:
    /// stories, vertical, square, horizontal, panorama.</summary>
    private static int OrientationOf(float proportion) =>
        proportion <= 0.6f ? 1 : proportion < 0.9f ? 2 : proportion <= 1.12f ? 3 : proportion <= 2f ? 4 : 5;

    private static IEnumerable<int> Frames(XElement layer) =>
        Attr(layer, "frame_index")?.Split(',').Select(x => int.Parse(x.Trim(), CultureInfo.InvariantCulture)) ?? [-1];

    private static string Photo(List<string> photos, int index) => photos[Math.Min(Math.Max(index, 0), photos.Count - 1)];

    private static void DrawLayer(Image<Rgba32> canvas, XElement layer, string resources, List<string> photos, SizeF scale)
    {
        float opacity = Number(layer, "opacity", 100) / 100f;
        if (opacity <= 0)
            return;
        string source = Attr(layer, "layer_image") is { Length: > 0 } file
            ? Path.Combine(resources, file)
            : Photo(photos, (int)Number(layer, "image_index", 0));

        Rectangle rect = new(0, 0, canvas.Width, canvas.Height);
        var corners = layer.Element("INSERT_POINTS")?.Elements()
            .Where(p => p.Attribute("x") != null)
            .Select(p => new Point((int)(Number(p, "x", 0) * scale.Width), (int)(Number(p, "y", 0) * scale.Height))).ToList();
        if (corners is { Count: > 0 })
        {
            int left = corners.Min(p => p.X), top = corners.Min(p => p.Y);
            rect = new Rectangle(left, top, Math.Max(1, corners.Max(p => p.X) - left), Math.Max(1, corners.Max(p => p.Y) - top));
        }

        using var image = Image.Load<Rgba32>(source);
        image.Mutate(i => i.Resize(rect.Size));
        canvas.Mutate(c => c.DrawImage(image, rect.Location, opacity));
    }
}
