using PhotoTestTool2.Methods;

namespace PhotoTestTool2.CustomUI;

/// <summary>Manages a sprite's rasterizations (the filter-editors job, a later issue of issue 8's list).</summary>
public class RasterizationManagerForm : Form
{
    /// <summary>Raised when the rasterizations of user images were changed.</summary>
    public static event MethodCollectionChanged CollectionChanged;
}
