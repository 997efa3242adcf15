namespace PhotoTestTool2.TemplateExport;

/// <summary>Kinds of detectors; the names are the element names in the template XML.</summary>
public enum DynamicMaskKind
{
    face,
    skin,
    hair,
    body,
    faceSegments,
    facePoints,
    refinedFacePoints,
    segmentCloses,
    segmentPolygon,
    /// <summary>Kinds the program's mask editor offers besides the detectors: a mask placed by position, a sticker's, a local one, a photo's.</summary>
    DynamicPosition,
    Sticker,
    Local,
    Photo,
}

public static class DynamicMaskKindEnumerator
{
    /// <summary>
    /// The kinds a mask source can take in the mask editor: those whose detector publishes a mask (the other detectors
    /// publish points or segments), then the program's own kinds.
    /// </summary>
    public static IReadOnlyCollection<DynamicMaskKind> Masks { get; } =
        [DynamicMaskKind.face, DynamicMaskKind.skin, DynamicMaskKind.hair, DynamicMaskKind.body, DynamicMaskKind.faceSegments,
         DynamicMaskKind.DynamicPosition, DynamicMaskKind.Sticker, DynamicMaskKind.Local, DynamicMaskKind.Photo];
}
