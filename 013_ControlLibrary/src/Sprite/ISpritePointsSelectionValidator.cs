using SpriteLib;
using SysLib.Types;

namespace ControlLibrary.Sprite;

/// <summary>
/// Decides which points of a size or rotation panel may still be picked, given those picked.
/// </summary>
public interface ISpritePointsSelectionValidator
{
	List<FacePoint> ValidateSizeRotationPointSelection(List<FacePoint> selectedPoints, PanelType panelType);
}
