namespace SpriteLib;

/// <summary>
/// A selected point of a sprite position with its weight: how strongly the sprite follows it.
/// </summary>
public struct PositionPoint
{
    public FacePoint facePoint;
    public double weight;
}
