using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>
/// A row of the project dialog's detector-versions grid: a detector, its chosen version (the one the settings
/// name, else the first offered) and the versions offered.
/// </summary>
public class DetectorVersionDisplayInfo
{
    public DetectorVersionDisplayInfo(DetectorSettings settings, List<VersionInfo> availableVersions)
    {
        MaskKind = settings.MaskKind;
        Text = settings.MaskKind.GetFriendlyName();
        AvailableVersions = availableVersions;
        Version = availableVersions.FirstOrDefault(x => x.Version == settings.Version) ?? availableVersions[0];
    }

    public string Text { get; }
    public DynamicMaskKind MaskKind { get; }
    public VersionInfo Version { get; set; }
    public List<VersionInfo> AvailableVersions { get; }

    public class VersionInfo
    {
        public string Text { get; set; }
        public VersionInfo Self => this;
        public string Version { get; set; }
        public AdditionalSettingsObject AdditionalSettings { get; set; }

        /// <summary>Text: Mono's combo cells show the value itself, whatever DisplayMember says.</summary>
        public override string ToString() => Text;
    }

    /// <summary>A version's additional settings as the property grid edits them.</summary>
    public class AdditionalSettingsObject(Dictionary<string, string> settings)
    {
        public Dictionary<string, string> GetSettings() => new(settings);
    }
}
