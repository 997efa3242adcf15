using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// One animation frame of a template: its delay and, for each of its orientations, the layers visible on it (a layer
/// visible on several frames stands in each of them, with the same Photoshop id).
/// </summary>
public class TemplateFrameInfo
{
    [XmlIgnore] public Dictionary<TemplateOrientation, TemplateOrientationInfo> orientations = [];

    /// <summary>How long the frame is shown, in seconds.</summary>
    [XmlAttribute("delay")] public double Delay { get; set; }

    [XmlElement("ORIENTATION")]
    public TemplateOrientationInfo[] OrientationsXml
    {
        get => orientations.Values.ToArray();
        set => orientations = value.ToDictionary(x => x.Orientation);
    }

    public TemplateOrientationInfo GetOrientationInfo(TemplateOrientation orientation) =>
        orientations.TryGetValue(orientation, out var info) ? info : null;
}
