using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport;

/// <summary>One animation frame of a template: a layer set for each of its orientations.</summary>
public class TemplateFrameInfo
{
    [XmlIgnore] public Dictionary<TemplateOrientation, TemplateOrientationInfo> orientations = [];

    [XmlElement("ORIENTATION")]
    public TemplateOrientationInfo[] OrientationsXml
    {
        get => orientations.Values.ToArray();
        set => orientations = value.ToDictionary(x => x.Orientation);
    }

    public TemplateOrientationInfo GetOrientationInfo(TemplateOrientation orientation) =>
        orientations.TryGetValue(orientation, out var info) ? info : null;
}
