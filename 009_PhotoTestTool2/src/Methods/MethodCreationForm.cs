using System;
using System.Windows.Forms;

namespace PhotoTestTool2.Methods
{
    /// <summary>
    /// The dialog that picks the kind of a new filter method; <see cref="ResultItem"/> is the method
    /// created, or null when the dialog was closed without one.
    /// </summary>
    public class MethodCreationForm : Form
    {
        // The filter editor's own job (a later issue).
        public MethodCreationForm(MethodDescriptorBase descriptor) => throw new NotImplementedException();

        public SQMethodBase ResultItem { get; private set; }
    }
}
