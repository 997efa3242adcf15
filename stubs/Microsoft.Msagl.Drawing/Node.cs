// Stand-in for Microsoft.Msagl.Drawing.Node: a graph node with its label and drawing attributes.
namespace Microsoft.Msagl.Drawing;

public class Node
{
    public Node(string id)
    {
        this.Id = id;
        this.LabelText = id;
    }

    public string Id { get; }

    public string LabelText { get; set; }

    public NodeAttr Attr { get; } = new();
}

public class NodeAttr
{
    public Color FillColor { get; set; } = Color.White;

    public Color Color { get; set; } = Color.Black;
}
