using System.ComponentModel;
using System.Xml.Serialization;
using PhotoTestTool2.Localization;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A layer the test photo ImageIndex is inserted into, with the filter methods applied to it.</summary>
public class TemplateUserImageInfo : TemplateLayerInfoBase, IDynamicMaskTarget, IDynamicPositionTarget
{
    /// <summary>The settings as the XML gave them, until the layer takes them (<see cref="TakeSettings"/>).</summary>
    private string methodsXml, dynamicMaskXml, dynamicPositionXml, detectionXml;

    private DynamicMaskApplyInfo dynamicMask;
    private DynamicMaskCreationInfo detectionInfo;

    public override TemplateLayerType LayerType => TemplateLayerType.UserImageLayer;

    [XmlAttribute("image_index")] public byte ImageIndex { get; set; }

    [System.ComponentModel.Editor("PhotoTestTool2.Methods.MethodCollectionEditorV2, PhotoTestTool2", typeof(System.Drawing.Design.UITypeEditor))]
    [XmlIgnore] public List<SQMethodBase> MethodsList { get; set; } = [];

    [XmlElement("METHODS"), Browsable(false)]
    public string MethodsXml { get => methodsXml ?? (MethodsList.Count == 0 ? null : MethodsJson.Serialize(MethodsList)); set => methodsXml = value; }

    [XmlAttribute("type")] public UserImage.UserImageType UserImageType { get; set; }

    /// <summary>The displacement map layer beside it, named after it (<see cref="TemplateDisplacementMapInfo.NameFor"/>).</summary>
    [XmlIgnore] public TemplateDisplacementMapInfo DisplacementMap { get; set; }

    [XmlAttribute("local_mask")] public string LocalMask { get; set; }

    /// <summary>Never null, and always this user image's: settings given for another (or none) are taken over as its own.</summary>
    [XmlIgnore]
    public DynamicMaskCreationInfo DetectionInfo
    {
        get => detectionInfo?.UserImage == this ? detectionInfo : detectionInfo = DynamicMaskCreationInfo.CreateWithSettings(this, detectionInfo?.Settings ?? []);
        set => detectionInfo = value;
    }

    [XmlElement("DETECTION"), Browsable(false)]
    public string DetectionXml { get => detectionXml ?? MethodsJson.SerializeValue(detectionInfo is { Settings.Length: 0 } ? null : detectionInfo); set => detectionXml = value; }

    /// <summary>The detectors that run without the photo's meta data.</summary>
    [XmlElement("NO_META"), LocalizedDisplayName(nameof(Properties.StringResources.TemplateLayerUserImageNoMeta))]
    [Editor("PhotoTestTool2.Methods.FormWithValueUIEditor`1[[PhotoTestTool2.NoMetaSettingsEditorForm, PhotoTestTool2]], PhotoTestTool2", typeof(System.Drawing.Design.UITypeEditor))]
    public List<DynamicMaskKind> NoMeta { get; set; } = [];

    /// <summary>Never null: a layer without one has an empty mask (none kept in the XML).</summary>
    [XmlIgnore] public DynamicMaskApplyInfo DynamicMask { get => dynamicMask ??= new(); set => dynamicMask = value; }

    [XmlElement("DYNAMIC_MASK"), Browsable(false)]
    public string DynamicMaskXml { get => dynamicMaskXml ?? MethodsJson.SerializeValue(dynamicMask is { Masks.Count: 0, IgnorePSDMask: false } ? null : dynamicMask); set => dynamicMaskXml = value; }

    [XmlIgnore] public DynamicPositionMaskInfo DynamicPosition { get; set; }

    [XmlElement("DYNAMIC_POSITION"), Browsable(false)]
    public string DynamicPositionXml { get => dynamicPositionXml ?? MethodsJson.SerializeValue(DynamicPosition); set => dynamicPositionXml = value; }

    /// <summary>The photo index, fixed ratio, local mask, no-meta detectors, methods, dynamic masks and position, detection; the kind stays the name's.</summary>
    public override void TakeSettings(TemplateLayerInfoBase saved)
    {
        DisplacementMap = Parent?.Layers.OfType<TemplateDisplacementMapInfo>().FirstOrDefault(x => x.Name == TemplateDisplacementMapInfo.NameFor(Name));
        if (saved is not TemplateUserImageInfo settings)
            return;
        var (methods, mask, position, detection) = (settings.MethodsXml, settings.DynamicMaskXml, settings.DynamicPositionXml, settings.DetectionXml);
        methodsXml = dynamicMaskXml = dynamicPositionXml = detectionXml = null;
        ImageIndex = settings.ImageIndex;
        UserImageType = UserImageType & ~UserImage.UserImageType.FIXED_RATIO | settings.UserImageType & UserImage.UserImageType.FIXED_RATIO;
        LocalMask = settings.LocalMask;
        NoMeta = [.. settings.NoMeta];
        MethodsList = methods == null ? [] : [.. MethodsJson.Deserialize(methods, this)];
        DynamicMask = MethodsJson.DeserializeValue<DynamicMaskApplyInfo>(mask, this);
        DynamicPosition = MethodsJson.DeserializeValue<DynamicPositionMaskInfo>(position, this);
        DetectionInfo = MethodsJson.DeserializeValue<DynamicMaskCreationInfo>(detection, this);
    }
}
