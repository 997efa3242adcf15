namespace PhotoTestTool2.TemplateExport;

/// <summary>The outcome of copying, joining or splitting template orientations.</summary>
public record SplitJoinResult(bool Success, bool NeedReparse);
