// Stand-in for Photoshop's Documents: the documents open in the host; the stand-in starts with none.
namespace Photoshop;

public class Documents
{
    internal List<Document> Items { get; } = [];

    public int Count => this.Items.Count;
}
