using GeometryPrimitives;
using SpriteLib;

namespace ControlLibrary.Sprite;

/// <summary>
/// Checks a weighed sprite position: its mass centre (0..1 fractions of the points area) and the
/// points that make it invalid.
/// </summary>
public interface ISpritePositionValidator
{
	Point2D GetMassCenter(List<PositionPoint> position);
	IEnumerable<FacePoint> ValidatePosition(List<PositionPoint> position);
}
