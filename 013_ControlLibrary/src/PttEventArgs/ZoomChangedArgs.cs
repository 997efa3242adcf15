using System;

namespace ControlLibrary.PttEventArgs
{
  /// <summary>
  /// Event arguments published via <see cref="ControlLibrary.Plots.ChartControl.PlotZoomChanged"/> and <see cref="ControlLibrary.Plots.ImageControl.PlotZoomChanged"/> when <see cref="ControlLibrary.Plots.ChartControl"/> has been zoomed in and out respectively.
  /// </summary>
  public class ZoomChangedArgs : EventArgs
  {
    /// <summary>
    /// Zoom value of the plot after change
    /// </summary>
    public int NewZoom { get; set; }
    /// <summary>
    /// Zoom value of the plot before change
    /// </summary>
    public int OldZoom { get; set; }
  }
}
