/*
 * Shows a modal prompt that asks for a whole number and returns it, or null. The form holds a
 * one-column table with the caption label, a NumericUpDown limited to from..to and a row of OK and
 * Cancel buttons. Sizes are first given in logical units, and the Load handler swaps them for
 * DPI-scaled device units and gives both buttons the same width. The spin box is read only after
 * the dialog closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.CustomUI
{
    public static class Prompt
    {
        /// <summary>
        /// Returns null whenever the dialog closes with anything but OK, including the title-bar
        /// close box.
        /// </summary>
        public static int? ShowDialog(IWin32Window owner, string text, string caption, int from = 0, int to = int.MaxValue)
        {
            using (GATrackedForm prompt = new GATrackedForm())
            {
                prompt.GoogleAnalyticsScreenName = "PhotoTestTool2.CustomUI.Prompt::ShowDialog";
                prompt.AutoScaleMode = AutoScaleMode.Dpi;

                prompt.Text = caption;
                prompt.AutoSize = true;
                prompt.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
                prompt.StartPosition = FormStartPosition.CenterParent;
                prompt.ControlBox = true;
                prompt.MinimizeBox = false;
                prompt.MaximizeBox = false;
                prompt.ShowInTaskbar = false;

                TableLayoutPanel layout = new TableLayoutPanel
                {
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    ColumnCount = 1,
                    RowCount = 3,
                    GrowStyle = TableLayoutPanelGrowStyle.FixedSize
                };

                // The Load handler replaces this style with a DPI-scaled width, so this value
                // holds only until the form loads.
                layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 200));
                layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                prompt.Controls.Add(layout);

                Label textLabel = new Label()
                {
                    Text = text,
                    AutoSize = true,
                    Dock = DockStyle.Fill
                };

                NumericUpDown inputBox = new NumericUpDown()
                {
                    Minimum = from,
                    Maximum = to,
                    Dock = DockStyle.Fill,
                    // Mono hides a right-aligned number under the spin buttons.
                    TextAlign = HorizontalAlignment.Center
                };

                // Setting DialogResult on each button lets a click close the modal form with that
                // result, so no click handlers are needed.
                Button confirmation = new Button()
                {
                    Text = StringResources.FormButtonOK,
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    DialogResult = DialogResult.OK
                };

                Button cancelButton = new Button()
                {
                    Text = StringResources.FormButtonCancel,
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    DialogResult = DialogResult.Cancel
                };

                FlowLayoutPanel buttonPanel = new FlowLayoutPanel()
                {
                    AutoSize = true,
                    AutoSizeMode = AutoSizeMode.GrowAndShrink,
                    FlowDirection = FlowDirection.LeftToRight,
                    WrapContents = false,
                    Anchor = AnchorStyles.Right
                };

                buttonPanel.Controls.Add(confirmation);
                buttonPanel.Controls.Add(cancelButton);

                layout.Controls.Add(textLabel, 0, 0);
                layout.Controls.Add(inputBox, 0, 1);
                layout.Controls.Add(buttonPanel, 0, 2);

                // These map Enter to OK and Escape to Cancel.
                prompt.AcceptButton = confirmation;
                prompt.CancelButton = cancelButton;

                // Scaling runs in Load because LogicalToDeviceUnits depends on the form's DPI. At
                // 150% scaling, 200 becomes 300, 8 becomes 12 and 4 becomes 6.
                prompt.Load += (sender, _) =>
                {
                    Form form = (Form)sender!;
                    int minWidthDevices = form.LogicalToDeviceUnits(200);
                    int paddingDevices = form.LogicalToDeviceUnits(8);
                    int verticalGapDevices = form.LogicalToDeviceUnits(4);

                    layout.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, minWidthDevices);
                    layout.Padding = new Padding(paddingDevices);

                    // Bottom margins space the label, spin box and button row apart, and the
                    // button row itself gets no margin.
                    textLabel.Margin = new Padding(0, 0, 0, verticalGapDevices);
                    inputBox.Margin = new Padding(0, 0, 0, verticalGapDevices);

                    buttonPanel.Margin = Padding.Empty;

                    // Equal button widths: AutoSize pins each button to its own text-driven width.
                    int equalWidth = Math.Max(confirmation.PreferredSize.Width, cancelButton.PreferredSize.Width);
                    // A height of 0 leaves the height free, and the narrower button grows to the
                    // wider one's width. For example, OK at 75 and Cancel at 82 both end up 82
                    // wide.
                    Size equalButtonSize = new Size(equalWidth, 0);
                    confirmation.MinimumSize = equalButtonSize;
                    cancelButton.MinimumSize = equalButtonSize;
                };

                // The form is disposed only when the using block ends, so the spin box can still
                // be read here. The cast to int drops no digits while the decimal places stay at
                // zero.
                return (prompt.ShowDialog(owner) == DialogResult.OK) ? (int)inputBox.Value : null;
            }
        }
    }
}
