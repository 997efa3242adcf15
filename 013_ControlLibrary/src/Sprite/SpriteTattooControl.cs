using ControlLibrary.Properties;

namespace ControlLibrary.Sprite
{
  /// <summary>
  /// Sprite control that allow to place tattoo and control it location
  /// </summary>
  public class SpriteTattooControl : SpriteControlBase
  {
    /// <summary>
    /// Default constructor
    /// </summary>
    public SpriteTattooControl() : base(SpritePointsGenerators.Tattoo, new SizeRotationPointsAllowAllSelectionValidator(SpritePointsGenerators.Tattoo), Resources.tattooMesh)
    {
      // Only rotation is disabled, so a tattoo can still be resized, unlike the face controls.
      RotationEnabled = false;
    }
  }
}
