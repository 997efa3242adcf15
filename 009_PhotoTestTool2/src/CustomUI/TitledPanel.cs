namespace PhotoTestTool2.CustomUI;

/// <summary>
/// A floating panel with a title bar holding a pin ("clip") box and a close button; the content goes in
/// <see cref="ContentPanel"/>. A pinned panel stays shown.
/// </summary>
public class TitledPanel : UserControl
{
    public delegate void ClipEventHandler(object sender, ClipEventArgs e);
    public delegate void CloseEventHandler(object sender, EventArgs e);

    public class ClipEventArgs(bool isChecked) : EventArgs
    {
        public bool Checked { get; } = isChecked;
    }

    private readonly Label titleLabel = new() { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
    private readonly CheckBox clipBox = new() { Dock = DockStyle.Right, Appearance = Appearance.Button, Text = "⊥", AutoSize = true };
    private readonly Button closeButton = new() { Dock = DockStyle.Right, Text = "×", Width = 24, FlatStyle = FlatStyle.Flat };

    public event ClipEventHandler ClipEvent;
    public event CloseEventHandler CloseEvent;

    public Panel ContentPanel { get; } = new();

    public string Title
    {
        get => titleLabel.Text;
        set => titleLabel.Text = value;
    }

    public TitledPanel()
    {
        var header = new Panel { Dock = DockStyle.Top, Height = 24 };
        header.Controls.Add(titleLabel);
        header.Controls.Add(clipBox);
        header.Controls.Add(closeButton);
        ContentPanel.Dock = DockStyle.Fill;
        Controls.Add(ContentPanel);
        Controls.Add(header);
        clipBox.CheckedChanged += (_, _) => ClipEvent?.Invoke(this, new ClipEventArgs(clipBox.Checked));
        closeButton.Click += (_, e) => CloseEvent?.Invoke(this, e);
    }

    /// <summary>Pins the panel.</summary>
    public void Clip() => clipBox.Checked = true;

    public void ShowPanel()
    {
        Visible = true;
        BringToFront();
    }

    /// <summary>Hides the panel and unpins it.</summary>
    public void HidePanel()
    {
        clipBox.Checked = false;
        Visible = false;
    }
}
