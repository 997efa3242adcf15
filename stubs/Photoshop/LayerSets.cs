// Stand-in for Photoshop's LayerSets: the layer groups directly inside a document or layer set.
using System.Collections;

namespace Photoshop;

public class LayerSets : IEnumerable
{
    private readonly LayerContainer container;

    internal LayerSets(LayerContainer container)
    {
        this.container = container;
    }

    public int Count => this.container.Items.OfType<LayerSet>().Count();

    // A new empty group on top of its container.
    public LayerSet Add()
    {
        var set = new LayerSet(this.container.Owner, "Group " + (this.Count + 1));
        this.container.Items.Insert(0, set);
        return set;
    }

    public IEnumerator GetEnumerator() => this.container.Items.OfType<LayerSet>().GetEnumerator();
}
