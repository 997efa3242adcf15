using SpriteLib;

namespace ControlLibrary.Sprite;

/// <summary>
/// The model point set a sprite control offers: the points, their groups and the size of the
/// logical area they are placed in.
/// </summary>
public interface IFacePointsGenerator
{
	Size PointsAreaSize { get; }
	IEnumerable<FacePointInfo> FacePoints { get; }
	IEnumerable<FacePoint> PointsIds { get; }
	IEnumerable<PointType> PointTypes { get; }
}
