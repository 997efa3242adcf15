// Stand-in for Photoshop's Documents: the documents open in the host; the stand-in starts with none.
using System.Collections;

namespace Photoshop;

public class Documents : IEnumerable
{
    internal List<Document> Items { get; } = [];

    internal Document? Active { get; set; }

    public int Count => this.Items.Count;

    // A new document of Width x Height pixels holding one white background layer, as Photoshop makes it (the stand-in
    // keeps no resolution).
    public Document Add(double Width, double Height, double Resolution = 72, string? Name = null)
    {
        var document = new Document(this, (int)Width, (int)Height, Name ?? "Untitled-" + (this.Items.Count + 1));
        document.AddBackground();
        this.Items.Add(document);
        this.Active = document;
        return document;
    }

    public IEnumerator GetEnumerator() => this.Items.ToList().GetEnumerator();
}
