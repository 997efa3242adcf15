using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// A template read from its Photoshop documents (one per orientation): its frames, each holding the
/// layers of every orientation.
/// </summary>
public class TemplateInfo
{
    /// <summary>The template's document path for each orientation.</summary>
    [XmlIgnore] public Dictionary<TemplateOrientation, string> Documents { get; set; } = [];

    [XmlElement("DOCUMENT")]
    public TemplateDocument[] DocumentsXml
    {
        get => Documents.Select(x => new TemplateDocument { Orientation = x.Key, Path = x.Value }).ToArray();
        set => Documents = (value ?? []).ToDictionary(x => x.Orientation, x => x.Path);
    }

    [XmlElement("FRAME")] public List<TemplateFrameInfo> Frames { get; set; } = [];

    [XmlIgnore] public int FramesCount => Frames.Count;

    public bool HasOrientation(TemplateOrientation orientation) => Documents.ContainsKey(orientation);

    public List<TemplateLayerInfoBase> GetLayers(int frameIndex, TemplateOrientation orientation) =>
        Frames[frameIndex].GetOrientationInfo(orientation)?.Layers.ToList() ?? [];

    /// <summary>How many test photos the template takes: one past the highest photo index of its user images.</summary>
    public int PhotoIndicesCount() => Frames.SelectMany(f => f.orientations.Values).SelectMany(o => o.UserImages)
        .Select(x => x.ImageIndex + 1).DefaultIfEmpty(0).Max();

    public class TemplateDocument
    {
        [XmlAttribute("orientation")] public TemplateOrientation Orientation { get; set; }
        [XmlAttribute("path")] public string Path { get; set; } = "";
    }
}
