namespace PhotoTestTool2.TemplateExport;

/// <summary>A basis layer; loaded with the template but not listed.</summary>
public class TemplateBasisLayerInfo : TemplateLayerInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.BasisLayer;
}
