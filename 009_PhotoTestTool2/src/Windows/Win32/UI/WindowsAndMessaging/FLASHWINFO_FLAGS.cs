using System;
using System.CodeDom.Compiler;

namespace Windows.Win32.UI.WindowsAndMessaging;

/// <summary>
///  The flash status (FLASHWINFO.dwFlags).
/// </summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
[Flags]
internal enum FLASHWINFO_FLAGS : uint
{
	FLASHW_ALL = 0x00000003,
	FLASHW_CAPTION = 0x00000001,
	FLASHW_STOP = 0x00000000,
	FLASHW_TIMER = 0x00000004,
	FLASHW_TIMERNOFG = 0x0000000C,
	FLASHW_TRAY = 0x00000002,
}
