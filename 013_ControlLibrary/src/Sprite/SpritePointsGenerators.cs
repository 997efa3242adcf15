/*
 * Builds the shared point sets for the sprite controls. Each set pairs a logical area size with
 * the point infos taken from FacePointEnumerator, and some properties share one generator object.
 */
using SpriteLib;

namespace ControlLibrary.Sprite;

/// <summary>
/// The point sets of the sprite controls.
/// </summary>
public static class SpritePointsGenerators
{
	/// <summary>
	/// The face area is slightly shorter than it is wide, while the skeleton and animal sets use a
	/// 600000 square.
	/// </summary>
	private static readonly Size FaceArea = new(600000, 595000);

	public static IFacePointsGenerator Face { get; } = new Generator(FaceArea, FacePointEnumerator.FaceInfos.Concat(FacePointEnumerator.EyeCenterInfos));
	public static IFacePointsGenerator FaceWithoutCenters { get; } = new Generator(FaceArea, FacePointEnumerator.FaceInfos);
	/// <summary>
	/// RefinedFace and Tattoo are the same object as Face, so they offer the same points, eye
	/// centres included.
	/// </summary>
	public static IFacePointsGenerator RefinedFace { get; } = Face;
	public static IFacePointsGenerator Tattoo { get; } = RefinedFace;
	public static IFacePointsGenerator Skeleton { get; } = new Generator(new Size(600000, 600000), FacePointEnumerator.SkeletonInfos);
	public static IFacePointsGenerator AnimalsFace { get; } = new Generator(new Size(600000, 600000), FacePointEnumerator.AnimalInfos);

	private sealed class Generator(Size area, IEnumerable<FacePointInfo> points) : IFacePointsGenerator
	{
		/// <summary>
		/// The source is copied to a list once, so repeated reads of the properties do not
		/// re-enumerate it.
		/// </summary>
		private readonly List<FacePointInfo> points = points.ToList();

		public Size PointsAreaSize => area;
		public IEnumerable<FacePointInfo> FacePoints => this.points;
		public IEnumerable<FacePoint> PointsIds => this.points.Select(x => x.id);
		/// <summary>
		/// Distinct keeps each group once, in the order it is first met among the points.
		/// </summary>
		public IEnumerable<PointType> PointTypes => this.points.Select(x => x.type).Distinct();
	}
}
