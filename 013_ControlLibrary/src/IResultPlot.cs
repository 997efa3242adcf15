using ControlLibrary.PttEventArgs;
using System;

namespace ControlLibrary
{
  /// <summary>
  /// Represents a result plot component
  /// </summary>
  public interface IResultPlot
  {
    /// <summary>
    /// Counts zoom parameters applying to the image, the zoom level corresponds to <see cref="ZoomValue"/>
    /// </summary>
    /// <param name="zoom">The new zoom level</param>
    void Zoom(int zoom);
    /// <summary>
    /// <para>Gets current zoom level, the image is subject to before zooming, e.g. parent <see cref="Plots.ChartControl"/> zoom value for charts</para>
    /// <para>This value differ from the value returned by <see cref="ControlLibrary.Plots.ChartControl.ZoomValue"/></para>
    /// </summary>
    int ZoomValue { get; }
    /// <summary>
    /// Zoom to specified zoom mode on iPhone screensize if such mode exists
    /// </summary>
    void ZoomAsPhone();
    /// <summary>
    /// Zoom the picture to fit the visible area
    /// </summary>
    void ZoomToFit();
    /// <summary>
    /// Enable displaying spectrum image with controls on top of parent control
    /// </summary>
    void ShowPlot();
    /// <summary>
    /// Disable displaying spectrum image with controls on top of parent control
    /// </summary>
    void HidePlot();
    /// <summary>
    /// Start test result displaying
    /// </summary>
    void StartDisplay();
    /// <summary>
    /// Stop test result displaying
    /// </summary>
    void StopDisplay();
    /// <summary>
    /// Chart has the result "available" property state
    /// </summary>
    /// <returns></returns>
    bool HasResult();
    /// <summary>
    /// Is plot panning
    /// </summary>
    bool IsPanning { get; }
    /// <summary>
    /// Arbitrary object associated with this instance
    /// </summary>
    object Tag { get; set; }
    /// <summary>
    /// Plot test name
    /// </summary>
    string Text { get; set; }
    /// <summary>
    /// Plot test object on which the plot is based
    /// </summary>
    object Source { get; set; }
    /// <summary>
    /// Is raised after the spectrum plot zoom value has changed
    /// </summary>
    event EventHandler<ZoomChangedArgs> PlotZoomChanged;
  }
}
