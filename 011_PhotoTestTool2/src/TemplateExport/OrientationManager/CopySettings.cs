namespace PhotoTestTool2.TemplateExport.OrientationManager;

/// <summary>
/// What the copy-orientation dialog asks for: source, target, the panorama's new orientation and the
/// new document. Its members come with the orientations job (a later issue of issue 8's list).
/// </summary>
public class CopySettings
{
}
