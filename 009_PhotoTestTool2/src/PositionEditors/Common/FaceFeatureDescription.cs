using static PhotoTestTool2.Methods.SQMethodRasterization;

namespace PhotoTestTool2.PositionEditors.Common
{
    /// <summary>A face feature as the size list shows it: by its face caption, or in the other modes by what the size is measured between.</summary>
    public class FaceFeatureDescription : SkeletonSizeDescription
    {
        public FaceFeature Value { get; set; }
        public string FaceCaption { get; set; }
    }
}
