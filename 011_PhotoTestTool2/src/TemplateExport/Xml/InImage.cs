/*
 * Maps one preprocessing rule to XML attributes. Code uses the nullable properties. For each one,
 * a paired Xml property gives XmlSerializer a plain int, and on reading it sets the nullable. For
 * example, copy_from="2" makes CopyOrder 2, while a missing attribute leaves it null.
 */
using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport.Xml;

/// <summary>
/// One preprocessing rule: which input photo (1-based order) it fills and how. Absent attributes
/// stay null; the XxxSpecified members tell XmlSerializer which ones to write.
/// </summary>
public class InImage
{
    [XmlAttribute("order")]
    public int Order { get; set; }

    [XmlIgnore] public int? CopyOrder { get; set; }
    /// <summary>
    /// The fallback 0 is never written, because CopyOrderXmlSpecified is false whenever CopyOrder
    /// is null.
    /// </summary>
    [XmlAttribute("copy_from")] public int CopyOrderXml { get => CopyOrder ?? 0; set => CopyOrder = value; }
    /// <summary>
    /// The setter is empty because XmlSerializer may set Specified after reading, and the value is
    /// already held by CopyOrder.
    /// </summary>
    [XmlIgnore] public bool CopyOrderXmlSpecified { get => CopyOrder.HasValue; set { } }

    /// <summary>
    /// A null string leaves the attribute out without needing a Specified member.
    /// </summary>
    [XmlAttribute("load")]
    public string? Load { get; set; }

    [XmlIgnore] public int? SwapOrder { get; set; }
    [XmlAttribute("swap")] public int SwapOrderXml { get => SwapOrder ?? 0; set => SwapOrder = value; }
    [XmlIgnore] public bool SwapOrderXmlSpecified { get => SwapOrder.HasValue; set { } }

    [XmlAttribute("set_auto_size")]
    public string? SetAutoSize { get; set; }

    [XmlIgnore] public int? MinWidth { get; set; }
    [XmlAttribute("min_width")] public int MinWidthXml { get => MinWidth ?? 0; set => MinWidth = value; }
    [XmlIgnore] public bool MinWidthXmlSpecified { get => MinWidth.HasValue; set { } }

    [XmlIgnore] public int? MaxWidth { get; set; }
    [XmlAttribute("max_width")] public int MaxWidthXml { get => MaxWidth ?? 0; set => MaxWidth = value; }
    [XmlIgnore] public bool MaxWidthXmlSpecified { get => MaxWidth.HasValue; set { } }

    [XmlIgnore] public int? MinHeight { get; set; }
    [XmlAttribute("min_height")] public int MinHeightXml { get => MinHeight ?? 0; set => MinHeight = value; }
    [XmlIgnore] public bool MinHeightXmlSpecified { get => MinHeight.HasValue; set { } }

    [XmlIgnore] public int? MaxHeight { get; set; }
    [XmlAttribute("max_height")] public int MaxHeightXml { get => MaxHeight ?? 0; set => MaxHeight = value; }
    [XmlIgnore] public bool MaxHeightXmlSpecified { get => MaxHeight.HasValue; set { } }

    [XmlAttribute("set_size")]
    public string? SetSize { get; set; }
}
