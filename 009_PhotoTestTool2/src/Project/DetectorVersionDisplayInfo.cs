using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>
/// A row of the project dialog's detector-versions grid: a detector, its chosen version and the versions
/// offered. Filled with the project-editing job (a later issue of issue 8's list).
/// </summary>
public class DetectorVersionDisplayInfo
{
    public DetectorVersionDisplayInfo(DetectorSettings settings, List<VersionInfo> availableVersions)
    {
        throw new NotImplementedException();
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
    }

    /// <summary>A version's additional settings as the property grid edits them.</summary>
    public class AdditionalSettingsObject
    {
        public Dictionary<string, string> GetSettings() => throw new NotImplementedException();
    }
}
