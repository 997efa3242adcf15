using System.Numerics;

namespace PhotoTestTool2.Methods;

/// <summary>
/// A light of the light artist: Position in parts of the image's width, height and smaller side;
/// Direction for parallel and spot lights; Divergence, in degrees, a spot's half-angle.
/// </summary>
public class LightSource
{
    public LightSourceType Type { get; set; }
    public Vector3 Position { get; set; } = new(0.5f, 0.5f, 0.5f);
    public Vector3 Direction { get; set; } = new(0, 0, 1);
    public float Divergence { get; set; }
}
