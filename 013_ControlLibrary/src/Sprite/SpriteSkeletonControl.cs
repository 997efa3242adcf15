using ControlLibrary.Properties;

namespace ControlLibrary.Sprite
{
  /// <summary>
  /// Sprite face control that allow to place skeleton and control it location
  /// </summary>
  public class SpriteSkeletonControl : SpriteControlBase
  {
    /// <summary>
    /// Default constructor
    /// </summary>
    public SpriteSkeletonControl() : base(SpritePointsGenerators.Skeleton, new SizeRotationPointsSkeletonSelectionValidator(), Resources.skeleton)
    {
    }
  }
}
