namespace PhotoTestTool2.TemplateExport;

/// <summary>A layer placed by where the masks are.</summary>
public class DynamicPositionMaskInfo : DynamicMaskGeometry
{
    public DynamicPositionType PositionType { get; set; }
}
