namespace PhotoTestTool2.Project;

public static class SubsizesEditorHelper
{
    /// <summary>The subsizes offered first for documents of the given dimension: its halves, down to 200.</summary>
    public static IEnumerable<int> MakeDefaults(int dimension)
    {
        for (var size = dimension / 2; size >= 200; size /= 2)
            yield return size;
    }
}
