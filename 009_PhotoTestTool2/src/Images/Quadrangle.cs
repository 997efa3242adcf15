using GeometryPrimitives;

namespace PhotoTestTool2.Images
{
    /// <summary>Four corners in image pixels, clockwise from the top left.</summary>
    public class Quadrangle(Point2D topLeft, Point2D topRight, Point2D bottomRight, Point2D bottomLeft)
    {
        public Point2D TopLeft { get; } = topLeft;
        public Point2D TopRight { get; } = topRight;
        public Point2D BottomRight { get; } = bottomRight;
        public Point2D BottomLeft { get; } = bottomLeft;
    }
}
