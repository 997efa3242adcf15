/*
 * Splits the plugin list only at top-level commas into name and parameter records, so commas
 * inside bracketed parameters stay in place.
 */
using PhotoTestTool2.Methods.Reflection;

namespace PhotoTestTool2.Methods;

/// <summary>Reads the "plugin" value of blended_filter: a list "[name:params],[name:params]".</summary>
public static class BlendedFilterParser
{
    public record MethodRawData(string Name, string Prms);

    public static IEnumerable<MethodRawData> ParseFiltersList(string value) =>
        MethodFactory.SplitTopLevel(value, ',').Select(item =>
        {
            var inner = item.Trim().TrimStart('[').TrimEnd(']');
            int colon = inner.IndexOf(':');
            // The item "[blur:r=2]" gives ("blur", "r=2"); an item with no colon is all name, with
            // empty parameters.
            return colon < 0 ? new MethodRawData(inner, "") : new MethodRawData(inner[..colon], inner[(colon + 1)..]);
        });
}
