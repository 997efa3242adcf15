using SpriteLib;
using static PhotoTestTool2.Methods.SQMethodRasterization;

namespace PhotoTestTool2.PositionEditors
{
    /// <summary>The sprite editor's form: the size, rotation and centre offset it shows.</summary>
    public interface IStickerPositionEditorUI : IPositionEditorCommonUI
    {
        Tuple<FacePoint, FacePoint> GetRotation();
        SpriteSize GetSize();
        void UpdateSettingsFromEditableParams(EditableParams editableParams);
        event EventHandler SizeValueChanged;
        decimal SizeValue { get; }
        event EventHandler CenterOffsetValueChanged;
        (decimal X, decimal Y) CenterOffset { get; }
    }
}
