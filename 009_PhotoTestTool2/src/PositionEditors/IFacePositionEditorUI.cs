namespace PhotoTestTool2.PositionEditors
{
    /// <summary>The face editor's form (members added with the face editor, a later issue).</summary>
    public interface IFacePositionEditorUI : IPositionEditorCommonUI
    {
    }
}
