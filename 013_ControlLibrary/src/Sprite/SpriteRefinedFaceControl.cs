using ControlLibrary.Properties;

namespace ControlLibrary.Sprite
{
  /// <summary>
  /// Sprite face control with refined face points that allow to place face and control it location
  /// </summary>
  public class SpriteRefinedFaceControl : SpriteFaceControl
  {
    /// <summary>
    /// Default constructor
    /// </summary>
    public SpriteRefinedFaceControl() : base(SpritePointsGenerators.RefinedFace, new SizeRotationPointsAllowAllSelectionValidator(SpritePointsGenerators.RefinedFace), Resources.tattooHead)
    {
      // The flags are set again after the base constructor, so the refined face, like the plain
      // face, can only be moved.
      RotationEnabled = SizeEnabled = false;
    }
  }
}
