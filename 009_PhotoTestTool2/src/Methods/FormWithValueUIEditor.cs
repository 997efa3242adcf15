using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace PhotoTestTool2.Methods
{
	/// <summary>
	/// The modal editor of a property whose value a <see cref="IFormWithValue{TForm}"/> form edits: the form
	/// is made by its static Create(value, context, provider); OK gives the form's Value, anything else the
	/// old value.
	/// </summary>
	public class FormWithValueUIEditor<TForm> : UITypeEditor
		where TForm : Form, IFormWithValue<TForm>
	{
		private static readonly Func<object, ITypeDescriptorContext, IServiceProvider, TForm> create =
			(Func<object, ITypeDescriptorContext, IServiceProvider, TForm>)Delegate.CreateDelegate(
				typeof(Func<object, ITypeDescriptorContext, IServiceProvider, TForm>), typeof(TForm), "Create");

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
