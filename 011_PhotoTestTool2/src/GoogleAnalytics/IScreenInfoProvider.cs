using System.Drawing;

namespace PhotoTestTool2.GoogleAnalytics
{
    /// <summary>Screen details of the UI toolkit the program runs with.</summary>
    public interface IScreenInfoProvider
    {
        Size ScreenResolution { get; }
        int ScreenColorDepth { get; }
        int MonitorCount { get; }
    }
}
