using PhotoTestTool2.Methods.Reflection;

namespace PhotoTestTool2.Project;

public static class MigrationService
{
    /// <summary>The (key, value) pairs of a "key=value;..." method parameter string.</summary>
    public static IEnumerable<Tuple<string, string>> EnumerateParameters(this string parameters) =>
        MethodFactory.SplitTopLevel(parameters, ';').Where(x => x.Trim().Length != 0).Select(MethodFactory.SplitKeyValue);
}
