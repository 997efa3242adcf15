namespace TemplateDebugger.Core;

public static class TreeExtensions
{
    /// <summary>The node, then each child's subtree in order (pre-order).</summary>
    public static IEnumerable<T> TraverseDepthFirst<T>(this T root, Func<T, IEnumerable<T>> childrenSelector) =>
        MoreLinq.MoreEnumerable.TraverseDepthFirst(root, childrenSelector);
}
