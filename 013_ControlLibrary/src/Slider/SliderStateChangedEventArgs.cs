/*
 * Event data that carries one SliderState snapshot of a slider's nub locations.
 */
namespace ControlLibrary.Slider
{
  public class SliderStateChangedEventArgs : EventArgs
  {
    public SliderStateChangedEventArgs(SliderState state)
    {
      State = state;
    }

    public SliderState State { get; }
  }
}
