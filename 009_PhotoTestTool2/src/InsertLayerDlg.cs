using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2;

/// <summary>
/// Asks for the name of a layer to insert. With a prefix, OK takes only a name starting with it or with one of
/// the reserved names (the same kind's name in the other language), since the parser tells a layer's kind by
/// its name.
/// </summary>
public class InsertLayerDlg : GATrackedForm
{
    private readonly TextBox nameBox = new() { Location = new(12, 32), Width = 336 };
    private readonly string[] allowedStarts;

    public InsertLayerDlg(string defaultName, string? prefix = null, string[]? reservedNames = null)
    {
        LayerName = defaultName;
        allowedStarts = prefix == null ? [] : [prefix, .. reservedNames ?? []];

        Text = StringResources.InsertLayerDlgTitle;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = MaximizeBox = ShowInTaskbar = false;
        ClientSize = new Size(360, 106);

        nameBox.Text = defaultName;
        var ok = new Button { Location = new(166, 68), Size = new(88, 27), Text = StringResources.FormButtonOK };
        ok.Click += buttonOk_Click;
        var cancel = new Button { Location = new(260, 68), Size = new(88, 27), Text = StringResources.FormButtonCancel, DialogResult = DialogResult.Cancel };
        Controls.Add(new Label { AutoSize = true, Location = new(10, 12), Text = StringResources.InsertLayerDlgName });
        Controls.Add(nameBox);
        Controls.Add(ok);
        Controls.Add(cancel);
        AcceptButton = ok;
        CancelButton = cancel;
    }

    public string LayerName { get; private set; }

    private void buttonOk_Click(object sender, EventArgs e)
    {
        string name = nameBox.Text;
        if (allowedStarts.Length > 0 && !allowedStarts.Any(start => name.StartsWith(start, StringComparison.OrdinalIgnoreCase)))
        {
            string starts = string.Join(" / ", allowedStarts.Distinct().Select(start => "\"" + start + "\""));
            MessageBox.Show(this, string.Format(StringResources.InsertLayerDlgMBNameMustStartWith, starts), StringResources.MBTitleError, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }
        LayerName = name;
        DialogResult = DialogResult.OK;
        Close();
    }
}
