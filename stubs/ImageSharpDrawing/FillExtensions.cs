// Stand-in for SixLabors.ImageSharp.Drawing.Processing's Fill and Clear extensions.
using System.Numerics;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;

namespace SixLabors.ImageSharp.Drawing.Processing;

public static class FillExtensions
{
    /// <summary>Paints <paramref name="color"/> over the whole image, blended by its alpha.</summary>
    public static IImageProcessingContext Fill(this IImageProcessingContext source, Color color) =>
        Paint(source, color, null, blend: true);

    /// <summary>Paints <paramref name="color"/> over the pixels whose centre lies in <paramref name="path"/>.</summary>
    public static IImageProcessingContext Fill(this IImageProcessingContext source, Color color, IPath path) =>
        Paint(source, color, path, blend: true);

    /// <summary>Sets every pixel to <paramref name="color"/>, alpha included.</summary>
    public static IImageProcessingContext Clear(this IImageProcessingContext source, Color color) =>
        Paint(source, color, null, blend: false);

    private static IImageProcessingContext Paint(IImageProcessingContext source, Color color, IPath? path, bool blend)
    {
        Vector4 paint = color.ToPixel<RgbaVector>().ToVector4();
        return source.ProcessPixelRowsAsVector4((row, start) =>
        {
            for (int i = 0; i < row.Length; i++)
            {
                if (path != null && !path.Contains(new PointF(start.X + i + 0.5f, start.Y + 0.5f)))
                    continue;
                row[i] = blend ? Vector4.Lerp(row[i], new Vector4(paint.X, paint.Y, paint.Z, 1), paint.W) with { W = paint.W + row[i].W * (1 - paint.W) } : paint;
            }
        });
    }
}
