namespace PhotoTestTool2.CustomUI;

/// <summary>The filter menu with the orientation choice, for the multi-photo dialog.</summary>
public class ToolStripFiltersMulti() : ToolStripFilters(new FilterMenuMulti())
{
    public new FilterMenuMulti FilterMenu => (FilterMenuMulti)Control;
}
