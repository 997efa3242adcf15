namespace SpriteLib;

<<<<<<< HEAD
/// <summary>
/// A selected point of a sprite position with its weight: how strongly the sprite follows it.
/// </summary>
public struct PositionPoint
=======
/// <summary>A face point with its weight in a weighted position "(point,weight)".</summary>
public class PositionPoint
>>>>>>> main
{
    public FacePoint facePoint;
    public double weight;
}
