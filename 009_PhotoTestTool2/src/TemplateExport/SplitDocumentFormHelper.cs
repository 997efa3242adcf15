namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// The split dialog's logic: a save path for each orientation of the template. Written with the
/// orientations job (a later issue of issue 8's list).
/// </summary>
public class SplitDocumentFormHelper
{
    public SplitDocumentFormHelper(TemplateInfo template) => throw new NotImplementedException();

    public IDictionary<TemplateOrientation, string> Paths => throw new NotImplementedException();

    public string GetPath(TemplateOrientation orientation) => throw new NotImplementedException();

    /// <summary>Refuses a path already given to another orientation.</summary>
    public bool TrySetNewPath(TemplateOrientation orientation, string path) => throw new NotImplementedException();
}
