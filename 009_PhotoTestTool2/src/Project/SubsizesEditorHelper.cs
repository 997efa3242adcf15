namespace PhotoTestTool2.Project;

public static class SubsizesEditorHelper
{
    /// <summary>The subsizes offered first for documents of the given dimension (the projects job, a later issue).</summary>
    public static IEnumerable<int> MakeDefaults(int dimension) => throw new NotImplementedException();
}
