using System.ComponentModel;
using System.Xml.Serialization;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A graphic layer: an image of the template drawn as it is.</summary>
public class TemplateLayerInfo : TemplateLayerInfoBase, IDynamicMaskTarget, IDynamicPositionTarget
{
    /// <summary>The settings as the XML gave them, until the layer takes them (<see cref="TakeSettings"/>).</summary>
    private string dynamicMaskXml, dynamicPositionXml;

    private DynamicMaskApplyInfo dynamicMask;

    public override TemplateLayerType LayerType => TemplateLayerType.GraphicLayer;

    /// <summary>Never null: a layer without one has an empty mask (none kept in the XML).</summary>
    [System.Xml.Serialization.XmlIgnore] public DynamicMaskApplyInfo DynamicMask { get => dynamicMask ??= new(); set => dynamicMask = value; }

    [XmlElement("DYNAMIC_MASK"), Browsable(false)]
    public string DynamicMaskXml { get => dynamicMaskXml ?? MethodsJson.SerializeValue(dynamicMask is { Masks.Count: 0, IgnorePSDMask: false } ? null : dynamicMask); set => dynamicMaskXml = value; }

    [System.Xml.Serialization.XmlIgnore] public DynamicPositionMaskInfo DynamicPosition { get; set; }

    [XmlElement("DYNAMIC_POSITION"), Browsable(false)]
    public string DynamicPositionXml { get => dynamicPositionXml ?? MethodsJson.SerializeValue(DynamicPosition); set => dynamicPositionXml = value; }

    /// <summary>The dynamic mask and position.</summary>
    public override void TakeSettings(TemplateLayerInfoBase saved)
    {
        if (saved is not TemplateLayerInfo settings)
            return;
        var (mask, position) = (settings.DynamicMaskXml, settings.DynamicPositionXml);
        dynamicMaskXml = dynamicPositionXml = null;
        DynamicMask = MethodsJson.DeserializeValue<DynamicMaskApplyInfo>(mask, this);
        DynamicPosition = MethodsJson.DeserializeValue<DynamicPositionMaskInfo>(position, this);
    }
}
