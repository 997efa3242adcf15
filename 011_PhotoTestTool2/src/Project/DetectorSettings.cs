using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>The detector version chosen for one mask kind.</summary>
public class DetectorSettings(DynamicMaskKind maskKind, string version)
{
    public DynamicMaskKind MaskKind { get; } = maskKind;

    public string Version { get; } = version;

    public Dictionary<string, string> AdditionalSettings { get; set; }
}
