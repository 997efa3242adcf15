using ControlLibrary.Properties;

namespace ControlLibrary.Sprite
{
  /// <summary>
  /// Sprite face control (without rotation and size difference) that allow to place face and control it location
  /// </summary>
  public class SpriteFaceControlWithoutCenters : SpriteControlBase
  {
    /// <summary>
    /// Default constructor
    /// </summary>
    public SpriteFaceControlWithoutCenters() : base(SpritePointsGenerators.FaceWithoutCenters, new SizeRotationPointsAllowAllSelectionValidator(SpritePointsGenerators.FaceWithoutCenters), Resources.head_made_by_designers)
    {
      // Rotation and size are disabled after the base constructor has run, so this control
      // supports moving only.
      RotationEnabled = SizeEnabled = false;
    }
  }
}
