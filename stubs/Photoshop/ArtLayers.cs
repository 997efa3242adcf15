// Stand-in for Photoshop's ArtLayers: the pixel layers directly inside a document or layer set.
using System.Collections;

namespace Photoshop;

public class ArtLayers : IEnumerable
{
    private readonly LayerContainer container;

    internal ArtLayers(LayerContainer container)
    {
        this.container = container;
    }

    public int Count => this.container.Items.OfType<ArtLayer>().Count();

    // A new transparent layer on top of its container; it becomes the document's active layer.
    public ArtLayer Add()
    {
        var document = this.container.Owner;
        var layer = new ArtLayer(document, "Layer " + (this.Count + 1));
        this.container.Items.Insert(0, layer);
        document.ActiveLayer = layer;
        return layer;
    }

    public IEnumerator GetEnumerator() => this.container.Items.OfType<ArtLayer>().GetEnumerator();
}
