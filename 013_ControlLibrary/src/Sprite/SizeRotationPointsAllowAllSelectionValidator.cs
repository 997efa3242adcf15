using SpriteLib;
using SysLib.Types;

namespace ControlLibrary.Sprite;

/// <summary>
/// Any two points make a size or rotation pair: every point stays selectable until two are picked,
/// then only those two (to unpick them).
/// </summary>
public class SizeRotationPointsAllowAllSelectionValidator(IFacePointsGenerator generator) : ISpritePointsSelectionValidator
{
	public virtual List<FacePoint> ValidateSizeRotationPointSelection(List<FacePoint> selectedPoints, PanelType panelType)
	{
		return selectedPoints.Count >= 2 ? selectedPoints.ToList() : generator.PointsIds.ToList();
	}
}
