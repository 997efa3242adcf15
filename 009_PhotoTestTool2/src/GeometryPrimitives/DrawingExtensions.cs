/*
 * Computes a RectangleF's centre: for example, X 10 and Width 4 give 12.
 */
using System.Drawing;

namespace GeometryPrimitives;

/// <summary>Geometry of System.Drawing's shapes.</summary>
public static class DrawingExtensions
{
    public static PointF GetCenter(this RectangleF rectangle) => new(rectangle.X + rectangle.Width / 2, rectangle.Y + rectangle.Height / 2);
}
