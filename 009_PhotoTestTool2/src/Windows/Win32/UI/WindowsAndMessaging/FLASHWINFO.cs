using System.CodeDom.Compiler;
using Windows.Win32.Foundation;

namespace Windows.Win32.UI.WindowsAndMessaging;

/// <summary>
///  Contains the flash status for a window and the number of times the system should flash the window.
/// </summary>
/// <seealso href="https://learn.microsoft.com/windows/win32/api/winuser/ns-winuser-flashwinfo"/>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal struct FLASHWINFO
{
	internal uint cbSize;
	internal HWND hwnd;
	internal FLASHWINFO_FLAGS dwFlags;
	internal uint uCount;
	internal uint dwTimeout;
}
