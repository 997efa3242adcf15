// Stand-in for Photoshop's Selection: the whole canvas; filling it paints the document's active layer.
namespace Photoshop;

public class Selection
{
    private readonly Document document;

    internal Selection(Document document)
    {
        this.document = document;
    }

    public void SelectAll()
    {
    }

    public void Fill(SolidColor FillType)
    {
        var layer = this.document.ActiveLayer ?? throw new System.Runtime.InteropServices.COMException("There is no active layer.");
        var rgb = FillType.RGB;
        using var graphics = Graphics.FromImage(layer.Pixels);
        graphics.Clear(Color.FromArgb((int)rgb.Red, (int)rgb.Green, (int)rgb.Blue));
    }
}
