/*
 * Restricts which skeleton points may be picked for a size or rotation pair. Bones lists the
 * joined point pairs, and the allowed list depends on how many points are already picked: none,
 * one, or two or more.
 */
using SpriteLib;
using SysLib.Types;

namespace ControlLibrary.Sprite;

/// <summary>
/// Skeleton size and rotation pairs must be the two ends of one bone: after the first point only
/// the points joined to it by a bone stay selectable; after two, only the pair.
/// </summary>
public class SizeRotationPointsSkeletonSelectionValidator : ISpritePointsSelectionValidator
{
	/// <summary>
	/// Each pair is undirected. The lookup below matches the picked point on either side, so the
	/// order within a pair does not matter.
	/// </summary>
	private static readonly (FacePoint, FacePoint)[] Bones =
	[
		(FacePoint.SkeletonRightEar, FacePoint.SkeletonRightEye), (FacePoint.SkeletonRightEye, FacePoint.SkeletonNose),
		(FacePoint.SkeletonNose, FacePoint.SkeletonLeftEye), (FacePoint.SkeletonLeftEye, FacePoint.SkeletonLeftEar),
		(FacePoint.SkeletonRightEye, FacePoint.SkeletonLeftEye), (FacePoint.SkeletonNose, FacePoint.SkeletonNeck),
		(FacePoint.SkeletonRightWrist, FacePoint.SkeletonRightElbow), (FacePoint.SkeletonRightElbow, FacePoint.SkeletonRightShoulder),
		(FacePoint.SkeletonRightShoulder, FacePoint.SkeletonNeck), (FacePoint.SkeletonNeck, FacePoint.SkeletonLeftShoulder),
		(FacePoint.SkeletonLeftShoulder, FacePoint.SkeletonLeftElbow), (FacePoint.SkeletonLeftElbow, FacePoint.SkeletonLeftWrist),
		(FacePoint.SkeletonRightShoulder, FacePoint.SkeletonRightHip), (FacePoint.SkeletonRightHip, FacePoint.SkeletonLeftHip),
		(FacePoint.SkeletonLeftHip, FacePoint.SkeletonLeftShoulder), (FacePoint.SkeletonRightHip, FacePoint.SkeletonRightKnee),
		(FacePoint.SkeletonRightKnee, FacePoint.SkeletonRightAnkle), (FacePoint.SkeletonLeftHip, FacePoint.SkeletonLeftKnee),
		(FacePoint.SkeletonLeftKnee, FacePoint.SkeletonLeftAnkle),
	];

	public List<FacePoint> ValidateSizeRotationPointSelection(List<FacePoint> selectedPoints, PanelType panelType)
	{
		if (selectedPoints.Count == 0)
		{
			// With nothing picked, every skeleton point can start a pair.
			return FacePointEnumerator.SkeletonPoints.ToList();
		}
		if (selectedPoints.Count >= 2)
		{
			// Returning only the picked points keeps them clickable, so they can be unpicked.
			return selectedPoints.ToList();
		}
		var first = selectedPoints[0];
		// For example, a first pick of SkeletonNose matches three bones and gives [Nose, RightEye,
		// LeftEye, Neck]. The first pick is put in front so it stays selectable, and a point that
		// is in no bone gives just itself.
		return Bones.Where(b => b.Item1 == first || b.Item2 == first)
			.Select(b => b.Item1 == first ? b.Item2 : b.Item1)
			.Prepend(first)
			.ToList();
	}
}
