using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport;

/// <summary>The layers of one orientation of one frame, bottom first.</summary>
public class TemplateOrientationInfo
{
    private List<TemplateLayerInfoBase> layers = [];

    [XmlAttribute("orientation")] public TemplateOrientation Orientation { get; set; }

    [XmlElement("LAYER")]
    public List<TemplateLayerInfoBase> Layers
    {
        get => layers;
        set
        {
            layers = value;
            layers.ForEach(x => x.Parent = this);
        }
    }

    public void AddLayer(TemplateLayerInfoBase layer)
    {
        layer.Parent = this;
        layers.Add(layer);
    }

    public IEnumerable<TemplateLayerInfoBase> EnumerateLayers(TemplateLayerType type) => layers.Where(x => x.LayerType == type);

    [XmlIgnore] public IEnumerable<TemplateUserImageInfo> UserImages => layers.OfType<TemplateUserImageInfo>();
    [XmlIgnore] public IEnumerable<TemplateImageLayerInfo> ImageLayers => layers.OfType<TemplateImageLayerInfo>();
    [XmlIgnore] public IEnumerable<TemplateFaceWarpMeshInfo> FaceWarpMeshLayers => layers.OfType<TemplateFaceWarpMeshInfo>();
}
