/*
 * Edits an integer through a track bar and a number box that mirror each other. A change in either
 * box is routed through Value, which clamps it, writes it to both boxes and raises ValueChanged.
 * Reads come from the track bar, and the range is set on both boxes at once.
 */
namespace ControlLibrary;

/// <summary>
/// An integer editor: a caption (Text), a track bar and a number box kept in step.
/// </summary>
public class IntValueSelector : UserControl
{
    private readonly Label caption = new() { AutoSize = true, Anchor = AnchorStyles.Left };
    private readonly TrackBar trackBar = new() { Dock = DockStyle.Fill, TickStyle = TickStyle.None, AutoSize = false, Height = 24 };
    private readonly NumericUpDown upDown = new() { Width = 60, Anchor = AnchorStyles.Left };
    /// <summary>
    /// The last value reported through ValueChanged. It starts at 0, so a first Value of 0 raises
    /// no event.
    /// </summary>
    private int announced;

    public IntValueSelector()
    {
        var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 1 };
        table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
        table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
        table.Controls.Add(this.caption, 0, 0);
        table.Controls.Add(this.trackBar, 1, 0);
        table.Controls.Add(this.upDown, 2, 0);
        this.Controls.Add(table);
        this.Height = 30;
        // Each box writes back into Value, so moving the track bar also updates the number box,
        // and typing in the number box moves the track bar.
        this.trackBar.ValueChanged += (s, e) => this.Value = this.trackBar.Value;
        this.upDown.ValueChanged += (s, e) => this.Value = (int)this.upDown.Value;
    }

    public event EventHandler ValueChanged;

    public override string Text
    {
        get => this.caption.Text;
        set => this.caption.Text = value;
    }

    public int Minimum
    {
        get => this.trackBar.Minimum;
        // The number box gets the bound first, then the track bar gets the same number back from
        // the assignment expression.
        set => this.trackBar.Minimum = (int)(this.upDown.Minimum = value);
    }

    public int Maximum
    {
        get => this.trackBar.Maximum;
        set => this.trackBar.Maximum = (int)(this.upDown.Maximum = value);
    }

    /// <summary>The value, kept within Minimum..Maximum.</summary>
    public int Value
    {
        get => this.trackBar.Value;
        set
        {
            // With Minimum 0 and Maximum 100, assigning 150 stores 100, and assigning -5 stores 0.
            value = Math.Max(this.Minimum, Math.Min(this.Maximum, value));
            this.trackBar.Value = value;
            this.upDown.Value = value;
            // The boxes set Value again as they change: each change is announced once.
            if (value != this.announced)
            {
                // This is recorded before the event fires, so a handler that sets Value to the
                // same number raises nothing more.
                this.announced = value;
                this.ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
