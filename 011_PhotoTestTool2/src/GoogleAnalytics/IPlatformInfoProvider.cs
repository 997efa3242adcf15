using System.Drawing;

namespace PhotoTestTool2.GoogleAnalytics
{
    /// <summary>Client id, language and screen details reported with telemetry.</summary>
    public interface IPlatformInfoProvider
    {
        string AnonymousClientId { get; }
        string UserLanguage { get; }
        int? ScreenColors { get; }
        Size? ScreenResolution { get; }
        int? MonitorCount { get; }
    }
}
