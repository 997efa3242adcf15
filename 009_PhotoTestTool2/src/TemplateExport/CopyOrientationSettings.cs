using PhotoTestTool2.TemplateExport.OrientationManager;
using SystemDialogs;

namespace PhotoTestTool2.TemplateExport;

/// <summary>The user's answer to the copy-orientation dialog.</summary>
public record CopyOrientationSettings(UserResponse Response, CopySettings Settings);
