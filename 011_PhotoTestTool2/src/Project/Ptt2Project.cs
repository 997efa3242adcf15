using System.Xml;
using System.Xml.Serialization;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.TemplateExport;
using XmlUtils = PhotoTestTool2.TemplateExport.Xml.XmlUtils;

namespace PhotoTestTool2.Project;

/// <summary>
/// A PhotoTestTool2 project, kept as XML in a *.pttp2 file: the template's documents, its type and
/// settings, and the template last read from the documents. A project not saved yet is temporary.
/// </summary>
[XmlRoot("PTT_PROJECT")]
public class Ptt2Project : IDetectorVersionProvider
{
    public const string FileExtension = ".pttp2";

    private static readonly XmlSerializer serializer = new(typeof(Ptt2Project));

    [XmlIgnore] public string FilePath { get; private set; }

    [XmlIgnore] public bool IsTemporary => FilePath == null;

    [XmlIgnore] public bool IsEmpty => Documents.Count == 0;

    [XmlAttribute("type")] public ProjectType Type { get; set; }

    [XmlAttribute("animated")] public bool IsAnimated { get; set; }

    [XmlElement("DOCUMENT")] public List<Document> Documents { get; set; } = [];

    [XmlIgnore] public ProjectSubsizes Subsizes { get; } = [];

    [XmlAttribute("subsizes")] public bool SubsizesEnabledXml { get => Subsizes.Enabled; set => Subsizes.Enabled = value; }

    [XmlArray("SUBSIZES"), XmlArrayItem("SIZE")]
    public int[] SubsizesXml
    {
        get => Subsizes.ToArray();
        set
        {
            Subsizes.Clear();
            Subsizes.AddRange(value);
        }
    }

    /// <summary>Where results were last exported to.</summary>
    [XmlElement("RESULTS")] public string ResultsPath { get; set; }

    [XmlElement("TEMPLATE")] public TemplateInfo Template { get; set; }

    /// <summary>The project's own data folder (caches) beside its file; a temporary project's is in the temp folder.</summary>
    [XmlIgnore]
    public string DataBasePath => IsTemporary
        ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PhotoTestTool2")
        : System.IO.Path.ChangeExtension(FilePath, null) + "_data";

    /// <summary>The detector settings the project keeps for a mask kind (the project-editing job, a later issue).</summary>
    public DetectorSettings GetDetectorSettings(DynamicMaskKind kind) => throw new NotImplementedException();

    public static Ptt2Project Load(string path)
    {
        using var reader = XmlReader.Create(path, XmlUtils.GetReaderSettings());
        var project = (Ptt2Project)serializer.Deserialize(reader);
        project.FilePath = System.IO.Path.GetFullPath(path);
        return project;
    }

    /// <summary>Writes the project to <paramref name="path"/>, which becomes its file.</summary>
    public void Save(string path)
    {
        using (var stream = File.Create(path))
            XmlUtils.Serialize(stream, this);
        FilePath = System.IO.Path.GetFullPath(path);
    }

    /// <summary>Used where no project is at hand: it names no detector settings, so processing takes its defaults.</summary>
    public static IDetectorVersionProvider DefaultDetectorVersionProvider { get; } = new NoDetectorSettings();

    private sealed class NoDetectorSettings : IDetectorVersionProvider
    {
        public DetectorSettings GetDetectorSettings(DynamicMaskKind maskKind) => null;
    }
}
