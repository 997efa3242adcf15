namespace PhotoTestTool2.TemplateExport;

/// <summary>A layer placed by a dynamic position.</summary>
public interface IDynamicPositionTarget
{
    DynamicPositionMaskInfo DynamicPosition { get; set; }
}
