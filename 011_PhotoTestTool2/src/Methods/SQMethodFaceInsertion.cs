using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using SpriteLib;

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

    /// <summary>The weighted face points the face is inserted by: the part the face editor edits.</summary>
    [Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.PositionEditors.FaceEditor.FaceEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(UITypeEditor))]
    public EditableParams PositionParams { get; set; } = new();

    protected override IEnumerable<(string Key, object Value)> GetParams() =>
        [("type", (int)PositionParams.PositionMode), ("position", FormatPosition(PositionParams.Position)), ("special_position", SpecialPosition)];

    /// <summary>Which face points the editor positions by: the detector's plain or refined points.</summary>
    public enum FacePositionMode
    {
        Default,
        Refined,
    }

    /// <summary>The part of the method the face editor edits; equal when every value is.</summary>
    public class EditableParams
    {
        public FacePositionMode PositionMode { get; set; }
        public List<PositionPoint> Position { get; set; } = [];
        /// <summary>The aim on the face model, in the points area's units.</summary>
        public Point InnerRectPoint { get; set; }

        /// <summary>A copy whose points are copies too.</summary>
        public EditableParams Clone()
        {
            var clone = (EditableParams)MemberwiseClone();
            clone.Position = ClonePosition(Position);
            return clone;
        }

        public override bool Equals(object obj) => obj is EditableParams other && PositionMode == other.PositionMode &&
            SamePosition(Position, other.Position) && InnerRectPoint == other.InnerRectPoint;

        public override int GetHashCode() => (PositionMode, Position.Count, InnerRectPoint).GetHashCode();
    }
}
