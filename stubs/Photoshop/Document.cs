// Stand-in for Photoshop's Document: an open document in memory (its size, layers and animation frames),
// known by its file once it has one.
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace Photoshop;

public class Document
{
    private readonly Documents owner;
    private readonly Dictionary<LayerNode, Layer> wrappers = [];

    internal Document(Documents owner, int width, int height, string name)
    {
        this.owner = owner;
        this.PixelWidth = width;
        this.PixelHeight = height;
        this.Name = name;
    }

    // The file name; a new document's name until it is saved.
    public string Name { get; private set; }

    // The full path of the document's file; empty while it has none.
    public string FullName { get; private set; } = "";

    public double Width => this.PixelWidth;

    public double Height => this.PixelHeight;

    public Layers Layers => new(this, this.Nodes);

    public ArtLayers ArtLayers => new(this, this.Nodes);

    public LayerSets LayerSets => new(this, this.Nodes);

    // The layer the next commands act on (an ArtLayer or a LayerSet).
    public object ActiveLayer
    {
        get => this.Wrap(this.ActiveNode ?? throw new System.Runtime.InteropServices.COMException("The document has no layers."));
        set => this.ActiveNode = ((Layer)value).Node;
    }

    public Selection Selection => new(this);

    internal int PixelWidth { get; }

    internal int PixelHeight { get; }

    // The layer tree, top layer first, as Photoshop lists layers.
    internal List<LayerNode> Nodes { get; } = [];

    internal LayerNode? ActiveNode { get; set; }

    internal Rectangle? SelectionBounds { get; set; }

    // The animation frames; none when the document is not animated.
    internal List<AnimationFrame> Frames { get; } = [];

    // The frame the layers' visibility shows (0-based).
    internal int CurrentFrame { get; set; }

    internal int LastLayerId { get; set; }

    // Writes the document to SaveIn, which becomes its file; with PNGSaveOptions, writes the visible layers as one
    // PNG image and keeps the document's own file.
    public void SaveAs(string SaveIn, object? Options = null, bool AsCopy = false)
    {
        var path = System.IO.Path.GetFullPath(SaveIn);
        if (Options is PNGSaveOptions)
        {
            using var composite = this.Composite();
            composite.SaveAsPng(path);
            return;
        }

        DocumentFile.Write(this, path);
        if (!AsCopy)
        {
            this.SetFile(path);
        }
    }

    // Writes the document to its file.
    public void Save()
    {
        if (this.FullName.Length == 0)
        {
            throw new System.Runtime.InteropServices.COMException("The document has no file yet.");
        }

        DocumentFile.Write(this, this.FullName);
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
        this.Nodes.Add(new LayerNode
        {
            Id = ++this.LastLayerId,
            Name = "Background",
            Kind = LayerNode.BackgroundKind,
            Bounds = new Rectangle(0, 0, this.PixelWidth, this.PixelHeight),
            Image = new Image<Rgba32>(this.PixelWidth, this.PixelHeight, Color.White),
        });
        this.ActiveNode = this.Nodes[0];
    }

    internal Layer Wrap(LayerNode node)
    {
        if (!this.wrappers.TryGetValue(node, out var layer))
        {
            layer = node.Kind == LayerNode.SetKind ? new LayerSet(this, node) : new ArtLayer(this, node);
            this.wrappers[node] = layer;
        }

        return layer;
    }

    internal IEnumerable<LayerNode> AllNodes() => Enumerate(this.Nodes);

    internal void SetVisible(LayerNode node, bool visible)
    {
        node.Visible = visible;
        if (this.Frames.Count > 0)
        {
            var ids = this.Frames[this.CurrentFrame].VisibleLayerIds;
            ids.Remove(node.Id);
            if (visible)
            {
                ids.Add(node.Id);
            }
        }
    }

    // The list holding node: the document's, or its layer set's.
    internal List<LayerNode> ContainerOf(LayerNode? node) =>
        new[] { this.Nodes }.Concat(this.AllNodes().Select(x => x.Layers)).FirstOrDefault(x => x.Contains(node!)) ?? this.Nodes;

    internal void Remove(LayerNode node)
    {
        this.ContainerOf(node).Remove(node);

        this.Frames.ForEach(x => x.VisibleLayerIds.Remove(node.Id));
        if (this.ActiveNode == node)
        {
            this.ActiveNode = this.Nodes.FirstOrDefault();
        }
    }

    // Shows the layers of frame index: each layer's visibility becomes the frame's.
    internal void SelectFrame(int index)
    {
        this.CurrentFrame = index;
        foreach (var node in this.AllNodes())
        {
            node.Visible = this.Frames[index].VisibleLayerIds.Contains(node.Id);
        }
    }

    // An animation has at least the frame the document shows; it is made when a frame command first needs it.
    internal void EnsureFrames()
    {
        if (this.Frames.Count == 0)
        {
            var frame = new AnimationFrame();
            frame.VisibleLayerIds.AddRange(this.AllNodes().Where(x => x.Visible).Select(x => x.Id));
            this.Frames.Add(frame);
            this.CurrentFrame = 0;
        }
    }

    // The visible pixel layers drawn bottom up with their opacity (adjustment layers are not applied).
    private Image<Rgba32> Composite()
    {
        var image = new Image<Rgba32>(this.PixelWidth, this.PixelHeight);
        void Draw(IEnumerable<LayerNode> nodes, float opacity)
        {
            foreach (var node in nodes.Reverse().Where(x => x.Visible))
            {
                var nodeOpacity = opacity * (float)node.Opacity / 100;
                Draw(node.Layers, nodeOpacity);
                if (node.Image != null)
                {
                    image.Mutate(x => x.DrawImage(node.Image, new Point(node.Bounds.X, node.Bounds.Y), nodeOpacity));
                }
            }
        }

        Draw(this.Nodes, 1);
        return image;
    }

    private static IEnumerable<LayerNode> Enumerate(IEnumerable<LayerNode> nodes) =>
        nodes.SelectMany(x => new[] { x }.Concat(Enumerate(x.Layers)));
}
