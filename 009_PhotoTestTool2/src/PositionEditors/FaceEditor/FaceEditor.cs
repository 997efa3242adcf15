using ControlLibrary.Sprite;
using GeometryPrimitives;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;
using SpriteLib;
using static PhotoTestTool2.Methods.SQMethodFaceInsertion;

namespace PhotoTestTool2.PositionEditors.FaceEditor
{
    /// <summary>
    /// Edits a face insertion's position through its form: the weighted face points, plain or refined, with the
    /// predefined positions; it also tells the face control where the position's mass centre is and which points
    /// take no part in it.
    /// </summary>
    public class FaceEditor : PositionEditorBase<EditableParams>, ISpritePositionValidator
    {
        private readonly IFacePositionEditorUI ui;

        public FaceEditor(IFacePositionEditorUI ui, object value, IServiceProvider provider, bool autoPreview)
            : base(ui, value, provider, autoPreview, x => x.Clone())
        {
            this.ui = ui;
            PredefinedPositions = new() { [FacePositionMode.Default] = FacePresets(), [FacePositionMode.Refined] = FacePresets() };
            DefaultPosition = PredefinedPositions.ToDictionary(x => x.Key, x => x.Value.ElementAt(1));
        }

        public Dictionary<FacePositionMode, IEnumerable<PredefinedPosition>> PredefinedPositions { get; }
        public Dictionary<FacePositionMode, PredefinedPosition> DefaultPosition { get; }

        private static List<PredefinedPosition> FacePresets() => Presets(SpritePointsGenerators.Face,
            new(StringResources.PositionPresetFace, [FacePoint.LeftEyeCenter, FacePoint.RightEyeCenter, FacePoint.NoseTip, FacePoint.MouthLeft, FacePoint.MouthRight]),
            new(StringResources.PositionPresetEyes, [FacePoint.LeftEyeCenter, FacePoint.RightEyeCenter]));

        /// <summary>Shows the copy, else the default position.</summary>
        public void UIReady() => AttachUI<SQMethodFaceInsertion>(x => x.PositionParams, x => x.FriendlyName);

        protected override void ShowCopy()
        {
            ui.PositionMode = EditableParamsCopy.PositionMode;
            ui.SetPosition(EditableParamsCopy.Position, EditableParamsCopy.InnerRectPoint);
        }

        /// <summary>The control of a newly chosen mode starts on its default position when it holds none.</summary>
        protected override void OnPositionChanged()
        {
            if (ui.PositionMode != EditableParamsCopy.PositionMode)
            {
                EditableParamsCopy.PositionMode = ui.PositionMode;
                if (ui.GetWeighedPosition().Count == 0)
                {
                    ui.ResetPosition();
                    return;
                }
            }
            EditableParamsCopy.Position = ui.GetWeighedPosition();
            EditableParamsCopy.InnerRectPoint = ui.GetPosition().AimPosition;
        }

        protected override List<PositionPoint> PositionOf(EditableParams editableParams) => editableParams.Position;

        /// <summary>The edited face insertion drawing the copy, at its points even where it takes the special position.</summary>
        protected override IEnumerable<SQMethodBase> PreviewMethods()
        {
            var preview = (SQMethodFaceInsertion)(Method ?? new SQMethodFaceInsertion()).Clone();
            preview.SpecialPosition = false;
            preview.PositionParams = EditableParamsCopy;
            return [preview];
        }

        /// <summary>The weighted mean of the points on the face model (0..1 of its area); the centre without weights.</summary>
        public Point2D GetMassCenter(List<PositionPoint> position)
        {
            var total = position.Sum(x => x.weight);
            if (!(total > 0))
                return new Point2D(0.5, 0.5);
            return new Point2D(position.Sum(x => FacePointEnumerator.All[x.facePoint].x * x.weight) / total,
                position.Sum(x => FacePointEnumerator.All[x.facePoint].y * x.weight) / total);
        }

        /// <summary>The chosen points without a weight (the aim on one of several leaves those between at zero): they place nothing.</summary>
        public IEnumerable<FacePoint> ValidatePosition(List<PositionPoint> position) =>
            position.Where(x => !(x.weight > 0) || double.IsInfinity(x.weight)).Select(x => x.facePoint);
    }
}
