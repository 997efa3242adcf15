using System.Drawing;

namespace SpriteLib;

/// <summary>
/// Colours the editors and previews draw points with: one colour a point group.
/// </summary>
public static class FacePointsColorProvider
{
    private static readonly Color[] Colors =
    [
        Color.SteelBlue, Color.SaddleBrown, Color.ForestGreen, Color.LimeGreen, Color.DarkOrange, Color.Crimson,
        Color.MediumPurple, Color.Teal, Color.Goldenrod, Color.RoyalBlue, Color.DeepPink
    ];

    public static Color ColorByFacePointType(PointType type) => Colors[(int)type % Colors.Length];

    public static Color ColorByFacePointType(FacePoint point) => ColorByFacePointType(FacePointEnumerator.All[point].type);
}
