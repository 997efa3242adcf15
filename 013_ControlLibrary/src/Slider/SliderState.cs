namespace ControlLibrary.Slider
{
  /// <summary>
  /// Snapshot of a slider: the locations of its nubs in index order.
  /// </summary>
  public class SliderState
  {
    public SliderState(IEnumerable<float> locations)
    {
      Locations = locations.ToList();
    }

    public IReadOnlyList<float> Locations { get; }
  }
}
