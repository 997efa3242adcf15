using System;

namespace ControlLibrary.PttEventArgs
{
    /// <summary>
  /// Event arguments published via <see cref="ControlLibrary.Plots.ChartControl.PlotZoomChanging"/> and <see cref="ControlLibrary.Plots.ImageControl.PlotZoomChanging"/> when <see cref="ControlLibrary.Plots.ChartControl"/> is going to be zoomed in or out respectively.
  /// </summary>
  public class ZoomChangingArgs : EventArgs
  {
    /// <summary>
    /// Plot current zoom value
    /// </summary>
    public int CurrentZoom { get; set; }
    /// <summary>
    /// Plot's new zoom value, event may be disallowed setting <see cref="Allow"/>=<see langword="false"/>
    /// </summary>
    public int NewZoom { get; set; }
    /// <summary>
    /// You can set this property to <see langword="false"/> in event subscriber to disallow the plot be zoomed in or out
    /// </summary>
    public bool Allow { get; set; }
  }
}
