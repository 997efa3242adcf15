// Stand-in for Photoshop's Documents: the documents open in the host.
using System.Collections;

namespace Photoshop;

public class Documents : IEnumerable
{
    private readonly Application application;

    internal Documents(Application application)
    {
        this.application = application;
    }

    internal List<Document> Items { get; } = [];

    public int Count => this.Items.Count;

    // A new document of the given size in pixels, with one transparent layer; it becomes the active one.
    public Document Add(double Width, double Height, double Resolution = 72, string? Name = null)
    {
        var document = new Document(this.application, Width, Height, Resolution, Name ?? "Untitled-" + (this.Items.Count + 1));
        document.ArtLayers.Add();
        this.Items.Add(document);
        this.application.ActiveDocument = document;
        return document;
    }

    public IEnumerator GetEnumerator() => this.Items.GetEnumerator();
}
