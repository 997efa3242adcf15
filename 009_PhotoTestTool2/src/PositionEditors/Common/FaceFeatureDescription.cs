using static PhotoTestTool2.Methods.SQMethodRasterization;

namespace PhotoTestTool2.PositionEditors.Common
{
    /// <summary>A face feature as the size list shows it.</summary>
    public class FaceFeatureDescription
    {
        public FaceFeature Value { get; set; }
        public string FaceCaption { get; set; }
    }
}
