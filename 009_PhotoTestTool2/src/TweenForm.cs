using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2;

/// <summary>
/// Asks what Photoshop's tween command asks for a tween between the current frame and its neighbour: the frame to
/// tween with, how many frames to add and which layer properties change across them. TestTool.TweenFrames shows it
/// over its Owner and reads the answers.
/// </summary>
public class TweenForm : GATrackedForm
{
    private readonly ComboBox withComboBox = new() { Location = new(176, 12), Width = 164, DropDownStyle = ComboBoxStyle.DropDownList };
    private readonly NumericUpDown framesBox = new() { Location = new(176, 44), Width = 80, Minimum = 1, Maximum = 999, Value = 5 };
    private readonly CheckBox positionCheckBox = new() { AutoSize = true, Location = new(10, 22), Text = StringResources.TweenFormPosition, Checked = true };
    private readonly CheckBox opacityCheckBox = new() { AutoSize = true, Location = new(170, 22), Text = StringResources.TweenFormOpacity, Checked = true };

    public TweenForm(IWin32Window owner)
    {
        Owner = owner as Form;
        Text = StringResources.TweenFormTitle;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MinimizeBox = MaximizeBox = ShowInTaskbar = false;
        ClientSize = new Size(352, 186);

        withComboBox.Items.AddRange([StringResources.TweenFormNextFrame, StringResources.TweenFormPreviousFrame]);
        withComboBox.SelectedIndex = 0;
        var parameters = new GroupBox { Text = StringResources.TweenFormParameters, Location = new(12, 78), Size = new(328, 56) };
        parameters.Controls.AddRange([positionCheckBox, opacityCheckBox]);
        var ok = new Button { Location = new(158, 148), Size = new(88, 27), Text = StringResources.FormButtonOK, DialogResult = DialogResult.OK };
        var cancel = new Button { Location = new(252, 148), Size = new(88, 27), Text = StringResources.FormButtonCancel, DialogResult = DialogResult.Cancel };
        Controls.AddRange([
            new Label { AutoSize = true, Location = new(10, 15), Text = StringResources.TweenFormTweenWith }, withComboBox,
            new Label { AutoSize = true, Location = new(10, 47), Text = StringResources.TweenFormFramesToAdd }, framesBox,
            parameters, ok, cancel]);
        AcceptButton = ok;
        CancelButton = cancel;
    }

    /// <summary>Tween with the next frame; false: with the previous one.</summary>
    public bool WithNextFrame => withComboBox.SelectedIndex == 0;
    public int FramesToAdd => (int)framesBox.Value;
    public bool TweenPosition => positionCheckBox.Checked;
    public bool TweenOpacity => opacityCheckBox.Checked;
}
