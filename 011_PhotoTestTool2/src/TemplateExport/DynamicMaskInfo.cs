namespace PhotoTestTool2.TemplateExport;

/// <summary>One mask source of a layer's dynamic mask: the mask of a user image's detection and how it is combined.</summary>
public class DynamicMaskInfo
{
    public enum MaskBlendModeEnum
    {
        Multiply,
        Add,
        Subtract,
    }

    public DynamicMaskInfo(TemplateUserImageInfo userImageInfo) => UserImageInfo = userImageInfo;

    public TemplateUserImageInfo UserImageInfo { get; }
    public DynamicMaskType FilterType { get; set; }
    public bool InvertMask { get; set; }
    public MaskBlendModeEnum MaksBlendMode { get; set; }
    public bool IgnoreDetectionErrors { get; set; }

    public DynamicMaskInfo Clone() => (DynamicMaskInfo)MemberwiseClone();
}
