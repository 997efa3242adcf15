namespace PhotoTestTool2.DynamicMaskEditor;

/// <summary>What the dynamic mask editor edits: a layer's mask or a layer's dynamic position.</summary>
public enum EditorMode
{
    MaskApply,
    DynamicPosition
}
