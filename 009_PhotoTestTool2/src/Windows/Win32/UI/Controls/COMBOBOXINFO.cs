using System.CodeDom.Compiler;
using Windows.Win32.Foundation;

namespace Windows.Win32.UI.Controls;

/// <summary>
///  Contains combo box status information.
/// </summary>
/// <seealso href="https://learn.microsoft.com/windows/win32/api/winuser/ns-winuser-comboboxinfo"/>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal struct COMBOBOXINFO
{
	internal uint cbSize;
	internal RECT rcItem;
	internal RECT rcButton;
	internal COMBOBOXINFO_BUTTON_STATE stateButton;
	internal HWND hwndCombo;
	internal HWND hwndItem;
	internal HWND hwndList;
}
