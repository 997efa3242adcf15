// Stand-in for Photoshop's document file (*.psd): the stand-in's own format under the .psd name, the one all of
// the program's jobs use. A ZIP holding manifest.xml and one PNG per pixel layer:
//   <document width="1200" height="1600">
//     <layer id="1" name="Background" kind="background" left="0" top="0" right="1200" bottom="1600" opacity="100"
//            visible="true" png="layers/1.png" />          (layers top first; kind "normal" for a pixel layer,
//     <layer id="2" name="Vertical" kind="set" ...>...</layer>   "set" for a layer set, which holds its layers as
//     <layer id="3" name="Map" kind="gradientMap" noise="false" ...>   child elements; "gradientMap" for a gradient
//       <color location="0" midpoint="50" color="#000000" />          map adjustment layer with its colour and
//       <transparency location="100" midpoint="50" opacity="100" />   transparency stops, locations in percent)
//     </layer>
//     <frame delay="0.1" layers="1 2" />                   (animation frames in order: delay in seconds and the
//   </document>                                             ids of the layers visible in the frame)
// A layer's PNG covers its bounds. A real .psd can't be read here.
using System.IO.Compression;
using System.Globalization;
using System.Xml.Linq;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Photoshop;

// A layer of the tree: an art layer with its pixels at Bounds, or a layer set with its own layers.
internal class LayerNode
{
    public const string NormalKind = "normal";
    public const string SetKind = "set";
    public const string BackgroundKind = "background";
    public const string GradientMapKind = "gradientMap";

    public int Id { get; set; }
    public string Name { get; set; } = "";
    public string Kind { get; set; } = NormalKind;
    public Rectangle Bounds { get; set; }
    public double Opacity { get; set; } = 100;
    public bool Visible { get; set; } = true;
    public Image<Rgba32>? Image { get; set; }
    public List<LayerNode> Layers { get; } = [];
    public GradientStops? Gradient { get; set; }

    // What the layer covers: a pixel layer its image, a set its layers, anything else nothing.
    public Rectangle PixelBounds => this.Image != null ? this.Bounds
        : this.Layers.Select(x => x.PixelBounds).Where(x => !x.IsEmpty).DefaultIfEmpty().Aggregate(Rectangle.Union);

    // Paints area with color (over what is there), growing the layer's image to cover it.
    public void Fill(Rectangle area, Color color)
    {
        var bounds = this.Image == null ? area : Rectangle.Union(this.Bounds, area);
        var image = new Image<Rgba32>(bounds.Width, bounds.Height);
        image.Mutate(x =>
        {
            if (this.Image != null)
            {
                x.DrawImage(this.Image, new Point(this.Bounds.X - bounds.X, this.Bounds.Y - bounds.Y), 1);
            }

            using var fill = new Image<Rgba32>(area.Width, area.Height, color);
            x.DrawImage(fill, new Point(area.X - bounds.X, area.Y - bounds.Y), 1);
        });
        this.Image?.Dispose();
        this.Image = image;
        this.Bounds = bounds;
    }
}

// A gradient map's gradient: colour stops (location and midpoint in percent, colour) and transparency stops
// (location, midpoint, opacity in percent), or a noise gradient, which has none.
internal class GradientStops
{
    public bool Noise { get; set; }
    public List<(double Location, double Midpoint, Color Color)> Colors { get; } = [];
    public List<(double Location, double Midpoint, double Opacity)> Transparency { get; } = [];
}

internal class AnimationFrame
{
    public double Delay { get; set; }
    public List<int> VisibleLayerIds { get; } = [];
}

internal static class DocumentFile
{
    private const string ManifestName = "manifest.xml";

    public static void Write(Document document, string path)
    {
        using var zip = new ZipArchive(File.Create(path), ZipArchiveMode.Create);
        var root = new XElement("document",
            new XAttribute("width", document.PixelWidth),
            new XAttribute("height", document.PixelHeight),
            document.Nodes.Select(x => WriteLayer(x, zip)),
            document.Frames.Select(x => new XElement("frame",
                new XAttribute("delay", x.Delay),
                new XAttribute("layers", string.Join(" ", x.VisibleLayerIds)))));
        using var manifest = zip.CreateEntry(ManifestName).Open();
        new XDocument(root).Save(manifest);
    }

    public static Document Read(string path, Documents owner)
    {
        using var zip = new ZipArchive(File.OpenRead(path), ZipArchiveMode.Read);
        var manifestEntry = zip.GetEntry(ManifestName) ?? throw new InvalidDataException(path + ": not a document of the Photoshop stand-in.");
        XElement root;
        using (var manifest = manifestEntry.Open())
            root = XDocument.Load(manifest).Root!;
        var document = new Document(owner, Int(root, "width"), Int(root, "height"), System.IO.Path.GetFileName(path));
        document.Nodes.AddRange(root.Elements("layer").Select(x => ReadLayer(x, zip)));
        document.LastLayerId = document.AllNodes().Select(x => x.Id).DefaultIfEmpty(0).Max();
        document.ActiveNode = document.Nodes.FirstOrDefault();
        foreach (var element in root.Elements("frame"))
        {
            var frame = new AnimationFrame { Delay = Number(element, "delay") };
            frame.VisibleLayerIds.AddRange(((string)element.Attribute("layers") ?? "")
                .Split([' '], StringSplitOptions.RemoveEmptyEntries).Select(x => int.Parse(x, CultureInfo.InvariantCulture)));
            document.Frames.Add(frame);
        }
        document.SetFile(path);
        return document;
    }

    private static XElement WriteLayer(LayerNode layer, ZipArchive zip)
    {
        var element = new XElement("layer",
            new XAttribute("id", layer.Id),
            new XAttribute("name", layer.Name),
            new XAttribute("kind", layer.Kind),
            new XAttribute("left", layer.Bounds.Left),
            new XAttribute("top", layer.Bounds.Top),
            new XAttribute("right", layer.Bounds.Right),
            new XAttribute("bottom", layer.Bounds.Bottom),
            new XAttribute("opacity", layer.Opacity),
            new XAttribute("visible", layer.Visible),
            layer.Layers.Select(x => WriteLayer(x, zip)));
        if (layer.Gradient != null)
        {
            element.Add(new XAttribute("noise", layer.Gradient.Noise),
                layer.Gradient.Colors.Select(x => new XElement("color", new XAttribute("location", x.Location), new XAttribute("midpoint", x.Midpoint),
                    new XAttribute("color", "#" + x.Color.ToHex()[..6]))),
                layer.Gradient.Transparency.Select(x => new XElement("transparency", new XAttribute("location", x.Location),
                    new XAttribute("midpoint", x.Midpoint), new XAttribute("opacity", x.Opacity))));
        }

        if (layer.Image != null)
        {
            var png = "layers/" + layer.Id + ".png";
            using (var stream = zip.CreateEntry(png).Open())
                layer.Image.SaveAsPng(stream);
            element.Add(new XAttribute("png", png));
        }
        return element;
    }

    private static LayerNode ReadLayer(XElement element, ZipArchive zip)
    {
        var left = Int(element, "left");
        var top = Int(element, "top");
        var layer = new LayerNode
        {
            Id = Int(element, "id"),
            Name = (string)element.Attribute("name") ?? "",
            Kind = (string)element.Attribute("kind") ?? LayerNode.NormalKind,
            Bounds = Rectangle.FromLTRB(left, top, Int(element, "right"), Int(element, "bottom")),
            Opacity = Number(element, "opacity"),
            Visible = (bool?)element.Attribute("visible") ?? true,
        };
        var png = (string)element.Attribute("png");
        if (png != null)
        {
            using var stream = (zip.GetEntry(png) ?? throw new InvalidDataException(png + " is missing.")).Open();
            layer.Image = SixLabors.ImageSharp.Image.Load<Rgba32>(stream);
        }
        layer.Layers.AddRange(element.Elements("layer").Select(x => ReadLayer(x, zip)));
        if (layer.Kind == LayerNode.GradientMapKind)
        {
            layer.Gradient = new GradientStops { Noise = (bool?)element.Attribute("noise") ?? false };
            layer.Gradient.Colors.AddRange(element.Elements("color").Select(x =>
                (Number(x, "location"), Number(x, "midpoint"), Color.ParseHex((string)x.Attribute("color")))));
            layer.Gradient.Transparency.AddRange(element.Elements("transparency").Select(x =>
                (Number(x, "location"), Number(x, "midpoint"), Number(x, "opacity"))));
        }

        return layer;
    }

    private static int Int(XElement element, string name) => (int?)element.Attribute(name) ?? 0;

    private static double Number(XElement element, string name) => (double?)element.Attribute(name) ?? 0;
}
