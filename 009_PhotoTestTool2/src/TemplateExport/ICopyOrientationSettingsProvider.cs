namespace PhotoTestTool2.TemplateExport;

/// <summary>Asks the user which orientation is copied into which new one.</summary>
public interface ICopyOrientationSettingsProvider
{
    CopyOrientationSettings GetSettings(TemplateInfo templateInfo, string projectName);
}
