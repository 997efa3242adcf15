using PhotoTestTool2.Project;

namespace PhotoTestTool2.TemplateExport;

/// <summary>The copy of the parsed template that a project keeps.</summary>
public static class SerializableTemplateInfo
{
    public static void ClearCachedTemplateData(Ptt2Project project) => project.Template = null;
}
