namespace PhotoTestTool2.Methods;

/// <summary>A point or direction in 3D (light source position and direction).</summary>
public class Point3F(float x, float y, float z)
{
    public float X { get; set; } = x;
    public float Y { get; set; } = y;
    public float Z { get; set; } = z;

    public Point3F Clone() => new(X, Y, Z);

    /// <summary>Scales the vector to length 1; a zero vector stays as it is.</summary>
    public void Normalize()
    {
        var length = (float)Math.Sqrt(X * X + Y * Y + Z * Z);
        if (length == 0)
            return;
        X /= length;
        Y /= length;
        Z /= length;
    }
}
