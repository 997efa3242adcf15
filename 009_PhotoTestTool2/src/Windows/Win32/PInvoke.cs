using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Controls;
using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32;

/// <content>
/// Contains the PInvoke methods.
/// </content>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal static class PInvoke
{
    internal const uint CB_GETTOPINDEX = 0x015B;

    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", ExactSpelling = true, SetLastError = true)]
    [SupportedOSPlatform("windows5.0")]
    internal static extern BOOL CloseHandle(HANDLE hObject);

    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [DllImport("USER32.dll", EntryPoint = "SendMessageW", ExactSpelling = true, SetLastError = true)]
    [SupportedOSPlatform("windows5.0")]
    internal static extern LRESULT SendMessage(HWND hWnd, uint Msg, [Optional] WPARAM wParam, [Optional] LPARAM lParam);

    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [DllImport("USER32.dll", EntryPoint = "GetComboBoxInfo", ExactSpelling = true, SetLastError = true)]
    [SupportedOSPlatform("windows6.0.6000")]
    internal static unsafe extern BOOL GetComboBoxInfo(HWND hwndCombo, COMBOBOXINFO* pcbi);

    [SupportedOSPlatform("windows6.0.6000")]
    [OverloadResolutionPriority(1)]
    internal static unsafe BOOL GetComboBoxInfo(HWND hwndCombo, ref COMBOBOXINFO pcbi)
    {
        fixed (COMBOBOXINFO* pcbiLocal = &pcbi)
        {
            return GetComboBoxInfo(hwndCombo, pcbiLocal);
        }
    }

    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [DllImport("USER32.dll", EntryPoint = "FlashWindowEx", ExactSpelling = true)]
    [SupportedOSPlatform("windows5.0")]
    internal static unsafe extern BOOL FlashWindowEx(FLASHWINFO* pfwi);

    [SupportedOSPlatform("windows5.0")]
    internal static unsafe BOOL FlashWindowEx(in FLASHWINFO pfwi)
    {
        fixed (FLASHWINFO* pfwiLocal = &pfwi)
        {
            return FlashWindowEx(pfwiLocal);
        }
    }

    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [DllImport("USER32.dll", EntryPoint = "IsIconic", ExactSpelling = true)]
    [SupportedOSPlatform("windows5.0")]
    internal static extern BOOL IsIconic(HWND hWnd);

    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [DllImport("USER32.dll", EntryPoint = "ShowWindow", ExactSpelling = true)]
    [SupportedOSPlatform("windows5.0")]
    internal static extern BOOL ShowWindow(HWND hWnd, SHOW_WINDOW_CMD nCmdShow);

    [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
    [DllImport("USER32.dll", EntryPoint = "SetForegroundWindow", ExactSpelling = true)]
    [SupportedOSPlatform("windows5.0")]
    internal static extern BOOL SetForegroundWindow(HWND hWnd);
}
