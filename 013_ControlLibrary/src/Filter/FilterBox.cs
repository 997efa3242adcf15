namespace ControlLibrary.Filter;

public enum Arrow
{
    Up,
    Down
}

public class FilterChangedEventArgs(string filterText) : EventArgs
{
    public string filterText { get; } = filterText;
}

public class ArrowPressedEventArgs(Arrow arrow) : EventArgs
{
    public Arrow Arrow { get; } = arrow;
}

/// <summary>
/// A text box for typing a list filter: every edit raises FilterChanged, and the Up and Down keys
/// raise ArrowPressed for moving through the filtered list.
/// </summary>
public class FilterBox : TextBox
{
    public event EventHandler<FilterChangedEventArgs> FilterChanged;
    public event EventHandler<ArrowPressedEventArgs> ArrowPressed;

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        this.FilterChanged?.Invoke(this, new FilterChangedEventArgs(this.Text));
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
        if (e.KeyCode is Keys.Up or Keys.Down)
        {
            e.Handled = e.SuppressKeyPress = true;
            this.ArrowPressed?.Invoke(this, new ArrowPressedEventArgs(e.KeyCode == Keys.Up ? Arrow.Up : Arrow.Down));
            return;
        }
        base.OnKeyDown(e);
    }
}

/// <summary>
/// A FilterBox for tool strip drop-downs.
/// </summary>
public class ToolStripFilterBox() : ToolStripControlHost(new FilterBox { Width = 200 })
{
    public FilterBox FilterBox => (FilterBox)this.Control;
}
