namespace PhotoTestTool2.TemplateExport;

/// <summary>A mask layer of the template; it cannot be reparsed on its own.</summary>
public class TemplateMaskInfo : TemplateLayerInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.MaskLayer;
}
