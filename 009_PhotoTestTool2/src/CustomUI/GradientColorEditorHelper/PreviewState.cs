namespace PhotoTestTool2.CustomUI.GradientColorEditorHelper;

/// <summary>What a gradient map preset's preview shows.</summary>
public enum PreviewState
{
    NotApplicable,
    Generating,
    Available,
    Error,
}
