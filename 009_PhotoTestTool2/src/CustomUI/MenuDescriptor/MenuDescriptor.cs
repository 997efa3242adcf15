using System;
using System.Collections.Generic;

namespace PhotoTestTool2.CustomUI.MenuDescriptor;

/// <summary>A menu as data: an item's text, what clicking it does, and its sub-items.</summary>
public class MenuDescriptor
{
    public string Text { get; set; }

    public Action Click { get; set; }

    public List<MenuDescriptor> Items { get; } = new();
}
