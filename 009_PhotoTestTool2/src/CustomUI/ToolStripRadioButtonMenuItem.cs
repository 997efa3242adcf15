namespace PhotoTestTool2.CustomUI;

/// <summary>A menu item that acts as a radio button: checking it unchecks its radio siblings in the same menu.</summary>
public class ToolStripRadioButtonMenuItem : ToolStripMenuItem
{
    protected override void OnCheckedChanged(EventArgs e)
    {
        base.OnCheckedChanged(e);
        if (!Checked || Parent == null)
            return;
        foreach (var sibling in Parent.Items.OfType<ToolStripRadioButtonMenuItem>())
        {
            if (sibling != this)
                sibling.Checked = false;
        }
    }

    /// <summary>A click on the checked item keeps it checked: one item of the group always stays chosen.</summary>
    protected override void OnClick(EventArgs e)
    {
        if (Checked && CheckOnClick)
        {
            CheckOnClick = false;
            base.OnClick(e);
            CheckOnClick = true;
            return;
        }
        base.OnClick(e);
    }
}
