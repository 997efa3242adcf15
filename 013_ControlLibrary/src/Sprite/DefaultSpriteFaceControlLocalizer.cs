/*
 * Fixed English captions for the sprite control's position header, tabs, reset button, sliding
 * check box and tooltips.
 */
using SpriteLib;

namespace ControlLibrary.Sprite;

/// <summary>
/// English texts used until the host sets its own localizer.
/// </summary>
public class DefaultSpriteFaceControlLocalizer : ISpriteFaceControlLocalizer
{
	public string PredefinedPositionHeader => "Predefined position";
	public string PositionTabText => "Position";
	public string SizeTabText => "Size";
	public string RotationTabText => "Rotation";
	public string ResetPositionButtonText => "Reset";
	public string SlidePositionCheckBoxText => "Sliding";
	public string SlidePositionCheckBoxTooltipText => "Slide along the border when a single coordinate change runs the aim into it.";
	public string ClickToChangeDirectionTooltipCaption => "Right-click to change the direction";
	/// <summary>
	/// No translation is done here: each point group is labelled with its enum member name as
	/// written.
	/// </summary>
	public string TextByFacePointType(PointType type) => type.ToString();
}
