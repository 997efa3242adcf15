using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport.Xml;

/// <summary>
/// Root of resources/inserttemplate.xml: the template handed to the renderer.
/// </summary>
[XmlRoot(ElementName = "INSERT_TEMPLATE_INFO", IsNullable = false, Namespace = "")]
public class InsertTemplateInfo
{
    [XmlAttribute("version")]
    public string Version { get; set; } = "4.0";

    /// <summary>Enabled renders on a transparent background instead of the basis layer.</summary>
    [XmlAttribute("transparent")]
    public NumericBooleans Transparent { get; set; }

    [XmlElement("TEMPLATE")]
    public InsertTemplate Template { get; set; } = new();

    [XmlElement("PRE_PROCESS")]
    public PreProcess? PreProcess { get; set; }

    /// <summary>Sizes the output to the test photo at <paramref name="imageIndex"/> instead of the template frame.</summary>
    public void EnableAutoResize(int imageIndex)
    {
        Template.AutoResize.Enabled = true;
        Template.AutoResize.ImageIndex = imageIndex;
    }
}

public class InsertTemplate
{
    [XmlArray("BACKGROUND_BASIS"), XmlArrayItem("LAYER")]
    public List<BasisLayer> BackgroundBasisLayers { get; set; } = [];

    [XmlArray("LAYERS"), XmlArrayItem("INSERT_IMAGE")]
    public InsertImage[] Layers { get; set; } = [];

    [XmlElement("DETECTIONS")]
    public DetectionsDictionary Detections { get; set; } = new();

    [XmlElement("AUTO_RESIZE")]
    public AutoResize AutoResize { get; set; } = new();
}

/// <summary>A background image of one orientation; Proportion is its width / height.</summary>
public class BasisLayer
{
    [XmlAttribute("file")]
    public string Filename { get; set; } = "";

    [XmlAttribute("proportion")]
    public float Proportion { get; set; }
}

public class AutoResize
{
    [XmlAttribute("enabled")]
    public bool Enabled { get; set; }

    [XmlAttribute("min_size")]
    public int MinSize { get; set; }

    [XmlAttribute("image_index")]
    public int ImageIndex { get; set; }
}

public class PreProcess
{
    [XmlAttribute("lacking_images")]
    public LackingImageRandomizationMode LackingImagesStrategy { get; set; }

    [XmlElement("IN_IMAGE")]
    public List<InImage> Rules { get; set; } = [];
}
