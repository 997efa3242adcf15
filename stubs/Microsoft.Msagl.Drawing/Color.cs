// Stand-in for Microsoft.Msagl.Drawing.Color: an RGBA colour.
namespace Microsoft.Msagl.Drawing;

public struct Color
{
    public Color(byte r, byte g, byte b) : this(255, r, g, b)
    {
    }

    public Color(byte a, byte r, byte g, byte b)
    {
        this.A = a;
        this.R = r;
        this.G = g;
        this.B = b;
    }

    public byte A { get; set; }
    public byte R { get; set; }
    public byte G { get; set; }
    public byte B { get; set; }

    /// <summary>
    /// Only three named colours here; MSAGL names many more.
    /// </summary>
    public static Color Black => new(0, 0, 0);
    public static Color White => new(255, 255, 255);
    public static Color Red => new(255, 0, 0);
}
