namespace PhotoTestTool2.Methods;

/// <summary>
/// Inserts a face into the user image by face points; its position editor is the face editor.
/// Callers use it both as a method and (via <c>using static</c>) for its nested editor types.
/// </summary>
public class SQMethodFaceInsertion : SQMethodBase
{
    public override string Name => "face_insertion";

    /// <summary>The face is inserted at the template's special position instead of by its points.</summary>
    public bool SpecialPosition { get; set; }

    // Written into the template by the processing job (a later issue).
    protected override IEnumerable<(string Key, object Value)> GetParams() => throw new NotImplementedException();

    /// <summary>Which face points the editor positions by: the detector's plain or refined points.</summary>
    public enum FacePositionMode
    {
        Default,
        Refined,
    }

    /// <summary>The part of the method the face editor edits (filled by the position-editor job, a later issue).</summary>
    public class EditableParams
    {
    }
}
