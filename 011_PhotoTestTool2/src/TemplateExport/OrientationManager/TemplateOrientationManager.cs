namespace PhotoTestTool2.TemplateExport.OrientationManager;

/// <summary>
/// Whether a project's template orientations can be joined into one document (they are in several documents)
/// or split into several (a document holds more than one of them); the project's documents and the parsed
/// template's must both allow it.
/// </summary>
public static class TemplateOrientationManager
{
    public static bool CanJoinProject(Project.Ptt2Project project) => CanJoin(project.Documents.Select(x => x.Path));
    public static bool CanJoinTemplate(TemplateInfo template) => CanJoin(template.Documents.Values);
    public static bool CanSplitProject(Project.Ptt2Project project) => CanSplit(project.Documents.Select(x => x.Path));
    public static bool CanSplitTemplate(TemplateInfo template) => CanSplit(template.Documents.Values);

    private static bool CanJoin(IEnumerable<string> documentPaths) => documentPaths.Distinct(StringComparer.OrdinalIgnoreCase).Count() > 1;

    private static bool CanSplit(IEnumerable<string> documentPaths) => documentPaths.GroupBy(x => x, StringComparer.OrdinalIgnoreCase).Any(x => x.Count() > 1);
}
