// Stand-in for Photoshop's LayerSet: a group of layers, shown and faded as one.
namespace Photoshop;

public class LayerSet : LayerContainer
{
    private readonly Document document;

    internal LayerSet(Document document, string name)
    {
        this.document = document;
        this.Name = name;
    }

    internal override Document Owner => this.document;

    public string Name { get; set; }

    public bool Visible { get; set; } = true;

    public double Opacity { get; set; } = 100;
}
