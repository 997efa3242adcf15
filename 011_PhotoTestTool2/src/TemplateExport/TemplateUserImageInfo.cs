using System.ComponentModel;
using System.Xml.Serialization;
using PhotoTestTool2.Localization;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A layer the test photo ImageIndex is inserted into, with the filter methods applied to it.</summary>
public class TemplateUserImageInfo : TemplateMaskTargetInfoBase
{
    /// <summary>The settings as the XML gave them, until the layer takes them (<see cref="TakeSettings"/>).</summary>
    private string methodsXml, detectionXml;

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

    /// <summary>The photo index, fixed ratio, local mask, no-meta detectors, methods, dynamic masks and position, detection; the kind stays the name's.</summary>
    public override void TakeSettings(TemplateLayerInfoBase saved)
    {
        DisplacementMap = Parent?.Layers.OfType<TemplateDisplacementMapInfo>().FirstOrDefault(x => x.Name == TemplateDisplacementMapInfo.NameFor(Name));
        if (saved is not TemplateUserImageInfo settings)
            return;
        base.TakeSettings(saved);
        var (methods, detection) = (settings.MethodsXml, settings.DetectionXml);
        methodsXml = detectionXml = null;
        ImageIndex = settings.ImageIndex;
        UserImageType = UserImageType & ~UserImage.UserImageType.FIXED_RATIO | settings.UserImageType & UserImage.UserImageType.FIXED_RATIO;
        LocalMask = settings.LocalMask;
        NoMeta = [.. settings.NoMeta];
        MethodsList = methods == null ? [] : [.. MethodsJson.Deserialize(methods, this)];
        DetectionInfo = MethodsJson.DeserializeValue<DynamicMaskCreationInfo>(detection, this);
    }
}
