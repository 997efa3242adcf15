using SpriteLib;

namespace ControlLibrary.Sprite;

/// <summary>
/// The position a sprite control holds: the selected points and the aim in logical units.
/// </summary>
public class StickerPosition(List<FacePoint> selectedPoints, Point aimPosition)
{
	public List<FacePoint> SelectedPoints { get; } = selectedPoints;
	public Point AimPosition { get; } = aimPosition;
}
