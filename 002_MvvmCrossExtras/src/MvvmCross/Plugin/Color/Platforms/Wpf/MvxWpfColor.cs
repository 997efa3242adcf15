/*
 * Turns a System.Drawing.Color into a WPF SolidColorBrush for IMvxNativeColor callers, copying the
 * alpha, red, green and blue channels unchanged into a WPF Media color.
 */
using MvvmCross.UI;
using WDMedia = System.Windows.Media;

namespace MvvmCross.Plugin.Color.Platforms.Wpf
{
    public class MvxWpfColor : IMvxNativeColor
    {
        public object ToNative(System.Drawing.Color color)
        {
            var nativeColor = ToNativeColor(color);
            return new WDMedia.SolidColorBrush(nativeColor);
        }

        public static WDMedia.Color ToNativeColor(System.Drawing.Color mvxColor)
        {
            return WDMedia.Color.FromArgb(mvxColor.A, mvxColor.R, mvxColor.G, mvxColor.B);
        }
    }
}
