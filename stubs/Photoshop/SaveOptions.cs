// Stand-in for Photoshop's PNGSaveOptions and BMPSaveOptions: given to Document.SaveAs, they write the
// document flattened into that format.
namespace Photoshop;

public class PNGSaveOptions
{
}

public class BMPSaveOptions
{
}
