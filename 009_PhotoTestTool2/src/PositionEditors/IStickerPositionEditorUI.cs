namespace PhotoTestTool2.PositionEditors
{
    /// <summary>The sprite editor's form (members added with the sprite editor, a later issue).</summary>
    public interface IStickerPositionEditorUI : IPositionEditorCommonUI
    {
    }
}
