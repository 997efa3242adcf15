using System.Globalization;
using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport.Xml;

/// <summary>
/// One template layer. Without LayerImage it is a user-photo layer showing test photo ImageIndex.
/// </summary>
public class InsertImage
{
    [XmlAttribute("id")]
    public uint Id { get; set; }

    [XmlAttribute("layer_image")]
    public string? LayerImage { get; set; }

    [XmlAttribute("image_index")]
    public short ImageIndex { get; set; }

    /// <summary>Percent, 0..100; null (attribute absent) means fully opaque.</summary>
    [XmlIgnore] public int? Opacity { get; set; }
    [XmlAttribute("opacity")] public int OpacityXml { get => Opacity ?? 100; set => Opacity = value; }
    [XmlIgnore] public bool OpacityXmlSpecified { get => Opacity.HasValue; set { } }

    [XmlIgnore]
    public int FormattedOpacity => Opacity ?? 100;

    /// <summary>Comma-separated animation frames the layer is shown on; null for a still layer.</summary>
    [XmlAttribute("frame_index")]
    public string? FrameIndex { get; set; }

    /// <summary>Width / height of the orientation the layer belongs to; 0 means every orientation.</summary>
    [XmlAttribute("proportion")]
    public float Proportion { get; set; }

    [XmlAttribute("layout")]
    public ImageLayouts Layout { get; set; }

    [XmlAttribute("blending")]
    public BlendingModes Blending { get; set; }

    [XmlAttribute("input_dynamic_mask")]
    public string? InputDynamicMask { get; set; }

    [XmlAttribute("output_dynamic_mask")]
    public string? OutputDynamicMaskName { get; set; }

    [XmlAttribute("displacement_map")]
    public string? DisplacementMap { get; set; }

    [XmlElement("MASK")]
    public InsertImageMask? Mask { get; set; }

    [XmlElement("INSERT_POINTS")]
    public InsertPoints? InsertPoints { get; set; }

    [XmlArray("METHODS"), XmlArrayItem("METHOD")]
    public InsertMethod[]? MethodsList { get; set; }

    [XmlIgnore]
    public bool IsUserPhotoLayer => string.IsNullOrEmpty(LayerImage);

    /// <summary>The frames the layer is shown on; a still layer gives [-1].</summary>
    public IEnumerable<int> AFrameList() => string.IsNullOrWhiteSpace(FrameIndex)
        ? [-1]
        : FrameIndex!.Split(',').Select(x => int.Parse(x.Trim(), CultureInfo.InvariantCulture));
}

public class InsertImageMask
{
    [XmlAttribute("file")]
    public string Filename { get; set; } = "";
}

/// <summary>Corners of the layer's place in the template, or a dynamic rect expression.</summary>
public class InsertPoints
{
    [XmlElement("TOP_LEFT")] public InsertPoint TopLeft { get; set; } = new();
    [XmlElement("TOP_RIGHT")] public InsertPoint TopRight { get; set; } = new();
    [XmlElement("BOTTOM_RIGHT")] public InsertPoint BottomRight { get; set; } = new();
    [XmlElement("BOTTOM_LEFT")] public InsertPoint BottomLeft { get; set; } = new();

    [XmlAttribute("dynamic_rect")]
    public string? DynamicRect { get; set; }
}

public class InsertPoint
{
    [XmlAttribute("x")] public int X { get; set; }
    [XmlAttribute("y")] public int Y { get; set; }
}

/// <summary>One filter method of a layer: its name and its "key=value;..." parameter string.</summary>
public class InsertMethod
{
    public InsertMethod() { }

    public InsertMethod(int order, string name, string parameters)
    {
        Order = order;
        Name = name;
        Parameters = parameters;
    }

    [XmlAttribute("order")] public int Order { get; set; }
    [XmlAttribute("name")] public string Name { get; set; } = "";
    [XmlAttribute("params")] public string Parameters { get; set; } = "";
}
