using System.Drawing;
using SpriteLib;
using static PhotoTestTool2.Methods.SQMethodFaceInsertion;

namespace PhotoTestTool2.PositionEditors
{
    /// <summary>The face editor's form: the position mode and the position it shows.</summary>
    public interface IFacePositionEditorUI : IPositionEditorCommonUI
    {
        FacePositionMode PositionMode { get; set; }
        void SetPosition(List<PositionPoint> selectedPoints, Point aimPosition);
    }
}
