using System.Reflection;
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2;

/// <summary>Help → About: the program's name, version and copyright.</summary>
public class frmAbout : GATrackedForm
{
    public frmAbout()
    {
        // Falls back to this class's own assembly when there is no entry assembly.
        var assembly = Assembly.GetEntryAssembly() ?? typeof(frmAbout).Assembly;
        Text = StringResources.MainFormMenuItemAbout;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = MaximizeBox = ShowInTaskbar = false;
        ClientSize = new Size(360, 150);
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        Controls.Add(new Label
        {
            Dock = DockStyle.Fill,
            TextAlign = ContentAlignment.MiddleCenter,
            Padding = new Padding(16),
            Text = $"{Application.ProductName}\n{Application.ProductVersion}\n{assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright}",
        });
        Controls.Add(ok);
        // Enter and Escape both press OK.
        AcceptButton = CancelButton = ok;
    }
}
