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

    /// <summary>The value whose friendly name is <paramref name="name"/>.</summary>
    public static T GetValueByFriendlyName<T>(this string name) where T : struct, Enum =>
        Enum.GetValues(typeof(T)).Cast<T>().First(x => x.GetFriendlyName() == name);

    public static IEnumerable<T> EnumerableFromItem<T>(this T item)
    {
        yield return item;
    }
}
