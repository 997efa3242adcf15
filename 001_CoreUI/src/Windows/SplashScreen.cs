namespace CoreUI.Windows;

/// <summary>A borderless window shown while the main window loads, with a line telling the current step.</summary>
public class SplashScreen : Form
{
    private readonly Label statusLabel = new() { Dock = DockStyle.Bottom, Height = 32, TextAlign = ContentAlignment.MiddleCenter };

    public SplashScreen()
    {
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.CenterScreen;
        ShowInTaskbar = false;
        Size = new Size(420, 160);
        Controls.Add(new Label { Dock = DockStyle.Fill, Text = Application.ProductName, Font = new Font(Font.FontFamily, 16), TextAlign = ContentAlignment.MiddleCenter });
        Controls.Add(statusLabel);
    }

    /// <summary>Shows the step at once: the caller keeps the UI thread busy until the next step.</summary>
    public void SetStatus(string status)
    {
        statusLabel.Text = status;
        Refresh();
    }
}
