// Stand-in for SixLabors.ImageSharp.Drawing's shapes: IPath and EllipsePolygon, as far as
// TemplateDebugger.Core fills them.
namespace SixLabors.ImageSharp.Drawing;

/// <summary>A closed shape that can be filled.</summary>
public interface IPath
{
    /// <summary>Whether <paramref name="point"/> lies inside the shape.</summary>
    bool Contains(PointF point);
}

/// <summary>A circle around (x, y).</summary>
public sealed class EllipsePolygon(float x, float y, float radius) : IPath
{
    public bool Contains(PointF point) =>
        (point.X - x) * (point.X - x) + (point.Y - y) * (point.Y - y) <= radius * radius;
}
