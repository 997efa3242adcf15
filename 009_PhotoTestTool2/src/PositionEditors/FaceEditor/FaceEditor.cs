using ControlLibrary.Sprite;
using GeometryPrimitives;
using SpriteLib;
using static PhotoTestTool2.Methods.SQMethodFaceInsertion;

namespace PhotoTestTool2.PositionEditors.FaceEditor
{
    /// <summary>
    /// Edits a face insertion's position through its form. Written by the position-editor job (a later
    /// issue of issue 8's list): until then opening the editor throws.
    /// </summary>
    public class FaceEditor : ISpritePositionValidator, IDisposable
    {
        public FaceEditor(IFacePositionEditorUI ui, object value, IServiceProvider provider, bool autoPreview)
        {
            throw new NotImplementedException();
        }

        public Dictionary<FacePositionMode, IEnumerable<PredefinedPosition>> PredefinedPositions => throw new NotImplementedException();
        public Dictionary<FacePositionMode, PredefinedPosition> DefaultPosition => throw new NotImplementedException();
        public EditableParams EditableParamsCopy => throw new NotImplementedException();
        public object Value => throw new NotImplementedException();

        public void UIReady() => throw new NotImplementedException();
        public void UIClose() => throw new NotImplementedException();
        public bool Save() => throw new NotImplementedException();
        public void DoPreviewIfAllowed() => throw new NotImplementedException();
        public void ShowHelpInBrowser() => throw new NotImplementedException();
        public Point2D GetMassCenter(List<PositionPoint> position) => throw new NotImplementedException();
        public IEnumerable<FacePoint> ValidatePosition(List<PositionPoint> position) => throw new NotImplementedException();
        public void Dispose() => throw new NotImplementedException();
    }
}
