using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>What the new-project dialog asks for.</summary>
public class ProjectCreationOptions
{
    public string Path { get; set; }
    public ProjectType Type { get; set; }
    public TemplateOrientation Orientations { get; set; }
    public bool MultipleNewDocuments { get; set; }
    /// <summary>
    /// This is get-only, so callers fill the one dictionary per orientation.
    /// </summary>
    public Dictionary<TemplateOrientation, string> ExistingDocuments { get; } = [];
    /// <summary>
    /// It is a set, so a subsize added twice is kept once.
    /// </summary>
    public HashSet<int> Subsizes { get; } = [];
    public bool SubsizesEnabled { get; set; }
    public int AutoResizeMinValue { get; set; }
    public bool AutoResizeEnabled { get; set; }
    public bool Transparency { get; set; }
    public bool UseAnimation { get; set; }
}
