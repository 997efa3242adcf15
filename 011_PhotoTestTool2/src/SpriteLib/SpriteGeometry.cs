/*
 * Euclidean distance, which ConvexHull uses to pick the nearest border point.
 */
using GeometryPrimitives;

namespace SpriteLib;

public static class SpriteGeometry
{
    public static double DistanceTo(Point2D a, Point2D b) => (a - b).Length;
}
