// Stand-in for Photoshop's PNGSaveOptions and BMPSaveOptions. The program only creates them so far
// (PhotoshopFactoryWin, its start-up check); no member of theirs is called yet.
namespace Photoshop;

public class PNGSaveOptions
{
}

public class BMPSaveOptions
{
}
