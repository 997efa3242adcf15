using System.ComponentModel;
using CoreUI.GoogleAnalytics;

namespace PhotoTestTool2.Methods
{
    /// <summary>
    /// Base of the forms a property editor opens for a value: it keeps the value, the editing context
    /// and the service provider, and closes with a result.
    /// (Written by b-positions for its editors; b-editors owns this type.)
    /// </summary>
    public class FormWithValue : GATrackedForm
    {
        public FormWithValue()
        {
        }

        public FormWithValue(object value, ITypeDescriptorContext context, IServiceProvider provider)
        {
            Value = value;
            Context = context;
            Provider = provider;
        }

        public object Value { get; protected set; }

        public ITypeDescriptorContext Context { get; }

        public IServiceProvider Provider { get; }

        public void Close(DialogResult result)
        {
            DialogResult = result;
            Close();
        }
    }
}
