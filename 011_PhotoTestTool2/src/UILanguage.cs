using System.ComponentModel;
using System.Globalization;
using PhotoTestTool2.Localization;

namespace PhotoTestTool2;

/// <summary>The languages the UI is shown in; stored as an int in Settings.Language.</summary>
public enum UILanguage
{
    [Description("Русский")] Russian = 0,
    [Description("English")] English = 1,
}

public static class UILanguageExtensions
{
    public static CultureInfo GetCultureInfo(this UILanguage language) =>
        CultureInfo.GetCultureInfo(language == UILanguage.Russian ? "ru-RU" : "en-US");

    /// <summary>Two-letter code shown in the language menu, e.g. "RU".</summary>
    public static string GetLanguageCode(this UILanguage language) =>
        language.GetCultureInfo().TwoLetterISOLanguageName.ToUpperInvariant();

    /// <summary>The language's name in itself.</summary>
    public static string GetDescription(this UILanguage language) => language.GetFriendlyName();

    /// <summary>English when the current UI culture is English; Russian otherwise, as the neutral resources are Russian.</summary>
    public static UILanguage FromCurrentCulture() =>
        LocalizationUtils.IsEnglishUICulture() ? UILanguage.English : UILanguage.Russian;
}
