/*
 * Shows dynamic mask editor validation failures as dialogs owned by the given window. A plain
 * error is shown in a scrollable message box, and a dependency problem is shown in a task dialog
 * with an extra command link that opens a graphical view of the mask dependencies, including any
 * cycle found.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.CustomUI.MaskDependencies;
using SystemDialogs;

namespace PhotoTestTool2.DynamicMaskEditor
{
    public class ValidationActionsWinImpl : DynamicMaskEditorValidator.IValidationActions
    {
        private readonly IWin32Window owner;
        public ValidationActionsWinImpl(IWin32Window owner)
        {
            this.owner = owner;
        }

        public void ShowErrorMessage(string message)
        {
            ScrollableMessageBox.Show(owner, message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowMasksDependencyGraph(DynamicMaskGeometry result, TemplateLayerInfoBase layer, string message,
            List<TemplateLayerInfoBase> cycleFound)
        {
            var cb = new TaskDialogCommandLinkButton(StringResources.ShowDependencyGraph, StringResources.ShowGraphicalRepresentationOfMasksDependencies);
            // Keeping the dialog open after the link is clicked lets the graph form open modally
            // over it, and the user returns to the error afterwards.
            cb.AllowCloseDialog = false;
            cb.Click += (_, _) =>
            {
                // Each click builds a fresh form, and the using block disposes it once ShowDialog
                // returns.
                using (var mdgvForm = MasksDependencyGraphVisualizationForm.CreatePositionDependencyGraphVisualizationForm(layer.Parent, layer, result, cycleFound))
                    mdgvForm.ShowDialog(owner);
            };
            var td = new TaskDialogPage
            {
                Heading = message,
                Caption = StringResources.MBTitleError,
                Icon = TaskDialogIcon.Error,
                Buttons = [TaskDialogButton.OK, cb]
            };
            TaskDialog.ShowDialog(owner, td, TaskDialogStartupLocation.CenterOwner);
        }
    }
}
