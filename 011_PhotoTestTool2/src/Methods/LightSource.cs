namespace PhotoTestTool2.Methods;

/// <summary>
/// A light of the light artist: Position in parts of the image's width, height and smaller side;
/// Direction for parallel and spot lights; Divergence, in degrees, a spot's half-angle.
/// </summary>
public class LightSource
{
    public LightSourceType Type { get; set; }
    public Point3F Position { get; set; } = new(0.5f, 0.5f, 0.5f);
    public Point3F Direction { get; set; } = new(0, 0, 1);
    public float Divergence { get; set; }

    public LightSource Clone() => new() { Type = Type, Position = Position.Clone(), Direction = Direction.Clone(), Divergence = Divergence };
}
