namespace PhotoTestTool2.TemplateExport;

/// <summary>Asks the user how a template's orientations are split into documents.</summary>
public interface ISplitOrientationSettingsProvider
{
    SplitOrientationSettings GetSettings(TemplateInfo template);
}
