using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI;

/// <summary>The detection settings page of the user-photo mask: a property grid of the settings.</summary>
public class UserphotoMaskGenerationSettingsControl : UserControl
{
    public UserphotoMaskGenerationSettingsControl()
    {
        Controls.Add(PropertyGrid);
    }

    public PropertyGrid PropertyGrid { get; } = new() { Dock = DockStyle.Fill };
}
