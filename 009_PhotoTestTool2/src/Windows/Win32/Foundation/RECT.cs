using System.CodeDom.Compiler;

namespace Windows.Win32.Foundation;

/// <summary>
///  The RECT structure defines a rectangle by the coordinates of its upper-left and lower-right corners.
/// </summary>
/// <seealso href="https://learn.microsoft.com/windows/win32/api/windef/ns-windef-rect"/>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal struct RECT
{
	internal int left;
	internal int top;
	internal int right;
	internal int bottom;
}
