using SystemDialogs;

namespace PhotoTestTool2.Core;

/// <summary>The project editing dialog as the tool drives it.</summary>
public interface IEditProjectUI
{
    UserResponse ShowDialog();

    bool ShouldUpdateTemplate { get; }

    bool TemplateIsInvalid { get; }

    bool AskToDisableAnimation();

    /// <summary>The zero-based frame to keep, or null when the user cancels.</summary>
    int? AskUserForFrameIndexToKeep(int framesCount);

    /// <summary>What editing the project needs of the main window afterwards.</summary>
    public record EditProjectResult(bool Success, bool ShouldDropParsedTemplateData, bool ShouldResetTemplateAndUIState);
}
