using System.ComponentModel;
using System.Xml.Serialization;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A layer a dynamic mask is applied to and a dynamic position places: a graphic layer or a user image.</summary>
public abstract class TemplateMaskTargetInfoBase : TemplateLayerInfoBase, IDynamicMaskTarget, IDynamicPositionTarget
{
    /// <summary>The settings as the XML gave them, until the layer takes them (<see cref="TakeSettings"/>).</summary>
    private string dynamicMaskXml, dynamicPositionXml;

    private DynamicMaskApplyInfo dynamicMask;

    /// <summary>Never null: a layer without one has an empty mask (none kept in the XML).</summary>
    [XmlIgnore] public DynamicMaskApplyInfo DynamicMask { get => dynamicMask ??= new(); set => dynamicMask = value; }

    [XmlElement("DYNAMIC_MASK"), Browsable(false)]
    public string DynamicMaskXml { get => dynamicMaskXml ?? MethodsJson.SerializeValue(dynamicMask is { Masks.Count: 0, IgnorePSDMask: false } ? null : dynamicMask); set => dynamicMaskXml = value; }

    [XmlIgnore] public DynamicPositionMaskInfo DynamicPosition { get; set; }

    [XmlElement("DYNAMIC_POSITION"), Browsable(false)]
    public string DynamicPositionXml { get => dynamicPositionXml ?? MethodsJson.SerializeValue(DynamicPosition); set => dynamicPositionXml = value; }

    /// <summary>The dynamic mask and position, from a layer of the same kind.</summary>
    public override void TakeSettings(TemplateLayerInfoBase saved)
    {
        if (saved?.GetType() != GetType())
            return;
        var settings = (TemplateMaskTargetInfoBase)saved;
        var (mask, position) = (settings.DynamicMaskXml, settings.DynamicPositionXml);
        dynamicMaskXml = dynamicPositionXml = null;
        DynamicMask = MethodsJson.DeserializeValue<DynamicMaskApplyInfo>(mask, this);
        DynamicPosition = MethodsJson.DeserializeValue<DynamicPositionMaskInfo>(position, this);
    }
}
