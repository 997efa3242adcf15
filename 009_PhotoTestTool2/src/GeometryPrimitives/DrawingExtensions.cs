using System.Drawing;

namespace GeometryPrimitives;

/// <summary>Conversions between the geometry primitives and System.Drawing.</summary>
public static class DrawingExtensions
{
    public static PointF ToPointF(this Point2D point) => new((float)point.X, (float)point.Y);

    public static PointF GetCenter(this RectangleF rectangle) => new(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
}
