using System.Collections.Immutable;

namespace PhotoTestTool2;

/// <summary>
/// Represents a result enumeration for image plotting operations.
/// Defines three possible outcomes that can occur during image loading or processing.
/// </summary>
public enum PlotResult
{
    /// <summary>
    /// Indicates that the operation resulted in a blank image.
    /// This occurs when the source file exists but contains no valid image data (corrupted file).
    /// </summary>
    Blank = 0,

    /// <summary>
    /// Indicates that the image was successfully plotted and a valid image is available.
    /// This is the expected outcome when a valid image file is successfully loaded and processed.
    /// </summary>
    Picture = 1,

    /// <summary>
    /// Indicates that the file is not image, but video format (.mp4 .avi .m4a etc.)
    /// </summary>
    Video = 2

}
