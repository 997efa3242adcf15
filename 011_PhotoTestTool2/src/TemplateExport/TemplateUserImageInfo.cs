using System.Xml.Serialization;
using PhotoTestTool2.Methods;

namespace PhotoTestTool2.TemplateExport;

/// <summary>A layer the test photo ImageIndex is inserted into, with the filter methods applied to it.</summary>
public class TemplateUserImageInfo : TemplateLayerInfoBase
{
    public override TemplateLayerType LayerType => TemplateLayerType.UserImageLayer;

    [XmlAttribute("image_index")] public byte ImageIndex { get; set; }

    [XmlIgnore] public List<SQMethodBase> MethodsList { get; set; } = [];
}
