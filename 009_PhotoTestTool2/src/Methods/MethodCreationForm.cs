/*
 * Lists the method types that the descriptor can create, with the first one selected. OK, Enter or
 * a double-click on the list creates an instance of the selected type with its parameterless
 * constructor, sets ResultItem and ends the dialog with OK. Cancel or closing the form leaves
 * ResultItem null.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.Methods
{
    /// <summary>
    /// The dialog that picks the kind of a new filter method; <see cref="ResultItem"/> is the method
    /// created, or null when the dialog was closed without one.
    /// </summary>
    public class MethodCreationForm : Form
    {
        private readonly ListBox typesList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public MethodCreationForm(MethodDescriptorBase descriptor)
        {
            var okButton = new Button { Text = StringResources.FormButtonOK, Dock = DockStyle.Right };
            var cancelButton = new Button { Text = StringResources.FormButtonCancel, Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            var buttonsPanel = new Panel { Dock = DockStyle.Bottom, Height = 28, Padding = new Padding(0, 4, 0, 0) };
            // Both buttons dock right, and the one added later is docked first, so Cancel sits at
            // the far right with OK to its left.
            buttonsPanel.Controls.Add(okButton);
            buttonsPanel.Controls.Add(cancelButton);

            // The kinds are listed by type name, as the add button's drop-down lists them.
            this.typesList.DisplayMember = nameof(Type.Name);
            // With no types the list selects nothing, so OK does nothing and only Cancel ends the
            // dialog.
            this.typesList.Items.AddRange(descriptor.CreateNewItemTypes().Cast<object>().ToArray());
            if (this.typesList.Items.Count > 0)
            {
                this.typesList.SelectedIndex = 0;
            }

            // OK has no DialogResult of its own, so Enter also goes through CreateSelected. The
            // form stays open until a type is selected.
            okButton.Click += (_, _) => this.CreateSelected();
            this.typesList.DoubleClick += (_, _) => this.CreateSelected();

            this.Text = StringResources.MethodCreationFormTitle;
            this.ClientSize = new System.Drawing.Size(300, 320);
            this.Padding = new Padding(8);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            // The list is added before the bottom panel, so the panel takes its strip first and
            // the list fills the rest.
            this.Controls.Add(this.typesList);
            this.Controls.Add(buttonsPanel);
        }

        public SQMethodBase ResultItem { get; private set; }

        private void CreateSelected()
        {
            if (this.typesList.SelectedItem is Type type)
            {
                this.ResultItem = (SQMethodBase)Activator.CreateInstance(type);
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
