using System.Xml.Serialization;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A layer the test photo ImageIndex is inserted into, with the filter methods applied to it.</summary>
public class TemplateUserImageInfo : TemplateLayerInfoBase, IDynamicMaskTarget, IDynamicPositionTarget
{
    public override TemplateLayerType LayerType => TemplateLayerType.UserImageLayer;

    [XmlAttribute("image_index")] public byte ImageIndex { get; set; }

    [System.ComponentModel.Editor("PhotoTestTool2.Methods.MethodCollectionEditorV2, PhotoTestTool2", typeof(System.Drawing.Design.UITypeEditor))]
    [XmlIgnore] public List<SQMethodBase> MethodsList { get; set; } = [];

    [XmlAttribute("type")] public UserImage.UserImageType UserImageType { get; set; }

    [XmlIgnore] public TemplateDisplacementMapInfo DisplacementMap { get; set; }

    [XmlAttribute("local_mask")] public string LocalMask { get; set; }

    [XmlIgnore] public DynamicMaskCreationInfo DetectionInfo { get; set; }

    [XmlIgnore] public DynamicMaskApplyInfo DynamicMask { get; set; }

    [XmlIgnore] public DynamicPositionMaskInfo DynamicPosition { get; set; }
}
