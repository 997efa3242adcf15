// Stand-in for Photoshop's RGBColor and SolidColor: a colour given by its red, green and blue (0..255), as a fill
// takes it.
namespace Photoshop;

public class RGBColor
{
    public double Red { get; set; }

    public double Green { get; set; }

    public double Blue { get; set; }
}

public class SolidColor
{
    public RGBColor RGB { get; set; } = new();
}
