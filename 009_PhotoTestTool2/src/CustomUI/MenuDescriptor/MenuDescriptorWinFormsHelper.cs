using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI.MenuDescriptor;

/// <summary>Builds WinForms menu items from a <see cref="MenuDescriptor"/> tree.</summary>
public static class MenuDescriptorWinFormsHelper
{
    /// <summary>Replaces the drop-down items of <paramref name="menu"/> by the descriptor's items; an empty menu is disabled.</summary>
    public static void BuildMenuFromDataTree(MenuDescriptor descriptor, ToolStripDropDownItem menu)
    {
        menu.DropDownItems.Clear();
        foreach (var child in descriptor.Items)
        {
            var item = new ToolStripMenuItem(child.Text);
            if (child.Click != null)
                item.Click += (_, _) => child.Click();
            BuildMenuFromDataTree(child, item);
            menu.DropDownItems.Add(item);
        }
        menu.Enabled = menu.DropDownItems.Count > 0 || descriptor.Click != null;
    }
}
