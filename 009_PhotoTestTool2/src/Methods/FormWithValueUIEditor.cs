using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PhotoTestTool2.Methods
{
	/// <summary>
	/// The modal editor of a property whose value a <see cref="FormWithValue"/> form edits: the form is made
	/// by its static Create(value, context, provider), or by its constructor of those where it has none (the
	/// face editor); OK gives the form's Value, anything else the old value.
	/// </summary>
	public class FormWithValueUIEditor<TForm> : UITypeEditor
		where TForm : FormWithValue
	{
		private static readonly Func<object, ITypeDescriptorContext, IServiceProvider, TForm> create =
			typeof(TForm).GetMethod("Create", BindingFlags.Public | BindingFlags.Static) != null
				? (Func<object, ITypeDescriptorContext, IServiceProvider, TForm>)Delegate.CreateDelegate(
					typeof(Func<object, ITypeDescriptorContext, IServiceProvider, TForm>), typeof(TForm), "Create")
				: (value, context, provider) => (TForm)Activator.CreateInstance(typeof(TForm), value, context, provider);

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) => UITypeEditorEditStyle.Modal;

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			using (var form = create(value, context, provider))
			{
				var editorService = (IWindowsFormsEditorService)provider?.GetService(typeof(IWindowsFormsEditorService));
				var result = editorService != null ? editorService.ShowDialog(form) : form.ShowDialog();
				return result == DialogResult.OK ? form.Value : value;
			}
		}
	}
}
