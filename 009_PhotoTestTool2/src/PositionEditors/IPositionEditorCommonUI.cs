namespace PhotoTestTool2.PositionEditors
{
    /// <summary>
    /// What the face and sprite position editors ask of their form in common (previews, progress,
    /// menus). The editors are written by the position-editor job (a later issue), which adds the
    /// members they call.
    /// </summary>
    public interface IPositionEditorCommonUI
    {
    }
}
