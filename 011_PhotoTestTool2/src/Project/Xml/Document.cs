using System.Xml.Serialization;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project.Xml;

/// <summary>A Photoshop document of the project: the orientation it holds and its path.</summary>
public class Document
{
    public enum TYPE
    {
        UNIVERSAL,
        VERTICAL,
        HORIZONTAL,
        SQUARE,
        STORIES,
    }

    /// <summary>
    /// STORIES maps to Strip; each TYPE needs exactly one row here.
    /// </summary>
    private static readonly (TYPE Type, TemplateOrientation Orientation)[] orientations =
    [
        (TYPE.UNIVERSAL, TemplateOrientation.Universal),
        (TYPE.VERTICAL, TemplateOrientation.Vertical),
        (TYPE.HORIZONTAL, TemplateOrientation.Horizontal),
        (TYPE.SQUARE, TemplateOrientation.Square),
        (TYPE.STORIES, TemplateOrientation.Strip),
    ];

    [XmlAttribute("type")] public TYPE Type { get; set; }

    [XmlAttribute("path")] public string Path { get; set; } = "";

    /// <summary>Type as the template's orientation.</summary>
    [XmlIgnore]
    public TemplateOrientation Orientation
    {
        // First throws if Type has no row in the table, so a new TYPE value needs an entry.
        get => orientations.First(x => x.Type == Type).Orientation;
        // This throws for an orientation that has no row in the table.
        set => Type = orientations.First(x => x.Orientation == value).Type;
    }
}
