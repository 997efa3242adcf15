// Stand-in for Photoshop's Document: an open document in memory (its size, layers and animation frames),
// known by its file once it has one.
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Photoshop;

public class Document
{
    private readonly Documents owner;

    internal Document(Documents owner, int width, int height, double resolution, string name)
    {
        this.owner = owner;
        this.PixelWidth = width;
        this.PixelHeight = height;
        this.Resolution = resolution;
        this.Name = name;
    }

    // The file name; a new document's name until it is saved.
    public string Name { get; private set; }

    // The full path of the document's file; empty while it has none.
    public string FullName { get; private set; } = "";

    public double Width => this.PixelWidth;

    public double Height => this.PixelHeight;

    internal int PixelWidth { get; }

    internal int PixelHeight { get; }

    internal double Resolution { get; }

    // The layer tree, top layer first, as Photoshop lists layers.
    internal List<LayerNode> Layers { get; } = [];

    // The animation frames; none when the document is not animated.
    internal List<AnimationFrame> Frames { get; } = [];

    internal int LastLayerId { get; set; }

    // Writes the document to SaveIn, which becomes its file.
    public void SaveAs(string SaveIn)
    {
        var path = System.IO.Path.GetFullPath(SaveIn);
        DocumentFile.Write(this, path);
        this.SetFile(path);
    }

    // Closes the document without saving it.
    public void Close()
    {
        this.owner.Items.Remove(this);
        if (this.owner.Active == this)
        {
            this.owner.Active = this.owner.Items.LastOrDefault();
        }
    }

    internal void SetFile(string path)
    {
        this.FullName = path;
        this.Name = System.IO.Path.GetFileName(path);
    }

    internal void AddBackground()
    {
        this.Layers.Add(new LayerNode
        {
            Id = ++this.LastLayerId,
            Name = "Background",
            Kind = LayerNode.NormalKind,
            Bounds = new Rectangle(0, 0, this.PixelWidth, this.PixelHeight),
            Image = new Image<Rgba32>(this.PixelWidth, this.PixelHeight, Color.White),
        });
    }
}
