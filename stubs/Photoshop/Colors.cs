// Stand-in for Photoshop's RGBColor and SolidColor. The program only creates them so far (PhotoshopFactoryWin,
// its start-up check); no member of theirs is called yet.
namespace Photoshop;

public class RGBColor
{
}

public class SolidColor
{
}
