namespace ControlLibrary
{
  /// <summary>
  /// Represents zoom mode for the <see cref="Plots.ChartControl"/>
  /// </summary>
  public enum ZoomMode
  {
    /// <summary>
    /// Default value, zoom mode is undefined
    /// </summary>
    Undefined,
    /// <summary>
    /// The image has been zoomed using <see cref="IResultPlot.Zoom(int)"/>
    /// </summary>
    Zoom,
    /// <summary>
    /// The image has been zoomed using <see cref="IResultPlot.ZoomToFit"/>
    /// </summary>
    ZoomToFit,
    /// <summary>
    /// The image has been zoomed using <see cref="IResultPlot.ZoomAsPhone"/>
    /// </summary>
    ZoomAsPhone
  }
}
