// Stand-in for Microsoft.Msagl.Drawing.Graph: a directed graph of labelled nodes and edges that a
// viewer lays out and draws.
namespace Microsoft.Msagl.Drawing;

public class Graph
{
    private readonly Dictionary<string, Node> nodes = new();
    private readonly List<Edge> edges = new();

    public IEnumerable<Node> Nodes => this.nodes.Values;

    public IEnumerable<Edge> Edges => this.edges;

    public Node FindNode(string nodeId) => this.nodes.TryGetValue(nodeId, out var node) ? node : null;
}
