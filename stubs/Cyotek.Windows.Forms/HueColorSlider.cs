// Stand-in for Cyotek.Windows.Forms.HueColorSlider: a horizontal strip painted with its custom
// colours (the hue spectrum when none are given), without a nub: its callers turn the nub off.
namespace Cyotek.Windows.Forms;

public class HueColorSlider : Control
{
    private ColorCollection customColors = new();

    public HueColorSlider()
    {
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
    }

    public ColorCollection CustomColors
    {
        get => this.customColors;
        set { this.customColors = value ?? new ColorCollection(); this.Invalidate(); }
    }

    public ColorSliderNubStyle NubStyle { get; set; }

    protected override void OnPaint(PaintEventArgs e)
    {
        var w = Math.Max(1, this.ClientSize.Width);
        for (int x = 0; x < w; x++)
        {
            Color c = this.customColors.Count > 0
                ? this.customColors[Math.Min(this.customColors.Count - 1, x * this.customColors.Count / w)]
                : new HslColor(360.0 * x / w, 1, 0.5).ToRgbColor();
            using var pen = new Pen(c);
            e.Graphics.DrawLine(pen, x, 0, x, this.ClientSize.Height);
        }
        base.OnPaint(e);
    }
}
