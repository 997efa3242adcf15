using System.Globalization;
using GeometryPrimitives;
using PhotoTestTool2.Project;
using SpriteLib;

namespace PhotoTestTool2.Methods.Reflection;

/// <summary>
/// Reads and writes method parameter strings: "key=value;key=value", where a value may be a list
/// "a,b" and an item may nest brackets "((1,2),3)".
/// </summary>
public static class MethodFactory
{
    /// <summary>The main window's provider, held weakly; methods that ask the user reach it through here.</summary>
    public static WeakReference<SystemDialogs.IUserInteractionProvider> UserInteractionProvider { get; } = new(null!);

    public enum ParseResult
    {
        Success,
        WrongFormat,
    }

    /// <summary>Splits at <paramref name="separator"/> outside of (), [] and {}.</summary>
    internal static IEnumerable<string> SplitTopLevel(string value, char separator)
    {
        int depth = 0, start = 0;
        for (int i = 0; i < value.Length; i++)
        {
            char c = value[i];
            if (c is '(' or '[' or '{')
                depth++;
            else if (c is ')' or ']' or '}')
                depth--;
            else if (c == separator && depth == 0)
            {
                yield return value[start..i];
                start = i + 1;
            }
        }
        yield return value[start..];
    }

    /// <summary>"key=value" into (key, value), split at the first '='.</summary>
    public static Tuple<string, string> SplitKeyValue(string keyValue)
    {
        int eq = keyValue.IndexOf('=');
        if (eq < 0)
            throw new FormatException($"Ожидается key=value: {keyValue}");
        return Tuple.Create(keyValue[..eq].Trim(), keyValue[(eq + 1)..].Trim());
    }

    public static string BuildKeyValue(string key, string value) => key + "=" + value;

    /// <summary>Each parameter with its value split into its list items.</summary>
    public static IEnumerable<Tuple<string, string[]>> EnumerateParametersSplit(string parameters) =>
        parameters.EnumerateParameters().Select(p => Tuple.Create(p.Item1, SplitTopLevel(p.Item2, ',').Select(x => x.Trim()).ToArray()));

    /// <summary>The parameters cut down to list item <paramref name="index"/> of every value.</summary>
    public static string BuildSplitedParameters(List<Tuple<string, string[]>> parameters, int index) =>
        string.Join(";", parameters.Select(p => BuildKeyValue(p.Item1, p.Item2[index])));

    /// <summary>
    /// Parses one value as <typeparamref name="T"/>: Point2D "(x,y)", a tattoo scale "((p1,p2),min,max)"
    /// or groups of weighted face points "((point,weight,point,weight),(...))".
    /// </summary>
    public static ParseResult ParseSingleParameter<T>(string value, out object? parsed)
    {
        parsed = null;
        try
        {
            object tree = ParseTree(value.Trim());
            if (typeof(T) == typeof(Point2D) && tree is List<object> { Count: 2 } p)
                parsed = new Point2D(Number(p[0]), Number(p[1]));
            else if (typeof(T) == typeof(SQMethodTattoo.ScaleParams) && tree is List<object> { Count: > 0 } s && s[0] is List<object> { Count: 2 } between)
                parsed = new SQMethodTattoo.ScaleParams { BetweenPoints = Tuple.Create((FacePoint)(int)Number(between[0]), (FacePoint)(int)Number(between[1])) };
            else if (typeof(T) == typeof(List<List<PositionPoint>>) && tree is List<object> groups)
                parsed = groups.Select(g => ((List<object>)g).Chunk(2).Select(pw => new PositionPoint
                {
                    facePoint = (FacePoint)(int)Number(pw[0]),
                    weight = Number(pw[1]),
                }).ToList()).ToList();
        }
        catch (Exception ex) when (ex is FormatException or InvalidCastException or IndexOutOfRangeException)
        {
            parsed = null;
        }
        return parsed == null ? ParseResult.WrongFormat : ParseResult.Success;
    }

    private static double Number(object atom) => double.Parse((string)atom, NumberStyles.Float, CultureInfo.InvariantCulture);

    /// <summary>"(a,(b,c))" into nested lists of atom strings.</summary>
    private static object ParseTree(string value)
    {
        if (!value.StartsWith("(") || !value.EndsWith(")"))
            return value;
        return SplitTopLevel(value[1..^1], ',').Select(x => ParseTree(x.Trim())).ToList();
    }
}
