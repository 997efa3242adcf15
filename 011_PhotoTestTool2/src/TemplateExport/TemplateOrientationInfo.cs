using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport;

/// <summary>The layers of one orientation of one frame, bottom first.</summary>
public class TemplateOrientationInfo
{
    private List<TemplateLayerInfoBase> layers = [];

    [XmlAttribute("orientation")] public TemplateOrientation Orientation { get; set; }

    [XmlIgnore] public List<TemplateLayerInfoBase> Layers => layers;

    /// <summary>An array, so that XmlSerializer sets it whole and the layers get their parent.</summary>
    [XmlElement("LAYER")]
    public TemplateLayerInfoBase[] LayersXml
    {
        get => layers.ToArray();
        set
        {
            layers = [.. value];
            layers.ForEach(x => x.Parent = this);
        }
    }

    public IEnumerable<TemplateLayerInfoBase> EnumerateLayers(TemplateLayerType type) => layers.Where(x => x.LayerType == type);

    [XmlIgnore] public IEnumerable<TemplateUserImageInfo> UserImages => layers.OfType<TemplateUserImageInfo>();
    [XmlIgnore] public IEnumerable<TemplateImageLayerInfo> ImageLayers => layers.OfType<TemplateImageLayerInfo>();
    [XmlIgnore] public IEnumerable<TemplateFaceWarpMeshInfo> FaceWarpMeshLayers => layers.OfType<TemplateFaceWarpMeshInfo>();
}
