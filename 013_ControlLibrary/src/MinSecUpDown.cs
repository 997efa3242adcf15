/*
 * Edits a duration as minutes plus seconds in two number boxes. Any edit is turned into total
 * seconds, clamped to Minimum..Maximum and written back split into whole minutes and the
 * remainder. The updating flag keeps those write-backs from re-entering the recalculation.
 */
namespace ControlLibrary;

/// <summary>
/// A duration editor in minutes and seconds; TotalSecondsValue is the whole duration in seconds,
/// kept within Minimum..Maximum (seconds too).
/// </summary>
public class MinSecUpDown : UserControl
{
    private readonly NumericUpDown minutes = new() { Width = 60, Maximum = int.MaxValue };
    /// <summary>
    /// The range -1..60 lets a single spin step pass the ends of 0..59. OnPartChanged then carries
    /// the overflow: 2 min 60 sec gives 180, shown as 3 min 0 sec, and 2 min -1 sec gives 119,
    /// shown as 1 min 59 sec.
    /// </summary>
    private readonly NumericUpDown seconds = new() { Width = 45, Minimum = -1, Maximum = 60 };
    private int minimum;
    private int maximum = int.MaxValue;
    private bool updating;

    public MinSecUpDown()
    {
        var flow = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, Margin = Padding.Empty };
        flow.Controls.AddRange([this.minutes, new Label { Text = "min", AutoSize = true, Anchor = AnchorStyles.Left }, this.seconds, new Label { Text = "sec", AutoSize = true, Anchor = AnchorStyles.Left }]);
        this.Controls.Add(flow);
        this.Height = 26;
        this.minutes.ValueChanged += (s, e) => this.OnPartChanged();
        this.seconds.ValueChanged += (s, e) => this.OnPartChanged();
    }

    public int Minimum
    {
        get => this.minimum;
        // Assigning the current value to itself re-clamps it to the new bound.
        set { this.minimum = value; this.TotalSecondsValue = this.TotalSecondsValue; }
    }

    public int Maximum
    {
        get => this.maximum;
        set { this.maximum = value; this.TotalSecondsValue = this.TotalSecondsValue; }
    }

    /// <summary>The seconds part (0..59) of the duration.</summary>
    public int Seconds
    {
        get => (int)this.seconds.Value;
        // The minutes are kept and the seconds added, so assigning 75 at 2 minutes gives 195,
        // shown as 3 min 15 sec.
        set => this.TotalSecondsValue = this.Minutes * 60 + value;
    }

    private int Minutes => (int)this.minutes.Value;

    public int TotalSecondsValue
    {
        get => this.Minutes * 60 + this.Seconds;
        set
        {
            value = Math.Max(this.minimum, Math.Min(this.maximum, value));
            // Without the flag, writing the minutes would fire a recalculation from a half-updated
            // pair. Going from 1:59 to 120, the boxes would briefly read 2 min 59 sec, which is
            // 179.
            this.updating = true;
            this.minutes.Value = value / 60;
            this.seconds.Value = value % 60;
            this.updating = false;
        }
    }

    /// <summary>
    /// Seconds spun past 59 or below 0 carry into the minutes.
    /// </summary>
    private void OnPartChanged()
    {
        if (!this.updating)
            this.TotalSecondsValue = this.Minutes * 60 + this.Seconds;
    }
}
