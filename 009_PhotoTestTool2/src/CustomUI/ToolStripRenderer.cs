namespace PhotoTestTool2.CustomUI;

/// <summary>The system look without the border line the system renderer draws under a tool strip.</summary>
public class ToolStripRenderer : ToolStripSystemRenderer
{
    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
    {
    }
}
