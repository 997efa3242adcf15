namespace SpriteLib;

public static class FacePointEnumerator
{
    public const int FacePointsCount = 100;
    public const int TattooPointsFirst = 3000;
    public const int TattooPointsCount = 200;

    public static IReadOnlyCollection<FacePoint> FacePoints { get; } =
        Enumerable.Range(0, FacePointsCount).Select(x => (FacePoint)x).ToArray();

    public static IReadOnlyCollection<FacePoint> Tattoo { get; } =
        Enumerable.Range(TattooPointsFirst, TattooPointsCount).Select(x => (FacePoint)x).ToArray();

    public static IReadOnlyCollection<FacePoint> SkeletonPoints { get; } =
        Enum.GetValues(typeof(FacePoint)).Cast<FacePoint>().Where(x => x.ToString().StartsWith("Skeleton")).ToArray();
}
