namespace PhotoTestTool2.TemplateExport;

public class TemplateSpriteInfo : TemplateLayerInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.SpriteLayer;
}
