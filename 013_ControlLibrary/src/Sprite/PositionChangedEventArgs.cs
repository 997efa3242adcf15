namespace ControlLibrary.Sprite;

public class PositionChangedEventArgs(bool aimIsMoving) : EventArgs
{
	/// <summary>True while the aim is being dragged; false once the move ends.</summary>
	public bool AimIsMoving { get; } = aimIsMoving;
}
