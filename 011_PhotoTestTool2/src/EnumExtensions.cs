using System.ComponentModel;

namespace PhotoTestTool2;

public static class EnumExtensions
{
    /// <summary>The value's [Description] text, or its name when it has none.</summary>
    public static string GetFriendlyName(this Enum value)
    {
        var field = value.GetType().GetField(value.ToString());
        return field?.GetCustomAttributes(typeof(DescriptionAttribute), false)
            .Cast<DescriptionAttribute>().FirstOrDefault()?.Description ?? value.ToString();
    }
}
