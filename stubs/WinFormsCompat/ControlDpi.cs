// Stand-in for the .NET 4.7 DPI members of Control (DeviceDpi, LogicalToDeviceUnits) that Mono's
// WinForms lacks. A project gets them by compiling against Mono's System.Windows.Forms (which has no
// such members, so these resolve) and importing this class statically for calls without `this.`.
namespace System.Windows.Forms;

public static class ControlDpiCompat
{
    private static int? screenDpi;

    /// <summary>The screen's DPI as Mono draws at (the X server's resolution), 96 as the baseline.</summary>
    private static int ScreenDpi => screenDpi ??= ReadScreenDpi();

    private static int ReadScreenDpi()
    {
        using var graphics = Graphics.FromHwnd(IntPtr.Zero);
        return (int)Math.Round(Math.Max(graphics.DpiX, graphics.DpiY));
    }

    /// <summary>A logical (96 DPI) value in screen pixels; e.g. 8 at 144 DPI gives 12.</summary>
    public static int LogicalToDeviceUnits(int value) => (int)Math.Round(value * ScreenDpi / 96.0);

    public static Size LogicalToDeviceUnits(Size value) => new(LogicalToDeviceUnits(value.Width), LogicalToDeviceUnits(value.Height));

    extension(Control control)
    {
        public int DeviceDpi => ScreenDpi;

        public int LogicalToDeviceUnits(int value) => ControlDpiCompat.LogicalToDeviceUnits(value);

        public Size LogicalToDeviceUnits(Size value) => ControlDpiCompat.LogicalToDeviceUnits(value);
    }
}
