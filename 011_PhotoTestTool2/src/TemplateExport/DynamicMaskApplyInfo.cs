namespace PhotoTestTool2.TemplateExport;

/// <summary>A dynamic mask applied to a layer, optionally in place of the layer's own Photoshop mask.</summary>
public class DynamicMaskApplyInfo : DynamicMaskGeometry
{
    public bool IgnorePSDMask { get; set; }
}
