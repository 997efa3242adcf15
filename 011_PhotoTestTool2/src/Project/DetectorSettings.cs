using System.Xml.Serialization;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>The detector version chosen for one mask kind; a null version is the detector's default.</summary>
public class DetectorSettings(DynamicMaskKind maskKind, string version)
{
    /// <summary>For XmlSerializer.</summary>
    public DetectorSettings() : this(default, null)
    {
    }

    [XmlAttribute("kind")] public DynamicMaskKind MaskKind { get; set; } = maskKind;

    [XmlAttribute("version")] public string Version { get; set; } = version;

    [XmlIgnore] public Dictionary<string, string> AdditionalSettings { get; set; }

    [XmlElement("SETTING")]
    public Setting[] AdditionalSettingsXml
    {
        // With no extra settings this gives an empty array rather than null.
        get => AdditionalSettings?.Select(x => new Setting { Name = x.Key, Value = x.Value }).ToArray() ?? [];
        // Duplicate names make ToDictionary throw, and a null array leaves the dictionary null.
        set => AdditionalSettings = value?.ToDictionary(x => x.Name, x => x.Value);
    }

    public class Setting
    {
        [XmlAttribute("name")] public string Name { get; set; } = "";
        [XmlAttribute("value")] public string Value { get; set; } = "";
    }
}
