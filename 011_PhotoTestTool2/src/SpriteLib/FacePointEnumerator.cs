/*
 * Holds the model picture's points as four lists of id, group and 0..1 position, and the
 * detector's id sets as arrays of enum values. All merges the four lists into one dictionary keyed
 * by id, and the colour provider reads a point's group from it. Static initializers run in textual
 * order, so All must stay below the lists it reads, or they are still null when it runs. A
 * repeated id among the lists makes ToDictionary throw while the type initializes.
 */
namespace SpriteLib;

/// <summary>
/// The detector's point id sets, and the model point sets the sprite controls show: where each
/// point sits on the model picture and which group it belongs to.
/// </summary>
public static class FacePointEnumerator
{
    /// <summary>
    /// The 20 named face points, ids 0..19. Left/right pairs mirror around x 0.5 (JawLeft 0.26,
    /// JawRight 0.74), and the forehead and the two neck points each have a group of their own.
    /// </summary>
    public static readonly IReadOnlyList<FacePointInfo> FaceInfos =
    [
        new(FacePoint.ChinBottom, PointType.Contour, 0.50, 0.86),
        new(FacePoint.JawLeft, PointType.Contour, 0.26, 0.70),
        new(FacePoint.JawRight, PointType.Contour, 0.74, 0.70),
        new(FacePoint.TempleLeft, PointType.Contour, 0.20, 0.38),
        new(FacePoint.TempleRight, PointType.Contour, 0.80, 0.38),
        new(FacePoint.LeftBrow, PointType.Brow, 0.34, 0.34),
        new(FacePoint.RightBrow, PointType.Brow, 0.66, 0.34),
        new(FacePoint.LeftEyeOuter, PointType.Eye, 0.28, 0.42),
        new(FacePoint.LeftEyeInner, PointType.Eye, 0.42, 0.42),
        new(FacePoint.RightEyeInner, PointType.Eye, 0.58, 0.42),
        new(FacePoint.RightEyeOuter, PointType.Eye, 0.72, 0.42),
        new(FacePoint.NoseBridge, PointType.Nose, 0.50, 0.44),
        new(FacePoint.NoseTip, PointType.Nose, 0.50, 0.58),
        new(FacePoint.MouthLeft, PointType.Mouth, 0.39, 0.70),
        new(FacePoint.MouthRight, PointType.Mouth, 0.61, 0.70),
        new(FacePoint.UpperLip, PointType.Mouth, 0.50, 0.67),
        new(FacePoint.LowerLip, PointType.Mouth, 0.50, 0.74),
        new(FacePoint.ForeheadTop, PointType.SingleUp, 0.50, 0.14),
        new(FacePoint.NeckLeft, PointType.SingleLeftDown, 0.36, 0.97),
        new(FacePoint.NeckRight, PointType.SingleRightDown, 0.64, 0.97),
    ];

    /// <summary>
    /// Ids 92 and 93 lie in the detector's 0..99 face range but have their own list and group. Each
    /// sits midway between its eye's corners: (0.28 + 0.42) / 2 = 0.35 on the left.
    /// </summary>
    public static readonly IReadOnlyList<FacePointInfo> EyeCenterInfos =
    [
        new(FacePoint.LeftEyeCenter, PointType.EyeCenter, 0.35, 0.42),
        new(FacePoint.RightEyeCenter, PointType.EyeCenter, 0.65, 0.42),
    ];

    /// <summary>
    /// Ids 1000..1017 in enum order. Unlike the face points, Right skeleton points sit left of
    /// centre (RightShoulder 0.36) and Left ones right of it; y runs from 0.08 at the eyes to 0.92
    /// at the ankles.
    /// </summary>
    public static readonly IReadOnlyList<FacePointInfo> SkeletonInfos =
    [
        new(FacePoint.SkeletonNose, PointType.Skeleton, 0.50, 0.10),
        new(FacePoint.SkeletonNeck, PointType.Skeleton, 0.50, 0.20),
        new(FacePoint.SkeletonRightShoulder, PointType.Skeleton, 0.36, 0.21),
        new(FacePoint.SkeletonRightElbow, PointType.Skeleton, 0.30, 0.36),
        new(FacePoint.SkeletonRightWrist, PointType.Skeleton, 0.27, 0.50),
        new(FacePoint.SkeletonLeftShoulder, PointType.Skeleton, 0.64, 0.21),
        new(FacePoint.SkeletonLeftElbow, PointType.Skeleton, 0.70, 0.36),
        new(FacePoint.SkeletonLeftWrist, PointType.Skeleton, 0.73, 0.50),
        new(FacePoint.SkeletonRightHip, PointType.Skeleton, 0.42, 0.52),
        new(FacePoint.SkeletonRightKnee, PointType.Skeleton, 0.41, 0.72),
        new(FacePoint.SkeletonRightAnkle, PointType.Skeleton, 0.40, 0.92),
        new(FacePoint.SkeletonLeftHip, PointType.Skeleton, 0.58, 0.52),
        new(FacePoint.SkeletonLeftKnee, PointType.Skeleton, 0.59, 0.72),
        new(FacePoint.SkeletonLeftAnkle, PointType.Skeleton, 0.60, 0.92),
        new(FacePoint.SkeletonRightEye, PointType.Skeleton, 0.48, 0.08),
        new(FacePoint.SkeletonLeftEye, PointType.Skeleton, 0.52, 0.08),
        new(FacePoint.SkeletonRightEar, PointType.Skeleton, 0.45, 0.09),
        new(FacePoint.SkeletonLeftEar, PointType.Skeleton, 0.55, 0.09),
    ];

    /// <summary>
    /// Ids 2000..2005, all in the single Animal group, so they share one colour.
    /// </summary>
    public static readonly IReadOnlyList<FacePointInfo> AnimalInfos =
    [
        new(FacePoint.AnimalLeftEar, PointType.Animal, 0.25, 0.15),
        new(FacePoint.AnimalRightEar, PointType.Animal, 0.75, 0.15),
        new(FacePoint.AnimalLeftEye, PointType.Animal, 0.36, 0.45),
        new(FacePoint.AnimalRightEye, PointType.Animal, 0.64, 0.45),
        new(FacePoint.AnimalNose, PointType.Animal, 0.50, 0.62),
        new(FacePoint.AnimalMouth, PointType.Animal, 0.50, 0.75),
    ];

    /// <summary>
    /// Start and count for Enumerable.Range: face ids 0..99 and tattoo ids 3000..3199. Most of
    /// these values have no named member and no entry in All.
    /// </summary>
    private const int FacePointsCount = 100;
    private const int TattooPointsFirst = 3000;
    private const int TattooPointsCount = 200;

    /// <summary>Every face point id the detector gives.</summary>
    public static IReadOnlyCollection<FacePoint> FacePoints { get; } =
        Enumerable.Range(0, FacePointsCount).Select(x => (FacePoint)x).ToArray();

    /// <summary>The refined face point ids the tattoo detector gives.</summary>
    public static IReadOnlyCollection<FacePoint> Tattoo { get; } =
        Enumerable.Range(TattooPointsFirst, TattooPointsCount).Select(x => (FacePoint)x).ToArray();

    /// <summary>
    /// Picks members by the Skeleton name prefix, so a member renamed without it drops out.
    /// Enum.GetValues sorts by value, which gives 1000..1017 in order.
    /// </summary>
    public static IReadOnlyCollection<FacePoint> SkeletonPoints { get; } =
        Enum.GetValues(typeof(FacePoint)).Cast<FacePoint>().Where(x => x.ToString().StartsWith("Skeleton")).ToArray();

    /// <summary>Every point of the model pictures by id.</summary>
    public static IReadOnlyDictionary<FacePoint, FacePointInfo> All { get; } =
        FaceInfos.Concat(EyeCenterInfos).Concat(SkeletonInfos).Concat(AnimalInfos).ToDictionary(x => x.id);
}
