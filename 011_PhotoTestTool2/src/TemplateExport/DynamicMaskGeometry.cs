namespace PhotoTestTool2.TemplateExport;

/// <summary>What a layer takes from detection masks: the mask sources, combined in order.</summary>
public abstract class DynamicMaskGeometry
{
    public List<DynamicMaskInfo> Masks { get; set; } = [];
}
