// Stand-in for Cyotek.Windows.Forms.HslColor: a colour given by hue (degrees), saturation and
// lightness (0..1), converted to RGB.
namespace Cyotek.Windows.Forms;

public struct HslColor(double hue, double saturation, double lightness)
{
    public double H { get; } = hue;
    public double S { get; } = saturation;
    public double L { get; } = lightness;

    public Color ToRgbColor()
    {
        double c = (1 - Math.Abs(2 * this.L - 1)) * this.S;
        double h = ((this.H % 360) + 360) % 360 / 60.0;
        double x = c * (1 - Math.Abs(h % 2 - 1));
        double m = this.L - c / 2;
        (double r, double g, double b) = (int)h switch
        {
            0 => (c, x, 0d),
            1 => (x, c, 0d),
            2 => (0d, c, x),
            3 => (0d, x, c),
            4 => (x, 0d, c),
            _ => (c, 0d, x)
        };
        int To255(double v) => (int)Math.Round(Math.Max(0, Math.Min(1, v + m)) * 255);
        return Color.FromArgb(To255(r), To255(g), To255(b));
    }
}
