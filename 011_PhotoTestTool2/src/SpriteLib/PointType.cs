namespace SpriteLib;

/// <summary>
/// Group a face, skeleton or animal point belongs to; the position editors colour, list and hide
/// points by group.
/// </summary>
public enum PointType
{
    Contour,
    Brow,
    Eye,
    EyeCenter,
    Nose,
    Mouth,
    SingleUp,
    SingleLeftDown,
    SingleRightDown,
    Skeleton,
    Animal
}
