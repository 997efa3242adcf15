/*
 * Converts between 0..1 point fractions and client pixels as offset plus fraction times size,
 * rounded to whole pixels on the way out and kept fractional on the way back.
 */
using System.Drawing;
using GeometryPrimitives;

namespace SpriteLib;

/// <summary>
/// The rectangle (in client pixels) that the 0..1 point coordinates map onto.
/// </summary>
public readonly struct FacePointsRegion(double width, double height, double offsetX, double offsetY)
{
    public readonly double width = width;
    public readonly double height = height;
    public readonly double offsetX = offsetX;
    public readonly double offsetY = offsetY;

    /// <summary>
    /// Example: width 200, offsetX 10 and x 0.5 give 110.
    /// </summary>
    public Point FromRelative(double x, double y) =>
        new((int)Math.Round(this.offsetX + x * this.width), (int)Math.Round(this.offsetY + y * this.height));

    public Point2D ToRelative(int x, int y) => new((x - this.offsetX) / this.width, (y - this.offsetY) / this.height);
}
