using SystemDialogs;

namespace PhotoTestTool2.TemplateExport;

/// <summary>The user's answer to the join dialog: the joined document's canvas and path, and what happens to the sources.</summary>
public record JoinOrientationSettings(UserResponse Response, System.Drawing.Size CanvasSize, string TargetPath, SourceFilesActions SourceFilesAction);
