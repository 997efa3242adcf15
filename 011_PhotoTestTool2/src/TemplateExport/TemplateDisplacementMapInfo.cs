namespace PhotoTestTool2.TemplateExport;

/// <summary>A user image's displacement map layer; loaded with the template but not listed.</summary>
public class TemplateDisplacementMapInfo : TemplateLayerInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.DisplacementMapLayer;
}
