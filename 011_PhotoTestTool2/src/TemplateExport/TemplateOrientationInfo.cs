using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport;

/// <summary>The layers of one orientation of one frame, bottom first, with the size of the orientation's document and its gradient maps.</summary>
public class TemplateOrientationInfo
{
    private List<TemplateLayerInfoBase> layers = [];

    [XmlAttribute("orientation")] public TemplateOrientation Orientation { get; set; }

    /// <summary>The orientation's document size in pixels (in a joined document, its layer set's).</summary>
    [XmlAttribute("width")] public int Width { get; set; }

    [XmlAttribute("height")] public int Height { get; set; }

    [XmlIgnore] public List<TemplateLayerInfoBase> Layers => layers;

    /// <summary>An array, so that XmlSerializer sets it whole: the layers get their parent, then bind their settings.</summary>
    [XmlElement("LAYER")]
    public TemplateLayerInfoBase[] LayersXml
    {
        get => layers.ToArray();
        set
        {
            layers = [];
            Array.ForEach(value, Add);
            layers.ForEach(x => x.TakeSettings(x));
        }
    }

    /// <summary>The gradient map adjustment layers visible in the orientation, offered as gradient presets.</summary>
    [XmlElement("GRADIENT_MAP")] public List<GradientMap> GradientMaps { get; set; } = [];

    /// <summary>Adds a layer on top, as its parent.</summary>
    public void Add(TemplateLayerInfoBase layer)
    {
        layer.Parent = this;
        layers.Add(layer);
    }

    public IEnumerable<TemplateLayerInfoBase> EnumerateLayers(TemplateLayerType type) => layers.Where(x => x.LayerType == type);

    [XmlIgnore] public IEnumerable<TemplateUserImageInfo> UserImages => layers.OfType<TemplateUserImageInfo>();
    [XmlIgnore] public IEnumerable<TemplateImageLayerInfo> ImageLayers => layers.OfType<TemplateImageLayerInfo>();
    [XmlIgnore] public IEnumerable<TemplateFaceWarpMeshInfo> FaceWarpMeshLayers => layers.OfType<TemplateFaceWarpMeshInfo>();
}
