namespace PhotoTestTool2.TemplateExport;

/// <summary>A layer a dynamic mask is applied to.</summary>
public interface IDynamicMaskTarget
{
    DynamicMaskApplyInfo DynamicMask { get; set; }
}
