/*
 * Collects platform details for telemetry: a persisted anonymous client id, screen data read
 * through a static, replaceable screen-info provider, and the UI language. Screen resolution is
 * captured once at construction. Color depth and monitor count are re-read on each access.
 */
using System;
using System.Drawing;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.GoogleAnalytics
{
    public class PlatformInfoProvider : IPlatformInfoProvider
    {
        /// <summary>
        /// Must be assigned before any instance is constructed, because the constructor reads
        /// through it; a null value throws NullReferenceException.
        /// </summary>
        public static IScreenInfoProvider CustomScreenInfoProvider;

        private readonly Size screenResolution;

        private string anonymousClientId;

        public PlatformInfoProvider()
        {
            screenResolution = ScreenInfoProvider.ScreenResolution;
        }

        public string AnonymousClientId { get
            {
                // Lazy load: the first read takes the stored id, or creates a new GUID and saves
                // it, so the same id is reused across runs. Later reads return the cached value.
                if (anonymousClientId == null)
                {
                    var settings = PhotoTestTool2.Properties.Settings.Default;

                    if (string.IsNullOrWhiteSpace(settings.GoogleAnalyticsClientId))
                    {
                        anonymousClientId = Guid.NewGuid().ToString();

                        settings.GoogleAnalyticsClientId = anonymousClientId;
                        settings.Save();
                    }
                    else
                    {
                        anonymousClientId = settings.GoogleAnalyticsClientId;
                    }
                }

                return anonymousClientId;
            }
            // Changes only the cached value, not the saved setting; setting null makes the next
            // read reload from settings.
            set { anonymousClientId = value; }
        }

        public void OnTracking()
        {
        }

        public int? ScreenColors => ScreenInfoProvider.ScreenColorDepth;

        public Size? ScreenResolution => screenResolution;

        public int? MonitorCount => ScreenInfoProvider.MonitorCount;

        /// <summary>
        /// The stored number is cast to UILanguage; a value with no defined member prints as its
        /// digits.
        /// </summary>
        public string UserLanguage => ((UILanguage)Settings.Default.Language).ToString();

        public Size? ViewPortResolution => null;

        public event EventHandler ViewPortResolutionChanged;
        public event EventHandler ScreenResolutionChanged;

        private IScreenInfoProvider ScreenInfoProvider => CustomScreenInfoProvider;
    }
}
