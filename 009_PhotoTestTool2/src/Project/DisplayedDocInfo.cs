using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>A row of the project dialogs' document grid; an orientation of NONE leaves the document out.</summary>
public class DisplayedDocInfo
{
    public string Name { get; set; }
    public string Path { get; set; }
    public string DisplayPath => Path;
    public TemplateOrientation Orientation { get; set; }
}
