using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport;

/// <summary>
/// One layer of a template orientation: its name, its Photoshop id, its place in the document (Bounds, which the PNG
/// it was exported to covers) and its opacity.
/// </summary>
[XmlInclude(typeof(TemplateLayerInfo)), XmlInclude(typeof(TemplateUserImageInfo)), XmlInclude(typeof(TemplateSpriteInfo)),
 XmlInclude(typeof(TemplateImageLayerInfo)), XmlInclude(typeof(TemplateFaceWarpMeshInfo)), XmlInclude(typeof(TemplateMaskInfo)),
 XmlInclude(typeof(TemplateDisplacementMapInfo)), XmlInclude(typeof(TemplateBasisLayerInfo))]
public abstract class TemplateLayerInfoBase
{
    private TemplateOrientation orientation;

    [XmlAttribute("name")] public string Name { get; set; } = "";

    [XmlAttribute("png")] public string LayerPngPath { get; set; }

    [XmlIgnore] public ulong? LayerPersistentId { get; set; }
    [XmlAttribute("id")] public ulong LayerPersistentIdXml { get => LayerPersistentId ?? 0; set => LayerPersistentId = value; }
    [XmlIgnore] public bool LayerPersistentIdXmlSpecified { get => LayerPersistentId.HasValue; set { } }

    /// <summary>Where the layer is in its document, in pixels.</summary>
    [XmlIgnore, ReadOnly(true)] public Rectangle Bounds { get; set; }

    [XmlAttribute("bounds"), Browsable(false)]
    public string BoundsXml
    {
        get => FormattableString.Invariant($"{Bounds.X},{Bounds.Y},{Bounds.Width},{Bounds.Height}");
        set
        {
            var v = value.Split(',').Select(x => int.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Bounds = new Rectangle(v[0], v[1], v[2], v[3]);
        }
    }

    /// <summary>Percent, 0..100.</summary>
    [XmlAttribute("opacity"), ReadOnly(true)] public int Opacity { get; set; } = 100;

    [XmlIgnore] public abstract TemplateLayerType LayerType { get; }

    /// <summary>The orientation the layer belongs to; set when it is added to one.</summary>
    [XmlIgnore] public TemplateOrientationInfo Parent { get; set; }

    [XmlIgnore] public TemplateOrientation Orientation => Parent?.Orientation ?? orientation;

    /// <summary>The orientation as the XML keeps it, for a layer kept apart from its orientation (the project's layer settings).</summary>
    [XmlAttribute("orientation"), Browsable(false)] public TemplateOrientation OrientationXml { get => Orientation; set => orientation = value; }

    /// <summary>
    /// Takes the layer's own settings (those the DataSavers keep) from <paramref name="saved"/>, a layer of the same
    /// Photoshop id (or this layer, to bind what its XML gave), through their XML form: the layers they name become
    /// the layers of those names beside this one. Settings of another kind of layer are not taken.
    /// </summary>
    public virtual void TakeSettings(TemplateLayerInfoBase saved)
    {
    }
}
