using System.Drawing;

namespace PhotoTestTool2.Methods;

/// <summary>
/// A light of the light artist: Position in parts of the image's width, height and smaller side;
/// Direction, pointing down into the image (Z &lt; 0), for parallel and spot lights; Divergence, in
/// degrees, a spot's half-angle; Intensity in percent and the light's Color.
/// </summary>
public class LightSource
{
    public LightSourceType Type { get; set; }
    public Point3F Position { get; set; } = new(0.5f, 0.5f, 0.5f);
    public Point3F Direction { get; set; } = new(0, 0.5f, -0.8660254f);
    public float Divergence { get; set; } = 30;
    public int Intensity { get; set; } = 100;
    public Color Color { get; set; } = Color.White;

    public LightSource Clone() => new()
    {
        Type = Type, Position = Position.Clone(), Direction = Direction.Clone(), Divergence = Divergence, Intensity = Intensity, Color = Color,
    };
}
