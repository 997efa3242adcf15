namespace GeometryPrimitives;

/// <summary>
/// A vector on the plane with double components.
/// </summary>
public struct VectorD(double x, double y)
{
    public double X { get; set; } = x;
    public double Y { get; set; } = y;

    public double Length => Math.Sqrt(this.X * this.X + this.Y * this.Y);

    /// <summary>
    /// Scales the vector to length 1; a zero vector gets NaN components.
    /// </summary>
    public void Normalize()
    {
        var length = this.Length;
        this.X /= length;
        this.Y /= length;
    }

    public static VectorD operator +(VectorD a, VectorD b) => new(a.X + b.X, a.Y + b.Y);

    public static VectorD operator -(VectorD a, VectorD b) => new(a.X - b.X, a.Y - b.Y);

    public static VectorD operator *(VectorD v, double k) => new(v.X * k, v.Y * k);

    public static VectorD operator *(double k, VectorD v) => new(v.X * k, v.Y * k);
}
