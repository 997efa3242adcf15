// Stand-in for Photoshop's ArtLayer: one pixel layer of a document.
using System.Drawing.Imaging;

namespace Photoshop;

public class ArtLayer
{
    internal ArtLayer(Document document, string name)
    {
        this.Name = name;
        this.Pixels = new Bitmap((int)document.Width, (int)document.Height, PixelFormat.Format32bppArgb);
    }

    public string Name { get; set; }

    public bool Visible { get; set; } = true;

    // In percent, as in the host.
    public double Opacity { get; set; } = 100;

    internal Bitmap Pixels { get; set; }
}
