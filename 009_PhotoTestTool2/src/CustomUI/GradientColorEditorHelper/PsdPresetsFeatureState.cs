namespace PhotoTestTool2.CustomUI.GradientColorEditorHelper;

/// <summary>Whether the document's gradient maps are offered as presets, and how far their loading is.</summary>
public enum PsdPresetsFeatureState
{
    Nonexistent,
    Loading,
    Loaded,
}
