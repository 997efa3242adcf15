/*
 * XML shapes of detector entries. The base holds the photo index, the published mask name, an
 * optional version and the error and no-meta flags. The subclasses add upload, hole-filling or
 * face segment attributes. DetectionsDictionary chooses the subclass from the detection's kind.
 */
using System.Xml.Serialization;

namespace PhotoTestTool2.TemplateExport.Xml;

/// <summary>A detector run on test photo ImageIndex; its result is published as mask MaskName.</summary>
public class Detection
{
    [XmlAttribute("image_index")] public short ImageIndex { get; set; }
    [XmlAttribute("mask_name")] public string MaskName { get; set; } = "";
    /// <summary>
    /// A null version leaves the attribute out.
    /// </summary>
    [XmlAttribute("version")] public string? Version { get; set; }
    [XmlAttribute("ignore_errors")] public bool IgnoreDetectionErrors { get; set; }
    [XmlAttribute("no_meta")] public bool NoMeta { get; set; }
}

public class FaceDetection : Detection
{
    [XmlAttribute("upload_mask")] public bool UploadMask { get; set; }
}

public class SkinDetection : Detection
{
    [XmlAttribute("fill_holes")] public bool FillHoles { get; set; }
    [XmlAttribute("upload_mask")] public bool UploadMask { get; set; }
}

public class FaceSegDetection : Detection
{
    [XmlAttribute("segments")] public FaceSegments MaskParts { get; set; }
}
