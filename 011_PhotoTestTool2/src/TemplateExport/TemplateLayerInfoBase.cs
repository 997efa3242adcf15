using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport;

/// <summary>One layer of a template orientation: its name, the PNG it was exported to and its Photoshop id.</summary>
[XmlInclude(typeof(TemplateLayerInfo)), XmlInclude(typeof(TemplateUserImageInfo)), XmlInclude(typeof(TemplateSpriteInfo)),
 XmlInclude(typeof(TemplateImageLayerInfo)), XmlInclude(typeof(TemplateFaceWarpMeshInfo))]
public abstract class TemplateLayerInfoBase
{
    [XmlAttribute("name")] public string Name { get; set; } = "";

    [XmlAttribute("png")] public string LayerPngPath { get; set; }

    [XmlIgnore] public ulong? LayerPersistentId { get; set; }
    [XmlAttribute("id")] public ulong LayerPersistentIdXml { get => LayerPersistentId ?? 0; set => LayerPersistentId = value; }
    [XmlIgnore] public bool LayerPersistentIdXmlSpecified { get => LayerPersistentId.HasValue; set { } }

    [XmlIgnore] public abstract TemplateLayerType LayerType { get; }

    /// <summary>The orientation the layer belongs to; set when it is added to one.</summary>
    [XmlIgnore] public TemplateOrientationInfo Parent { get; set; }

    [XmlIgnore] public TemplateOrientation Orientation => Parent?.Orientation ?? TemplateOrientation.NONE;
}
