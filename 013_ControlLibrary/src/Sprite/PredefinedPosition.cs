using SpriteLib;

namespace ControlLibrary.Sprite;

/// <summary>
/// A named sprite position offered in the sprite control's list: selected points, aim and the size
/// and rotation pairs. The custom empty entry stands for a position set by hand.
/// </summary>
public class PredefinedPosition
{
	public string Name { get; set; }
	public bool IsCustomEmpty { get; set; }
	public List<FacePoint> Points { get; set; } = new();
	public Point AimPosition { get; set; }
	public Tuple<FacePoint, FacePoint> SizeBase { get; set; }
	public Tuple<FacePoint, FacePoint> Rotation { get; set; }

	public override string ToString() => Name;
}
