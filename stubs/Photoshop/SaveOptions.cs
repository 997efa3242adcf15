// Stand-in for Photoshop's PNGSaveOptions and BMPSaveOptions: Document.SaveAs with PNGSaveOptions writes the visible
// layers as one PNG image. BMPSaveOptions is only created (PhotoshopFactoryWin, its start-up check).
namespace Photoshop;

public class PNGSaveOptions
{
}

public class BMPSaveOptions
{
}
