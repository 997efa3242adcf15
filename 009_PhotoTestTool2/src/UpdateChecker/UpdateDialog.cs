/*
 * Builds a fixed dialog that sizes itself to its content and centres on its owner, showing a newer
 * version above its download address; both buttons carry a DialogResult, so either one closes it.
 */
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.UpdateChecker;

/// <summary>Tells about a newer version: OK goes to its download, Cancel closes.</summary>
public class UpdateDialog : Form
{
    public UpdateDialog(UpdateInfo info)
    {
        Text = StringResources.NewVersionAvailableToolstripMenuText;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = MaximizeBox = false;
        AutoSize = true;
        AutoSizeMode = AutoSizeMode.GrowAndShrink;
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
        var cancel = new Button { Text = StringResources.FormButtonCancel, DialogResult = DialogResult.Cancel };
        var buttons = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft };
        // The panel flows right to left, so Cancel, added first, sits rightmost with OK to its
        // left.
        buttons.Controls.AddRange([cancel, ok]);
        Controls.Add(new Label { AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(12), Text = $"{info.Version}\n{info.DownloadUrl}" });
        Controls.Add(buttons);
        // Enter presses OK and Escape presses Cancel.
        AcceptButton = ok;
        CancelButton = cancel;
    }
}
