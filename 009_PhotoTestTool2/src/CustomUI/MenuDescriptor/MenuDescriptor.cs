namespace PhotoTestTool2.CustomUI.MenuDescriptor;

/// <summary>A menu item as data: its text, whether it can be chosen, what choosing it does, and its sub-items.</summary>
public class MenuDescriptor
{
    public string Text { get; set; }
    public bool Enabled { get; set; } = true;
    public Action Click { get; set; }
    public List<MenuDescriptor> Items { get; } = [];
}
