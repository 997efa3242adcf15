// Stand-in for Microsoft.Msagl.Drawing.Edge: a directed edge between two nodes.
namespace Microsoft.Msagl.Drawing;

public class Edge
{
    public Edge(Node sourceNode, Node targetNode)
    {
        this.SourceNode = sourceNode;
        this.TargetNode = targetNode;
    }

    public Node SourceNode { get; }

    public Node TargetNode { get; }

    public string Source => this.SourceNode.Id;

    public string Target => this.TargetNode.Id;

    public EdgeAttr Attr { get; } = new();
}

/// <summary>
/// EdgeAttr here holds just Color; MSAGL's has many more.
/// </summary>
public class EdgeAttr
{
    public Color Color { get; set; } = Color.Black;
}
