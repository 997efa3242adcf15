/*
 * A template layer whose only own member reports the ImageLayer kind.
 */
namespace PhotoTestTool2.TemplateExport;

public class TemplateImageLayerInfo : TemplateLayerInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.ImageLayer;
}
