/*
 * Turns a MenuDescriptor tree into WinForms menu items: BuildMenuFromDataTree empties the target
 * menu, then AddItems walks the descriptors depth first, making one ToolStripMenuItem per
 * descriptor with its text, enabled state and click action.
 */
namespace PhotoTestTool2.CustomUI.MenuDescriptor;

public static class MenuDescriptorWinFormsHelper
{
    /// <summary>Replaces the menu's sub-items with the descriptor's items, recursively; the menu is disabled when there are none.</summary>
    public static void BuildMenuFromDataTree(MenuDescriptor menuDescriptor, ToolStripDropDownItem menu)
    {
        menu.DropDownItems.Clear();
        AddItems(menuDescriptor.Items, menu.DropDownItems);
        // An empty descriptor leaves the menu cleared and disabled.
        menu.Enabled = menuDescriptor.Items.Count > 0;
    }

    private static void AddItems(IEnumerable<MenuDescriptor> items, ToolStripItemCollection target)
    {
        foreach (var item in items)
        {
            var menuItem = new ToolStripMenuItem(item.Text) { Enabled = item.Enabled };
            // A descriptor without an action gets no click handler.
            if (item.Click != null)
                menuItem.Click += (_, _) => item.Click();
            AddItems(item.Items, menuItem.DropDownItems);
            target.Add(menuItem);
        }
    }
}
