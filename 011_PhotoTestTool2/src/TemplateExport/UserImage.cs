using PhotoTestTool2.Localization;

namespace PhotoTestTool2.TemplateExport;

/// <summary>The kinds of user photo regions and their default layer names.</summary>
public static class UserImage
{
    /// <summary>Flags of a user photo region; Face, Frame and the figures are the kinds the convert menu offers.</summary>
    [Flags]
    public enum UserImageType
    {
        NONE = 0,
        FACE = 1,
        FOREGROUND = 2,
        REFERENCE = 4,
        MOVING = 8,
        FIXED_RATIO = 16,

        Face = FACE,
        Frame = MOVING,
        FigureUncropped = FOREGROUND,
        FigureCropped = FOREGROUND | REFERENCE,
    }

    public static bool IsFixedRatioType(UserImageType type) => type.HasFlag(UserImageType.FIXED_RATIO);

    public static string FaceDefaultName => LocalizationUtils.IsEnglishUICulture() ? faceNames[0] : faceNames[1];
    public static string FrameDefaultName => "SQ";
    public static string FigureDefaultName => "FSQ";
    public static string FigureCroppedDefaultName => "FSQR";

    /// <summary>The face region's name in English and Russian.</summary>
    private static readonly string[] faceNames = ["Face Region", "Область Вписывания Лица"];

    /// <summary>What a region's layer name starts with, by kind, in the order they are tried (FSQR before FSQ before SQ); case is ignored.</summary>
    private static readonly (UserImageType Type, string[] Prefixes)[] namePrefixes =
    [
        (UserImageType.FigureCropped, [FigureCroppedDefaultName]),
        (UserImageType.FigureUncropped, [FigureDefaultName]),
        (UserImageType.Frame, [FrameDefaultName]),
        (UserImageType.Face, faceNames),
    ];

    /// <summary>The kind of region a layer name gives; NONE when it names no region.</summary>
    public static UserImageType TypeFromName(string name) => Prefix(name).Type;

    /// <summary>A region's name for another kind: that kind's prefix (the face's in the UI's language) in place of its own.</summary>
    public static string Rename(string name, UserImageType type) =>
        (type == UserImageType.Face ? FaceDefaultName : namePrefixes.First(x => x.Type == type).Prefixes[0]) + name.Substring(Prefix(name).Prefix?.Length ?? 0);

    private static (UserImageType Type, string Prefix) Prefix(string name) => namePrefixes
        .SelectMany(x => x.Prefixes.Select(p => (x.Type, Prefix: p)))
        .FirstOrDefault(x => name.StartsWith(x.Prefix, StringComparison.OrdinalIgnoreCase));
}
