namespace PhotoTestTool2.Core;

/// <summary>The project settings dialog as TestTool.EditProject drives it.</summary>
public interface IEditProjectUI
{
    record EditProjectResult(bool Success, bool ShouldDropParsedTemplateData, bool ShouldResetTemplateAndUIState);
}
