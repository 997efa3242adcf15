using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace PhotoTestTool2.Methods
{
	/// <summary>
	/// Represents a form that views and modifies a value.
	/// </summary>
	/// <typeparam name="TForm">The form used for viewing and modifying the value.</typeparam>
	public interface IFormWithValue<out TForm>
		where TForm : Form, IFormWithValue<TForm>
	{
		/// <summary>
		/// Represents the object being edited by this instance of <typeparamref name="TForm"/>.
		/// </summary>
		object Value
		{
			// Only a getter is declared, so callers cannot replace the edited object through this
			// interface. Any edited result must be read back from Value after the form closes,
			// since Create receives the starting value but never returns the changed one to it.
			get;
		}
	}
}
