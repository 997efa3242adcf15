namespace ControlLibrary;

/// <summary>
/// Screen-size helpers for showing a picture as large as a phone would show it.
/// </summary>
public static class SystemDPI
{
    /// <summary>Physical screen of the reference phone (1170 x 2532 pixels at 460 ppi), in inches.</summary>
    private const float PhoneScreenWidthInches = 1170f / 460f;
    private const float PhoneScreenHeightInches = 2532f / 460f;

    /// <summary>
    /// The zoom factor (1 = 100%) at which an image of the given size fills the reference phone's
    /// screen, as that screen measures on a monitor of <paramref name="dpi"/> dots per inch. For
    /// example, a 1170 x 2532 image at 96 dpi gives about 0.209.
    /// </summary>
    public static float CalculateZoomForPhone(int imageWidth, int imageHeight, int dpi)
    {
        return Math.Min(PhoneScreenWidthInches * dpi / imageWidth, PhoneScreenHeightInches * dpi / imageHeight);
    }
}
