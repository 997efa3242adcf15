/*
 * Windows helpers for a WinForms tool. One flashes a window's taskbar button through
 * FlashWindowEx, one reads file paths from a drag-and-drop event, and one brings another process's
 * main window to the front, restoring it first if it is minimized. Every method is static and
 * keeps no state, and the Form and single-file overloads only forward to the handle and list
 * versions.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using _Foundation = Windows.Win32.Foundation;
using _WindowsAndMessaging = Windows.Win32.UI.WindowsAndMessaging;

namespace PhotoTestTool2;

/// <summary>
/// For Knowing in which solution there are functions of WinForms: SystemDialogs.WinForms
/// </summary>
public static class LangUtilsWin
{
    /// <summary>
    /// For flashing a form in task bar:
    ///  https://stackoverflow.com/questions/1511851/flash-a-window-from-c-sharp
    /// </summary>
    /// <remarks>
    /// https://microsoft.github.io/windows-docs-rs/doc/windows_sys/Win32/UI/WindowsAndMessaging/fn.FlashWindowEx.html
    /// </remarks>
    public static bool FlashTaskbarButton(Form form)
        => FlashTaskbarButton(form.Handle);
    public static bool FlashTaskbarButton(IntPtr hWnd)
    {
        _WindowsAndMessaging.FLASHWINFO fInfo = new _WindowsAndMessaging.FLASHWINFO();
        // FLASHWINFO carries its own size in cbSize, so it is set from the filled struct before
        // the call.
        fInfo.cbSize = (uint)Marshal.SizeOf(fInfo);
        fInfo.hwnd = new _Foundation.HWND(hWnd);
        // FLASHW_ALL flashes both the caption and the taskbar button, and FLASHW_TIMERNOFG keeps
        // flashing until the window comes to the foreground.
        fInfo.dwFlags = _WindowsAndMessaging.FLASHWINFO_FLAGS.FLASHW_ALL | _WindowsAndMessaging.FLASHWINFO_FLAGS.FLASHW_TIMERNOFG;
        fInfo.uCount = UInt32.MaxValue;
        // A timeout of zero makes the flash rate the cursor blink rate.
        fInfo.dwTimeout = 0;

        // The result reports the window's active state before the call, not whether flashing
        // started.
        return Windows.Win32.PInvoke.FlashWindowEx(fInfo);
    }

    public static string? GetDroppedFile(DragEventArgs e)
        => GetDroppedFiles(e)?.FirstOrDefault();
    public static string[]? GetDroppedFiles(DragEventArgs e)
    {
        // Other data object types (Mono's among them) give their plain file list.
        if (e.Data is not System.Windows.Forms.ITypedDataObject data)
        {
            return e.Data?.GetData(DataFormats.FileDrop) as string[];
        }

        // The typed read gives false when the drop has no file list or the data is not a string
        // array.
        if (data.TryGetData(DataFormats.FileDrop, out string[]? result))
        {
            return result;
        }

        return null;
    }

    // https://stackoverflow.com/questions/999721/bring-another-windows-process-to-foreground-in-c-sharp

    public static bool ActivateApplicationByProcessName(string processName)
    {
        // Only the first process with that name is used, and no match leaves prc null so the
        // method returns false.
        var prc = Process.GetProcessesByName(processName).FirstOrDefault();
        try
        {
            if (prc != null)
            {
                // Reading MainWindowHandle of a process that has exited throws
                // InvalidOperationException, which the catch turns into false.
                var hWnd = new _Foundation.HWND(prc.MainWindowHandle);
                if (Windows.Win32.PInvoke.IsIconic(hWnd))
                {
                    Windows.Win32.PInvoke.ShowWindow(hWnd, _WindowsAndMessaging.SHOW_WINDOW_CMD.SW_RESTORE);
                }
                Windows.Win32.PInvoke.SetForegroundWindow(hWnd);
                // True means the calls were made, because the SetForegroundWindow result is not
                // checked.
                return true;
            }
        }
        catch (InvalidOperationException)
        {
        }
        return false;
    }
}
