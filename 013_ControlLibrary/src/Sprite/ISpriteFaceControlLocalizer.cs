using SpriteLib;

namespace ControlLibrary.Sprite;

/// <summary>
/// Texts of a sprite control, supplied by the host program in its language.
/// </summary>
public interface ISpriteFaceControlLocalizer
{
	string PredefinedPositionHeader { get; }
	string PositionTabText { get; }
	string SizeTabText { get; }
	string RotationTabText { get; }
	string ResetPositionButtonText { get; }
	string SlidePositionCheckBoxText { get; }
	string SlidePositionCheckBoxTooltipText { get; }
	string ClickToChangeDirectionTooltipCaption { get; }
	string TextByFacePointType(PointType type);
}
