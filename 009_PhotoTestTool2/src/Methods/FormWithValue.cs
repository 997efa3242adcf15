using System;
using System.ComponentModel;
using System.Windows.Forms;
using CoreUI.GoogleAnalytics;

namespace PhotoTestTool2.Methods;

/// <summary>
/// Base of the dialogs that edit one value (see <see cref="IFormWithValue{TForm}"/>): keeps the value, the
/// descriptor context and the service provider the dialog was opened with.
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

    protected ITypeDescriptorContext Context { get; }

    protected void Close(DialogResult result)
    {
        this.DialogResult = result;
        this.Close();
    }
}
