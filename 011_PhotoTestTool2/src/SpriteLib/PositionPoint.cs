namespace SpriteLib;

/// <summary>A face point with its weight in a weighted position "(point,weight)".</summary>
public class PositionPoint
{
    public FacePoint facePoint;
    public double weight;
}
