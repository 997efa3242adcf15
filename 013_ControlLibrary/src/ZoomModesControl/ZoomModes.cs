namespace ControlLibrary.ZoomModesControl;

/// <summary>
/// Zoom mode buttons of ZoomModesControl. The main form names two of them by what they do
/// (SetPixelRatio: 100%, PhoneBorder: phone size), so those names are aliases of the same values.
/// </summary>
public enum ZoomModes {
  None,
  Fit,
  OriginalSize,
  PhoneSize,
  SetPixelRatio = OriginalSize,
  PhoneBorder = PhoneSize
}
