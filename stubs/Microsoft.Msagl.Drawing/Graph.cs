// Stand-in for Microsoft.Msagl.Drawing.Graph: a directed graph of labelled nodes and edges that a
// viewer lays out and draws.
namespace Microsoft.Msagl.Drawing;

public class Graph
{
    private readonly Dictionary<string, Node> nodes = new();
    private readonly List<Edge> edges = new();

    public IEnumerable<Node> Nodes => this.nodes.Values;

    public IEnumerable<Edge> Edges => this.edges;

    /// <summary>Adds a node, or returns the node already holding that id.</summary>
    public Node AddNode(string nodeId)
    {
        if (!this.nodes.TryGetValue(nodeId, out var node))
        {
            node = new Node(nodeId);
            this.nodes.Add(nodeId, node);
        }
        return node;
    }

    public Node FindNode(string nodeId) => this.nodes.TryGetValue(nodeId, out var node) ? node : null;

    /// <summary>Adds an edge, adding its end nodes first when they are new.</summary>
    public Edge AddEdge(string source, string target)
    {
        var edge = new Edge(this.AddNode(source), this.AddNode(target));
        this.edges.Add(edge);
        return edge;
    }
}
