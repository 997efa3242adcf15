using System.Xml.Serialization;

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

    [XmlAttribute("type")] public TYPE Type { get; set; }

    [XmlAttribute("path")] public string Path { get; set; } = "";
}
