namespace PhotoTestTool2.TemplateExport;

/// <summary>Exports a template as a ZIP.</summary>
public class ZipExporter
{
    /// <summary>How the exported ZIP's preview is made.</summary>
    public enum PreviewGeneration
    {
        None,
        UseFile,
        UsePlaceholder,
    }
}
