namespace GeometryPrimitives;

/// <summary>
/// A size on the plane with double components.
/// </summary>
public struct SizeD(double width, double height)
{
    public double Width { get; } = width;
    public double Height { get; } = height;
}
