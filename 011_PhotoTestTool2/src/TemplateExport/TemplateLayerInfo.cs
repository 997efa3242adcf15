namespace PhotoTestTool2.TemplateExport;

/// <summary>A graphic layer: an image of the template drawn as it is.</summary>
public class TemplateLayerInfo : TemplateLayerInfoBase, IDynamicMaskTarget, IDynamicPositionTarget
{
    public override TemplateLayerType LayerType => TemplateLayerType.GraphicLayer;

    [System.Xml.Serialization.XmlIgnore] public DynamicMaskApplyInfo DynamicMask { get; set; }

    [System.Xml.Serialization.XmlIgnore] public DynamicPositionMaskInfo DynamicPosition { get; set; }
}
