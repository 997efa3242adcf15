using System.CodeDom.Compiler;

namespace Windows.Win32.UI.Controls;

/// <summary>
/// <para>
///  The button state can be a combination of these values.
/// </para>
/// </summary>
/// <remarks>
/// <note>
/// To use these symbols, you must include the Oleacc.h (include Windows.h) header file.
/// </note>
/// </remarks>
/// <seealso href="https://learn.microsoft.com/windows/win32/api/winuser/ns-winuser-comboboxinfo#members"/>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal enum COMBOBOXINFO_BUTTON_STATE : uint
{
	/// <summary>
	/// <para>The button is not visible.</para>
	/// </summary>
	STATE_SYSTEM_INVISIBLE = 0x00008000,
	/// <summary>
	/// <para>The button is currently pushed.</para>
	/// </summary>
	STATE_SYSTEM_PRESSED = 0x00000008,
	/// <summary>
	/// <para>The object can accept keyboard focus.</para>
	/// </summary>
	STATE_SYSTEM_FOCUSABLE = 0x00100000,
	/// <summary>
	/// <para>The object is clipped or has scrolled out of view.</para>
	/// </summary>
	STATE_SYSTEM_OFFSCREEN = 0x00010000,
	/// <summary>
	/// <para>The object is unavailable.</para>
	/// </summary>
	STATE_SYSTEM_UNAVAILABLE = 0x00000001,
}
