using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>The detector version a project uses for one mask kind, with that version's additional settings.</summary>
public class DetectorSettings(DynamicMaskKind maskKind, string version)
{
    public DynamicMaskKind MaskKind { get; } = maskKind;
    public string Version { get; } = version;
    public Dictionary<string, string> AdditionalSettings { get; set; } = [];
}
