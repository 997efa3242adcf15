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

    public static string FaceDefaultName => LocalizationUtils.IsEnglishUICulture() ? "Face Region" : "Область Вписывания Лица";
    public static string FrameDefaultName => "SQ";
    public static string FigureDefaultName => "FSQ";
    public static string FigureCroppedDefaultName => "FSQR";
}
