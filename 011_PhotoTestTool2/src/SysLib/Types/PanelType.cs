namespace SysLib.Types;

/// <summary>
/// Which of a sprite control's point panels a selection comes from.
/// </summary>
public enum PanelType
{
    Position,
    Size,
    Rotation
}
