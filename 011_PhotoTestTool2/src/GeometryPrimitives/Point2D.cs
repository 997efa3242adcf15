/*
 * An immutable point with double coordinates: adding or subtracting a vector moves it, and
 * subtracting two points gives a vector.
 */
namespace GeometryPrimitives;

/// <summary>
/// A point on the plane with double coordinates.
/// </summary>
public struct Point2D(double x, double y)
{
    public double X { get; } = x;
    public double Y { get; } = y;

    public static Point2D operator +(Point2D point, VectorD vector) => new(point.X + vector.X, point.Y + vector.Y);

    public static Point2D operator -(Point2D point, VectorD vector) => new(point.X - vector.X, point.Y - vector.Y);

    public static VectorD operator -(Point2D a, Point2D b) => new(a.X - b.X, a.Y - b.Y);

    /// <summary>
    /// Narrows both coordinates to float, losing any precision beyond it.
    /// </summary>
    public System.Drawing.PointF ToPointF() => new((float)X, (float)Y);
}
