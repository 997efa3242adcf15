namespace PhotoTestTool2.TemplateExport.OrientationManager;

/// <summary>
/// What the copy-orientation dialog asks for: source, target, the panorama's new orientation and the
/// new document.
/// </summary>
public class CopySettings
{
    /// <summary>The orientation whose layers are copied.</summary>
    public TemplateOrientation Source { get; set; }

    /// <summary>The orientation the copy is pasted as.</summary>
    public TemplateOrientation Target { get; set; }

    /// <summary>The orientation a Panorama source is given instead; null for any other source.</summary>
    public TemplateOrientation? PanoramaNewOrientation { get; set; }

    /// <summary>The copy goes into a new document rather than into the source's document.</summary>
    public bool NewDocument { get; set; }

    /// <summary>The new document's full path (beside the source's document); null without a new document.</summary>
    public string NewDocumentPath { get; set; }
}
