namespace PhotoTestTool2;

public static class StringExtensions
{
    /// <summary>The text with its first letter in upper case (current culture).</summary>
    public static string CapitalizeFirstLetter(this string text) =>
        string.IsNullOrEmpty(text) ? text : char.ToUpper(text[0]) + text.Substring(1);
}
