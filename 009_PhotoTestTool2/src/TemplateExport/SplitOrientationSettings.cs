using SystemDialogs;

namespace PhotoTestTool2.TemplateExport;

/// <summary>The user's answer to the split dialog: a save path per orientation and what happens to the source.</summary>
public record SplitOrientationSettings(UserResponse Response, IDictionary<TemplateOrientation, string> Paths, SourceFilesActions SourceFilesAction);
