using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>A row of the project dialogs' document grid; an orientation of NONE leaves the document out.</summary>
public class DisplayedDocInfo
{
    public string Name { get; set; }
    public string Path { get; set; }
    public string DisplayPath => Path;
    public TemplateOrientation Orientation { get; set; }

    /// <summary>Orientation as the grid's orientation column shows it.</summary>
    public string OrientationLabel
    {
        get => PsdDataGridView.OrientationItems.First(x => x.Orientation == Orientation).Label;
        set => Orientation = PsdDataGridView.OrientationItems.First(x => x.Label == value).Orientation;
    }
}
