using SpriteLib;

namespace PhotoTestTool2.Methods;

public static class SQMethodTattoo
{
    /// <summary>A tattoo's scale "((p1,p2), min, max)": sized by the distance between two face points.</summary>
    public class ScaleParams
    {
        public Tuple<FacePoint, FacePoint> BetweenPoints { get; set; } = Tuple.Create((FacePoint)0, (FacePoint)0);
    }
}
