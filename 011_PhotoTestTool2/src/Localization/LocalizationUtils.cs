/*
 * Reports whether the current UI culture's language is English, in any region.
 */
using System.Globalization;

namespace PhotoTestTool2.Localization;

public static class LocalizationUtils
{
    public static bool IsEnglishUICulture() => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en";
}
