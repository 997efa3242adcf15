// Stand-in for Photoshop's layer objects: Layer (what ArtLayer and LayerSet share), ArtLayer (a pixel layer, or an
// adjustment layer such as a gradient map), LayerSet (a group), the Layers collection of a document or a layer set and
// the ArtLayers / LayerSets collections of a document, top layer first, as Photoshop lists them. Each wraps one node of
// the document's tree.
using System.Collections;
using SixLabors.ImageSharp;

namespace Photoshop;

public abstract class Layer
{
    private protected Layer(Document document, LayerNode node)
    {
        this.Document = document;
        this.Node = node;
    }

    internal Document Document { get; }

    internal LayerNode Node { get; }

    public int id => this.Node.Id;

    public string Name { get => this.Node.Name; set => this.Node.Name = value; }

    // Setting it while the document shows an animation frame changes that frame, as Photoshop does.
    public bool Visible { get => this.Node.Visible; set => this.Document.SetVisible(this.Node, value); }

    // Percent, 0..100.
    public double Opacity { get => this.Node.Opacity; set => this.Node.Opacity = value; }

    // Left, top, right and bottom in pixels, as Photoshop gives them (an array of numbers).
    public object Bounds
    {
        get
        {
            var bounds = this.Node.PixelBounds;
            return new object[] { (double)bounds.Left, (double)bounds.Top, (double)bounds.Right, (double)bounds.Bottom };
        }
    }

    public void Delete() => this.Document.Remove(this.Node);

    // A copy of the layer (a layer set with its layers), with ids of its new document, visible in that document's
    // animation frames where it is visible: placed at the end of a document or a layer set, or before (above) a layer.
    private protected Layer DuplicateNode(object RelativeObject, PsElementPlacement InsertionLocation)
    {
        var (document, container, index) = (RelativeObject, InsertionLocation) switch
        {
            (Document d, PsElementPlacement.psPlaceAtEnd) => (d, d.Nodes, d.Nodes.Count),
            (LayerSet s, PsElementPlacement.psPlaceAtEnd) => (s.Document, s.Node.Layers, s.Node.Layers.Count),
            (Layer l, PsElementPlacement.psPlaceBefore) => (l.Document, l.Document.ContainerOf(l.Node), l.Document.ContainerOf(l.Node).IndexOf(l.Node)),
            _ => throw new System.Runtime.InteropServices.COMException("The placement is not available."),
        };
        var copy = Copy(this.Node, document);
        container.Insert(index, copy);
        return document.Wrap(copy);
    }

    private static LayerNode Copy(LayerNode node, Document document)
    {
        var copy = new LayerNode
        {
            Id = ++document.LastLayerId, Name = node.Name, Kind = node.Kind, Bounds = node.Bounds, Opacity = node.Opacity,
            Visible = node.Visible, Image = node.Image?.Clone(), Gradient = node.Gradient,
        };
        copy.Layers.AddRange(node.Layers.Select(x => Copy(x, document)));
        if (copy.Visible)
        {
            document.Frames.ForEach(x => x.VisibleLayerIds.Add(copy.Id));
        }

        return copy;
    }
}

public class ArtLayer : Layer
{
    internal ArtLayer(Document document, LayerNode node)
        : base(document, node)
    {
    }

    public PsLayerKind Kind => this.Node.Gradient != null ? PsLayerKind.psGradientMapLayer : PsLayerKind.psNormalLayer;

    public bool IsBackgroundLayer => this.Node.Kind == LayerNode.BackgroundKind;

    public ArtLayer Duplicate(object RelativeObject, PsElementPlacement InsertionLocation) =>
        (ArtLayer)this.DuplicateNode(RelativeObject, InsertionLocation);
}

public class LayerSet : Layer
{
    internal LayerSet(Document document, LayerNode node)
        : base(document, node)
    {
    }

    public Layers Layers => new(this.Document, this.Node.Layers);

    public LayerSet Duplicate(object RelativeObject, PsElementPlacement InsertionLocation) =>
        (LayerSet)this.DuplicateNode(RelativeObject, InsertionLocation);
}

// The art layers and layer sets of a container, top first.
public class Layers : IEnumerable
{
    private protected Layers(Document document, List<LayerNode> nodes, string? kind)
    {
        this.Document = document;
        this.Nodes = nodes;
        this.Kind = kind;
    }

    internal Layers(Document document, List<LayerNode> nodes)
        : this(document, nodes, null)
    {
    }

    private protected Document Document { get; }

    private protected List<LayerNode> Nodes { get; }

    // The kind of layer the collection holds: set, art (any other), or both (null).
    private string? Kind { get; }

    private IEnumerable<LayerNode> Items => this.Nodes.Where(x => this.Kind == null || (x.Kind == LayerNode.SetKind) == (this.Kind == LayerNode.SetKind));

    public IEnumerator GetEnumerator() => this.Items.Select(this.Document.Wrap).ToList().GetEnumerator();

    // A new layer above the active layer, in its layer set (at the document's top when it has none); it becomes the
    // active layer, visible in every animation frame.
    private protected LayerNode AddNode(string kind)
    {
        var node = new LayerNode { Id = ++this.Document.LastLayerId, Name = "Layer " + this.Document.LastLayerId, Kind = kind };
        var container = this.Document.ContainerOf(this.Document.ActiveNode);
        container.Insert(Math.Max(0, container.IndexOf(this.Document.ActiveNode!)), node);
        this.Document.Frames.ForEach(x => x.VisibleLayerIds.Add(node.Id));
        this.Document.ActiveNode = node;
        return node;
    }
}

public class ArtLayers : Layers
{
    internal ArtLayers(Document document, List<LayerNode> nodes)
        : base(document, nodes, LayerNode.NormalKind)
    {
    }

    public ArtLayer Add() => (ArtLayer)this.Document.Wrap(this.AddNode(LayerNode.NormalKind));
}

public class LayerSets : Layers
{
    internal LayerSets(Document document, List<LayerNode> nodes)
        : base(document, nodes, LayerNode.SetKind)
    {
    }

    public LayerSet Add() => (LayerSet)this.Document.Wrap(this.AddNode(LayerNode.SetKind));
}

// The rectangle selection of a document: selected, then filled into the active layer.
public class Selection
{
    private readonly Document document;

    internal Selection(Document document) => this.document = document;

    // Region: the corner points ([x, y] pairs) of the area; the stand-in selects their bounding rectangle.
    public void Select(object Region)
    {
        var points = ((IEnumerable)Region).Cast<IEnumerable>().Select(x => x.Cast<object>().Select(Convert.ToDouble).ToArray()).ToList();
        var (left, top) = ((int)points.Min(x => x[0]), (int)points.Min(x => x[1]));
        this.document.SelectionBounds = Rectangle.FromLTRB(left, top, (int)points.Max(x => x[0]), (int)points.Max(x => x[1]));
    }

    // Fills the selection of the active art layer with FillType (a SolidColor).
    public void Fill(object FillType)
    {
        var rgb = ((SolidColor)FillType).RGB;
        var color = Color.FromRgb((byte)rgb.Red, (byte)rgb.Green, (byte)rgb.Blue);
        this.document.ActiveNode!.Fill(this.document.SelectionBounds ?? throw new System.Runtime.InteropServices.COMException("Nothing is selected."), color);
    }

    public void Deselect() => this.document.SelectionBounds = null;
}

public enum PsLayerKind
{
    psNormalLayer = 1,
    psGradientMapLayer = 13,
}

public enum PsElementPlacement
{
    psPlaceAtEnd = 2,
    psPlaceBefore = 3,
}

public enum PsDialogModes
{
    psDisplayNoDialogs = 3,
}
