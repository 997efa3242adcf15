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
			var editorService = (IWindowsFormsEditorService)provider?.GetService(typeof(IWindowsFormsEditorService));
			// Mono's property grid gives its editors the services of the selected object's site only, where .NET's
			// also gives those of the grid's own site (the main window's layer grid keeps its services there).
			var grid = editorService as Control;
			while (grid != null && grid is not PropertyGrid)
				grid = grid.Parent;
			if (grid?.Site != null)
				provider = new CustomUI.ServiceProvider(grid.Site).AddService(typeof(IWindowsFormsEditorService), editorService);
			using (var form = create(value, context, provider))
			{
				var result = editorService != null ? editorService.ShowDialog(form) : form.ShowDialog();
				return result == DialogResult.OK ? form.Value : value;
			}
		}
	}
}
