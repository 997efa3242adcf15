using System.ComponentModel;
using ControlLibrary.Sprite;
using PhotoTestTool2.Methods;
using PhotoTestTool2.PositionEditors.Common;
using static PhotoTestTool2.Methods.SQMethodRasterization;

namespace PhotoTestTool2.PositionEditors.StickerEditor
{
    /// <summary>
    /// Edits a rasterization's (or a group of them) sprite position through its form. Written by the
    /// position-editor job (a later issue of issue 8's list): until then opening the editor throws.
    /// </summary>
    public class SpriteEditor : IDisposable
    {
        public SpriteEditor(IStickerPositionEditorUI ui, object value, IServiceProvider provider, bool autoPreview)
        {
            throw new NotImplementedException();
        }

        public IEnumerable<PredefinedPosition> PredefinedFacePositions => throw new NotImplementedException();
        public PredefinedPosition DefaultFacePosition => throw new NotImplementedException();
        public IEnumerable<PredefinedPosition> PredefinedSkeletonPositions => throw new NotImplementedException();
        public PredefinedPosition DefaultSkeletonPosition => throw new NotImplementedException();
        public IEnumerable<PredefinedPosition> PredefinedAnimalFacePositions => throw new NotImplementedException();
        public PredefinedPosition DefaultAnimalFacePosition => throw new NotImplementedException();
        public IEnumerable<PredefinedPosition> PredefinedTattooFacePositions => throw new NotImplementedException();
        public PredefinedPosition DefaultTattooFacePositions => throw new NotImplementedException();
        public List<FaceFeatureDescription> FaceFeatures => throw new NotImplementedException();
        public TemplateExport.TemplateSpriteInfo.GroupInfo SpriteGroup => throw new NotImplementedException();
        public List<EditableParams> DifferentParams => throw new NotImplementedException();
        public BindingList<MethodDisplayInfo> LinkedMethods => throw new NotImplementedException();
        public string StickerViewImagePath => throw new NotImplementedException();
        public string StickerName => throw new NotImplementedException();
        public EditableParams EditableParamsCopy => throw new NotImplementedException();
        public object Value => throw new NotImplementedException();
        public PositionModeEnum PositionMode
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public void UIReady() => throw new NotImplementedException();
        public void UIClose() => throw new NotImplementedException();
        public bool Save() => throw new NotImplementedException();
        public void DoPreviewIfAllowed() => throw new NotImplementedException();
        public void ShowHelpInBrowser() => throw new NotImplementedException();
        public bool CopyPositionFromItem(SQMethodRasterization method) => throw new NotImplementedException();
        public void Dispose() => throw new NotImplementedException();

        /// <summary>A row of the group's sprite table.</summary>
        public class MethodDisplayInfo
        {
            public SQMethodRasterization method { get; set; }
            public SQMethodRasterization originalMethod { get; set; }
            public int diffIndex { get; set; }
            public string Name => method.Sprite.Name;
            public bool Visible { get; set; } = true;
            public bool UseBlending { get; set; }
            public bool PositionUsed { get; set; }
        }
    }
}
