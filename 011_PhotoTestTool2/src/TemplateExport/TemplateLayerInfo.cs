namespace PhotoTestTool2.TemplateExport;

/// <summary>A graphic layer: an image of the template drawn as it is.</summary>
public class TemplateLayerInfo : TemplateMaskTargetInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.GraphicLayer;
}
