namespace PhotoTestTool2.TemplateExport;

/// <summary>What happens to the source documents when orientations are split or joined into new ones.</summary>
public enum SourceFilesActions
{
    /// <summary>The sources are kept.</summary>
    Copy,
    /// <summary>The sources are renamed.</summary>
    Move,
    /// <summary>The sources are removed.</summary>
    Delete,
}
