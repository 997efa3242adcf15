namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// The split dialog's logic: a save path for each orientation of the template, at first beside its
/// document with the orientation's suffix (none for a document without a path, so OK waits for it).
/// </summary>
public class SplitDocumentFormHelper
{
    private readonly Dictionary<TemplateOrientation, string> paths;

    public SplitDocumentFormHelper(TemplateInfo template)
    {
        paths = template.Documents.ToDictionary(x => x.Key, x => string.IsNullOrEmpty(x.Value)
            ? string.Empty
            : Path.Combine(Path.GetDirectoryName(x.Value),
                $"{Path.GetFileNameWithoutExtension(x.Value)}_{x.Key.GetSuffix()}{Path.GetExtension(x.Value)}"));
    }

    public IDictionary<TemplateOrientation, string> Paths => paths;

    public string GetPath(TemplateOrientation orientation) => paths.TryGetValue(orientation, out var path) ? path : string.Empty;

    /// <summary>Refuses a path already given to another orientation.</summary>
    public bool TrySetNewPath(TemplateOrientation orientation, string path)
    {
        if (paths.Any(x => x.Key != orientation && string.Equals(x.Value, path, StringComparison.OrdinalIgnoreCase)))
            return false;
        paths[orientation] = path;
        return true;
    }
}
