// Stand-in for Photoshop's RGBColor and SolidColor: a colour by its red, green and blue values (0-255).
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
