namespace PhotoTestTool2.TemplateExport;

/// <summary>A mask's kind and, for face segments, which parts; compared with a bare kind by kind only.</summary>
public record struct DynamicMaskType(DynamicMaskKind MaskKind, FaceSegments MaskParts = FaceSegments.None)
{
    public static implicit operator DynamicMaskType(DynamicMaskKind kind) => new(kind);

    public static bool operator ==(DynamicMaskType type, DynamicMaskKind kind) => type.MaskKind == kind;

    public static bool operator !=(DynamicMaskType type, DynamicMaskKind kind) => type.MaskKind != kind;

    public string GetFriendlyName() => MaskKind.GetFriendlyName();
}
