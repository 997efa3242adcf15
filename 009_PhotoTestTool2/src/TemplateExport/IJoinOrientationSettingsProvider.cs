using PhotoTestTool2.Project;

namespace PhotoTestTool2.TemplateExport;

/// <summary>Asks the user how a project's orientation documents are joined into one.</summary>
public interface IJoinOrientationSettingsProvider
{
    JoinOrientationSettings GetSettings(Ptt2Project project, TemplateInfo template);
}
