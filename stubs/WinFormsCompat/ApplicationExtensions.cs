// Stand-in for the .NET 9 WinForms members of Application that Mono's WinForms lacks (see README, 'Stand-ins').
using System.Reflection;

namespace System.Windows.Forms;

/// <summary>The process DPI modes of .NET's WinForms, with their Windows numbers.</summary>
public enum HighDpiMode
{
    DpiUnaware = 0,
    SystemAware = 1,
    PerMonitor = 2,
    PerMonitorV2 = 3,
    DpiUnawareGdiScaled = 4,
}

public static class ApplicationCompatExtensions
{
    extension(Application)
    {
        /// <summary>
        /// Mono's WinForms draws at the X server's resolution and has no per-process DPI mode to switch, so
        /// only the unaware modes, which need nothing, are reported as applied.
        /// </summary>
        public static bool SetHighDpiMode(HighDpiMode highDpiMode)
            => highDpiMode is HighDpiMode.DpiUnaware or HighDpiMode.DpiUnawareGdiScaled;

        /// <summary>
        /// Sets the font that controls without a font of their own use. Mono keeps it in its theme's
        /// default_font field, which Control.DefaultFont returns.
        /// </summary>
        public static void SetDefaultFont(Font font)
        {
            ArgumentNullException.ThrowIfNull(font);
            Type? themeEngine = typeof(Control).Assembly.GetType("System.Windows.Forms.ThemeEngine");
            object? theme = themeEngine?.GetProperty("Current", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(null);
            for (Type? t = theme?.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo? field = t.GetField("default_font", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(theme, font);
                    return;
                }
            }
        }
    }
}
