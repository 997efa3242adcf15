namespace PhotoTestTool2.Methods;

/// <summary>The editor of a user image's filter methods (the filter-editors job, a later issue of issue 8's list).</summary>
public class MethodCollectionEditorV2
{
    /// <summary>Raised when the methods of user images were changed.</summary>
    public static event MethodCollectionChanged CollectionChanged;
}
