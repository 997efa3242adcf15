/*
 * An application-wide message filter that forwards mouse wheel messages to the window under the
 * cursor when that window is a VideoView or a LibVLC view and not the window the message was
 * addressed to. Setting Active registers or removes one shared instance, and setting it to its
 * current value does nothing.
 */
using System.Runtime.InteropServices;
using VlcVideoView = LibVLCSharp.WinForms.VideoView;

namespace ControlLibrary;

internal sealed class VideoViewMessageFilter : IMessageFilter
{
    const int WM_MOUSEWHEEL = 0x20a;
    const int WM_MOUSEHWHEEL = 0x20e;

    static VideoViewMessageFilter instance;
    static bool active;

    [DllImport("user32.dll")]
    static extern IntPtr WindowFromPoint(Point p);

    [DllImport("user32.dll")]
    static extern IntPtr SendMessage(
        IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

    private VideoViewMessageFilter() { }

    public static bool Active
    {
        get => active;

        set
        {
            if (active != value)
            {
                active = value;

                if (active)
                {
                    if (instance is null)
                        instance = new VideoViewMessageFilter();

                    Application.AddMessageFilter(instance);
                }
                else
                {
                    if (instance is not null)
                        Application.RemoveMessageFilter(instance);
                }
            }
        }
    }

    bool IMessageFilter.PreFilterMessage(ref Message m)
    {
        bool result = false;

        switch (m.Msg)
        {
            case WM_MOUSEWHEEL:
            case WM_MOUSEHWHEEL:
                // The low and high words of LParam hold the cursor's screen coordinates, which the
                // Point(int) constructor splits.
                var hWnd = WindowFromPoint(
                    new Point((int)m.LParam));

                if (hWnd != m.HWnd)
                {
                    Control ctl = Control.FromHandle(hWnd);

                    if (ctl is VlcVideoView || ctl is VideoView)
                    {
                        SendMessage(hWnd, m.Msg, m.WParam, m.LParam);
                        // Returning true drops the original message, so only the window under the
                        // cursor receives it.
                        result = true;
                    }
                }
                break;
        }

        return result;
    }
}
