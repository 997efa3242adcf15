// Stand-in for Cyotek.Windows.Forms.HueColorSlider: a horizontal strip painted with its custom
// colours (the hue spectrum when none are given), with an optional nub at Value (degrees).
namespace Cyotek.Windows.Forms;

public class HueColorSlider : Control
{
    private ColorCollection customColors = new();
    private ColorSliderNubStyle nubStyle = ColorSliderNubStyle.BottomRight;
    private float value;

    public HueColorSlider()
    {
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
    }

    public ColorCollection CustomColors
    {
        get => this.customColors;
        set { this.customColors = value ?? new ColorCollection(); this.Invalidate(); }
    }

    public ColorSliderNubStyle NubStyle
    {
        get => this.nubStyle;
        set { this.nubStyle = value; this.Invalidate(); }
    }

    public float Value
    {
        get => this.value;
        set { this.value = value; this.Invalidate(); }
    }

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
        if (this.nubStyle != ColorSliderNubStyle.None)
        {
            int nx = (int)(this.value / 360f * w);
            int y = this.nubStyle == ColorSliderNubStyle.TopLeft ? 0 : this.ClientSize.Height - 1;
            int dy = this.nubStyle == ColorSliderNubStyle.TopLeft ? 6 : -6;
            e.Graphics.FillPolygon(Brushes.Black, new[] { new Point(nx - 5, y), new Point(nx + 5, y), new Point(nx, y + dy) });
        }
        base.OnPaint(e);
    }
}
