namespace ControlLibrary.Slider
{
  /// <summary>
  /// A one-step move of a nub requested by a key or the wheel.
  /// </summary>
  public class PositionUpdateEventArgs : EventArgs
  {
    public PositionUpdateEventArgs(bool increase)
    {
      Increase = increase;
    }

    public bool Increase { get; }
  }
}
