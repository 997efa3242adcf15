using System.Drawing;
using System.Xml.Serialization;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// A gradient map adjustment layer of the template's document, offered as a preset for the gradient map method: its
/// colour stops and transparency stops (locations and midpoints in percent), or a noise gradient, which has none.
/// </summary>
public class GradientMap
{
    [XmlAttribute("name")] public string LayerName { get; set; } = "";

    [XmlAttribute("noise")] public bool Noise { get; set; }

    [XmlElement("COLOR")] public List<Stop> ColorStops { get; set; } = [];

    [XmlElement("TRANSPARENCY")] public List<Stop> TransparencyStops { get; set; } = [];

    /// <summary>
    /// How much of the Photoshop gradient the gradient map method reproduces, and why not all of it: its colour stops
    /// at their locations, evenly blended, opaque.
    /// </summary>
    public (GradientSupport, string) IsFullSupportedGradient() =>
        Noise || ColorStops.Count == 0 ? (GradientSupport.Unsupported, StringResources.GradientMapNoStops)
        : TransparencyStops.Any(x => x.Opacity < 100) ? (GradientSupport.Partial, StringResources.GradientMapTransparencyIgnored)
        : ColorStops.Any(x => x.Midpoint != 50) ? (GradientSupport.Partial, StringResources.GradientMapMidpointsIgnored)
        : (GradientSupport.Full, "");

    public class Stop
    {
        [XmlAttribute("location")] public double Location { get; set; }

        /// <summary>Where between this stop and the next their blend is half way, in percent of the distance.</summary>
        [XmlAttribute("midpoint")] public double Midpoint { get; set; } = 50;

        [XmlIgnore] public Color Color { get; set; }

        [XmlAttribute("color")] public string ColorXml { get => ColorTranslator.ToHtml(Color); set => Color = ColorTranslator.FromHtml(value); }

        [XmlAttribute("opacity")] public double Opacity { get; set; } = 100;
    }
}
