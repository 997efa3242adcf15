namespace PhotoTestTool2.TemplateExport.OrientationManager;

/// <summary>Whether a project's template orientations can be joined into one document or split into several
/// (the orientations job, a later issue of issue 8's list).</summary>
public static class TemplateOrientationManager
{
    public static bool CanJoinProject(Project.Ptt2Project project) => throw new NotImplementedException();
    public static bool CanJoinTemplate(TemplateInfo template) => throw new NotImplementedException();
    public static bool CanSplitProject(Project.Ptt2Project project) => throw new NotImplementedException();
    public static bool CanSplitTemplate(TemplateInfo template) => throw new NotImplementedException();
}
