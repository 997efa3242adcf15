using System;
using System.ComponentModel;
using System.Windows.Forms;
using CoreUI.GoogleAnalytics;

namespace PhotoTestTool2.Methods
{
	/// <summary>
	/// Base of the forms that view and modify a value (see <see cref="IFormWithValue{TForm}"/>):
	/// keeps the edited value, the descriptor context and the service provider they were created with.
	/// </summary>
	public class FormWithValue : GATrackedForm
	{
		protected readonly IServiceProvider serviceProvider;

		public FormWithValue(object value, ITypeDescriptorContext context, IServiceProvider provider)
		{
			this.Value = value;
			this.Context = context;
			this.serviceProvider = provider;
		}

		public object Value { get; protected set; }

		public ITypeDescriptorContext Context { get; }

		protected void Close(DialogResult result)
		{
			this.DialogResult = result;
			this.Close();
		}
	}
}
