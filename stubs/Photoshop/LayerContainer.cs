// Part of the Photoshop stand-in: what a document and a layer set share, their layers in stacking order
// (the first item is the topmost, as in the host's collections).
using System.Drawing.Imaging;

namespace Photoshop;

public abstract class LayerContainer
{
    protected LayerContainer()
    {
        this.ArtLayers = new ArtLayers(this);
        this.LayerSets = new LayerSets(this);
    }

    internal abstract Document Owner { get; }

    internal List<object> Items { get; } = [];

    public ArtLayers ArtLayers { get; }

    public LayerSets LayerSets { get; }

    internal void DrawInto(Graphics graphics, float opacity)
    {
        foreach (var item in Enumerable.Reverse(this.Items))
        {
            if (item is LayerSet set && set.Visible)
            {
                set.DrawInto(graphics, opacity * (float)set.Opacity / 100f);
            }
            else if (item is ArtLayer layer && layer.Visible)
            {
                var matrix = new ColorMatrix { Matrix33 = opacity * (float)layer.Opacity / 100f };
                using var attributes = new ImageAttributes();
                attributes.SetColorMatrix(matrix);
                var size = layer.Pixels.Size;
                graphics.DrawImage(layer.Pixels, new Rectangle(Point.Empty, size), 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
