using GeometryPrimitives;

namespace SpriteLib;

/// <summary>
/// A point of the model face (or skeleton, or animal face): its id, group and place as 0..1
/// fractions of the points area, x from the left and y from the top.
/// </summary>
public class FacePointInfo(FacePoint id, PointType type, double x, double y)
{
    public FacePoint id { get; } = id;
    public PointType type { get; } = type;
    public double x { get; } = x;
    public double y { get; } = y;

    public static explicit operator Point2D(FacePointInfo info) => new(info.x, info.y);
}
