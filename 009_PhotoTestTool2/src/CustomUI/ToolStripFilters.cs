namespace PhotoTestTool2.CustomUI;

/// <summary>The test-photo filter menu hosted as a drop-down item.</summary>
public class ToolStripFilters : ToolStripControlHost
{
    public ToolStripFilters() : this(new FilterMenu())
    {
    }

    protected ToolStripFilters(FilterMenu filterMenu) : base(filterMenu)
    {
    }

    public FilterMenu FilterMenu => (FilterMenu)Control;
}
