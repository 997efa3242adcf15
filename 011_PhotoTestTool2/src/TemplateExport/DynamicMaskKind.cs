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
}

public static class DynamicMaskKindEnumerator
{
    /// <summary>Kinds whose detector publishes a mask; the rest publish points or segments.</summary>
    public static IReadOnlyCollection<DynamicMaskKind> Masks { get; } =
        [DynamicMaskKind.face, DynamicMaskKind.skin, DynamicMaskKind.hair, DynamicMaskKind.body, DynamicMaskKind.faceSegments];
}
