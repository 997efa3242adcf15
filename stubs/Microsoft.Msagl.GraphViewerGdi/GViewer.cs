// Stand-in for Microsoft.Msagl.GraphViewerGdi.GViewer: a control that lays out a Drawing.Graph with
// the layered (Sugiyama) layout of the layout core and draws the nodes as labelled boxes and the
// edges as routed curves with arrowheads, fitted to the control and centred in it. Dragging pans while
// PanButtonPressed is set; the mouse wheel zooms.
using Microsoft.Msagl.Core.Geometry;
using Microsoft.Msagl.Core.Geometry.Curves;
using Microsoft.Msagl.Core.Layout;
using Microsoft.Msagl.Layout.Layered;
using Microsoft.Msagl.Miscellaneous;
using DrawingGraph = Microsoft.Msagl.Drawing.Graph;
using GeomEdge = Microsoft.Msagl.Core.Layout.Edge;
using GeomNode = Microsoft.Msagl.Core.Layout.Node;
using Point = Microsoft.Msagl.Core.Geometry.Point;

namespace Microsoft.Msagl.GraphViewerGdi;

public class GViewer : UserControl
{
    private DrawingGraph graph;
    private GeometryGraph geometry;
    private readonly Dictionary<Drawing.Node, GeomNode> geomNodes = new();
    private readonly Dictionary<Drawing.Edge, GeomEdge> geomEdges = new();
    private double scale = 1;
    private PointF offset;
    private System.Drawing.Point lastMouse;

    public GViewer()
    {
        this.DoubleBuffered = true;
        this.BackColor = System.Drawing.Color.White;
    }

    public DrawingGraph Graph
    {
        get => this.graph;
        set
        {
            this.graph = value;
            // Every assignment lays the graph out afresh with Sugiyama settings, whatever
            // NeedToCalculateLayout, CurrentLayoutMethod or AsyncLayout say; MSAGL's viewer
            // honours those and can reuse geometry the graph already has.
            this.geometry = value == null ? null : this.Layout(value);
            this.offset = PointF.Empty;
            this.Invalidate();
        }
    }

    public bool PanButtonPressed { get; set; }

    /// <summary>The node under the mouse pointer, or null over empty space.</summary>
    public object ObjectUnderMouseCursor
    {
        get
        {
            var p = this.ToGraph(this.PointToClient(MousePosition));
            // This returns the Drawing.Node itself, and never an edge; MSAGL's viewer returns its
            // own viewer objects, such as DNode or DEdge, here.
            return this.geomNodes.FirstOrDefault(kv => kv.Value.BoundingBox.Contains(p)).Key;
        }
    }

    /// <summary>
    /// Only ArrowheadLength and ZoomF among these are read in this stub, so the toolbar,
    /// navigation, saving, editing, routing and Transform settings change nothing; MSAGL's viewer
    /// shows a toolbar and acts on them.
    /// </summary>
    public double ArrowheadLength { get; set; } = 10;
    public bool AsyncLayout { get; set; }
    public bool BackwardEnabled { get; set; }
    public bool BuildHitTree { get; set; }
    public LayoutMethod CurrentLayoutMethod { get; set; }
    public bool EdgeInsertButtonVisible { get; set; }
    public string FileName { get; set; } = "";
    public bool ForwardEnabled { get; set; }
    public bool InsertingEdge { get; set; }
    public bool LayoutAlgorithmSettingsButtonVisible { get; set; }
    public bool LayoutEditingEnabled { get; set; }
    public double LooseOffsetForRouting { get; set; }
    public double MouseHitDistance { get; set; }
    public bool NavigationVisible { get; set; }
    public bool NeedToCalculateLayout { get; set; } = true;
    public double OffsetForRelaxingInRouting { get; set; }
    public double PaddingForEdgeRouting { get; set; }
    public bool SaveAsImageEnabled { get; set; }
    public bool SaveAsMsaglEnabled { get; set; }
    public bool SaveButtonVisible { get; set; }
    public bool SaveGraphButtonVisible { get; set; }
    public bool SaveInVectorFormatEnabled { get; set; }
    public double TightOffsetForRouting { get; set; }
    public bool ToolBarIsVisible { get; set; }
    public PlaneTransformation Transform { get; set; }
    public bool UndoRedoButtonsVisible { get; set; }
    public bool WindowZoomButtonPressed { get; set; }
    public double ZoomF { get; set; } = 1;
    public double ZoomWindowThreshold { get; set; }

    private GeometryGraph Layout(DrawingGraph drawingGraph)
    {
        this.geomNodes.Clear();
        this.geomEdges.Clear();
        var result = new GeometryGraph();
        foreach (var node in drawingGraph.Nodes)
        {
            var size = TextRenderer.MeasureText(node.LabelText ?? "", this.Font);
            var geomNode = new GeomNode(CurveFactory.CreateRectangle(size.Width + 16, size.Height + 10, new Point()), node);
            result.Nodes.Add(geomNode);
            this.geomNodes.Add(node, geomNode);
        }
        foreach (var edge in drawingGraph.Edges)
        {
            var geomEdge = new GeomEdge(this.geomNodes[edge.SourceNode], this.geomNodes[edge.TargetNode])
            {
                EdgeGeometry = { TargetArrowhead = new Arrowhead { Length = this.ArrowheadLength } }
            };
            result.Edges.Add(geomEdge);
            this.geomEdges.Add(edge, geomEdge);
        }
        LayoutHelpers.CalculateLayout(result, new SugiyamaLayoutSettings(), null);
        return result;
    }

    /// <summary>Fits the graph's box into the client area (y grows upwards in the layout).</summary>
    private double FitScale()
    {
        var box = this.geometry.BoundingBox;
        var fit = Math.Min((this.ClientSize.Width - 20) / Math.Max(box.Width, 1), (this.ClientSize.Height - 20) / Math.Max(box.Height, 1));
        return Math.Min(fit, 1) * this.ZoomF;
    }

    /// <summary>Where the graph box's top left lands: centred in the client area, as MSAGL's viewer shows it.</summary>
    private PointF Origin()
    {
        var box = this.geometry.BoundingBox;
        return new PointF(
            (float)Math.Max(10, (this.ClientSize.Width - box.Width * this.scale) / 2) + this.offset.X,
            (float)Math.Max(10, (this.ClientSize.Height - box.Height * this.scale) / 2) + this.offset.Y);
    }

    private PointF ToScreen(Point p)
    {
        var box = this.geometry.BoundingBox;
        var origin = this.Origin();
        return new PointF((float)((p.X - box.Left) * this.scale) + origin.X, (float)((box.Top - p.Y) * this.scale) + origin.Y);
    }

    private Point ToGraph(System.Drawing.Point p)
    {
        if (this.geometry == null)
            return new Point();
        var box = this.geometry.BoundingBox;
        var origin = this.Origin();
        return new Point((p.X - origin.X) / this.scale + box.Left, box.Top - (p.Y - origin.Y) / this.scale);
    }

    private static System.Drawing.Color ToGdi(Drawing.Color c) => System.Drawing.Color.FromArgb(c.A, c.R, c.G, c.B);

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (this.geometry == null)
            return;
        this.scale = this.FitScale();
        var g = e.Graphics;
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
        foreach (var kv in this.geomEdges)
        {
            var curve = kv.Value.Curve;
            if (curve == null)
                continue;
            using var pen = new Pen(ToGdi(kv.Key.Attr.Color), 1.5f);
            const int steps = 24;
            var points = Enumerable.Range(0, steps + 1)
                .Select(i => this.ToScreen(curve[curve.ParStart + (curve.ParEnd - curve.ParStart) * i / steps])).ToList();
            var head = kv.Value.EdgeGeometry.TargetArrowhead;
            if (head != null)
            {
                pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(4, 6);
                points.Add(this.ToScreen(head.TipPosition));
            }
            g.DrawLines(pen, points.ToArray());
        }
        foreach (var kv in this.geomNodes)
        {
            var box = kv.Value.BoundingBox;
            var topLeft = this.ToScreen(box.LeftTop);
            var rect = new RectangleF(topLeft.X, topLeft.Y, (float)(box.Width * this.scale), (float)(box.Height * this.scale));
            using var fill = new SolidBrush(ToGdi(kv.Key.Attr.FillColor));
            using var border = new Pen(ToGdi(kv.Key.Attr.Color));
            g.FillRectangle(fill, rect);
            g.DrawRectangle(border, rect.X, rect.Y, rect.Width, rect.Height);
            using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
            using var font = new Font(this.Font.FontFamily, Math.Max(1f, (float)(this.Font.Size * this.scale)));
            g.DrawString(kv.Key.LabelText, font, Brushes.Black, rect, format);
        }
    }

    protected override void OnResize(EventArgs e)
    {
        base.OnResize(e);
        this.Invalidate();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        this.lastMouse = e.Location;
        base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        if (this.PanButtonPressed && e.Button == MouseButtons.Left)
        {
            this.offset = new PointF(this.offset.X + e.X - this.lastMouse.X, this.offset.Y + e.Y - this.lastMouse.Y);
            this.lastMouse = e.Location;
            this.Invalidate();
        }
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);
        this.ZoomF = Math.Max(0.1, this.ZoomF * (e.Delta > 0 ? 1.2 : 1 / 1.2));
        this.Invalidate();
    }
}
