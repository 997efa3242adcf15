using System.Xml;
using System.Xml.Serialization;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;
using XmlUtils = PhotoTestTool2.TemplateExport.Xml.XmlUtils;

namespace PhotoTestTool2.Project;

/// <summary>
/// A PhotoTestTool2 project, kept as XML in a *.pttp2 file: the template's documents, its type and
/// settings, the layers' own settings, and the template last read from the documents. A project not
/// saved yet is temporary.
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

    [XmlAttribute("transparency")] public bool SupportsTransparency { get; set; }

    [XmlAttribute("auto_resize")] public bool AutoResizeEnabled { get; set; }

    /// <summary>The template's smallest size while auto-resize is on: photos smaller than it are not enlarged.</summary>
    [XmlAttribute("auto_resize_min")] public int AutoResizeMinSize { get; set; } = 200;

    /// <summary>An animation's result: one palette for all frames (made from frame GlobalPaletteFrameIndex), else one per frame.</summary>
    [XmlAttribute("global_palette")] public bool UseGlobalPalette { get; set; }

    [XmlAttribute("palette_cycled")] public bool GlobalPaletteCycledAnimation { get; set; }

    [XmlAttribute("palette_frame")] public int GlobalPaletteFrameIndex { get; set; }

    [XmlAttribute("animation_result")] public AnimationResultType AnimationResultType { get; set; }

    [XmlElement("PRE_PROCESS")] public PreProcess Preprocess { get; set; }

    [XmlArray("DETECTORS"), XmlArrayItem("DETECTOR")] public List<DetectorSettings> Detectors { get; set; } = [];

    /// <summary>
    /// The layers' own settings as the DataSavers wrote them, one layer per Photoshop id and orientation: a reparse
    /// gives them back to the layer with the same id (<see cref="TemplateLayerInfoBase.TakeSettings"/>).
    /// </summary>
    [XmlArray("LAYERS"), XmlArrayItem("LAYER")] public List<TemplateLayerInfoBase> LayerSettings { get; set; } = [];

    /// <summary>Where results were last exported to.</summary>
    [XmlElement("RESULTS")] public string ResultsPath { get; set; }

    [XmlElement("TEMPLATE")] public TemplateInfo Template { get; set; }

    /// <summary>The project's own data folder (caches) beside its file; a temporary project's is in the temp folder.</summary>
    [XmlIgnore]
    public string DataBasePath => IsTemporary
        ? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "PhotoTestTool2")
        : System.IO.Path.ChangeExtension(FilePath, null) + "_data";

    /// <summary>The detector settings the project keeps for a mask kind, else the kind's default.</summary>
    public DetectorSettings GetDetectorSettings(DynamicMaskKind kind) =>
        Detectors.FirstOrDefault(x => x.MaskKind == kind) ?? new DetectorSettings(kind, null);

    /// <summary>Keeps <paramref name="layer"/> as the settings of its Photoshop id, in place of those kept before.</summary>
    public void SetLayerSettings(TemplateLayerInfoBase layer)
    {
        LayerSettings.Remove(GetLayerSettings(layer));
        LayerSettings.Add(layer);
    }

    /// <summary>The settings kept for the layer's Photoshop id in its orientation, if any.</summary>
    public TemplateLayerInfoBase GetLayerSettings(TemplateLayerInfoBase layer) =>
        LayerSettings.FirstOrDefault(x => x.LayerPersistentId == layer.LayerPersistentId && x.Orientation == layer.Orientation);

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
