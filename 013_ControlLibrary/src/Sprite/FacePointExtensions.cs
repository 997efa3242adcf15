/*
 * Gets a point's group by looking the point up in FacePointEnumerator.All.
 */
using SpriteLib;

namespace ControlLibrary.Sprite;

public static class FacePointExtensions
{
	public static PointType GetPointType(this FacePoint point) => FacePointEnumerator.All[point].type;
}
