// Stand-in for Cyotek.Windows.Forms.ImageBox: shows an image zoomed (percent) and panned by dragging,
// centred when smaller than the client area; the wheel zooms around the pointer.
namespace Cyotek.Windows.Forms;

public class ImageBox : Control
{
    private Image image;
    private int zoom = 100;
    /// <summary>
    /// Scrolling happens only by dragging and by zooming about the pointer; unlike the Cyotek
    /// ImageBox, this stub shows no scroll bars when the zoomed image outgrows the control.
    /// </summary>
    private PointF scroll;
    private Point panStart;
    private PointF panStartScroll;

    public ImageBox()
    {
        this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.Selectable, true);
        this.BackColor = Color.White;
    }

    public event EventHandler ImageChanged;
    public event EventHandler<ImageBoxZoomEventArgs> Zoomed;

    public bool AllowZoom { get; set; } = true;
    /// <summary>
    /// This is stored but never read in this stub; in the Cyotek control it lets the wheel zoom
    /// while the control lacks focus.
    /// </summary>
    public bool AllowUnfocusedMouseWheel { get; set; }
    public ImageBoxPanMode PanMode { get; set; } = ImageBoxPanMode.Both;
    public ImageBoxGridDisplayMode TextDisplayMode { get; set; } = ImageBoxGridDisplayMode.Client;
    public ImageBoxBorderStyle ImageBorderStyle { get; set; }
    public BorderStyle BorderStyle { get; set; }
    public bool IsPanning { get; private set; }

    private ImageBoxSizeMode sizeMode;
    public ImageBoxSizeMode SizeMode
    {
        get => this.sizeMode;
        set { this.sizeMode = value; this.Invalidate(); }
    }

    public Image Image
    {
        get => this.image;
        set
        {
            if (this.image == value)
                return;
            this.image = value;
            this.ClampScroll();
            this.Invalidate();
            this.ImageChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Zoom in percent; 100 shows one image pixel per screen pixel.</summary>
    public int Zoom
    {
        get => this.zoom;
        set => this.SetZoom(value, new Point(this.ClientSize.Width / 2, this.ClientSize.Height / 2));
    }

    public double ZoomFactor => this.SizeMode == ImageBoxSizeMode.Fit && this.image != null ? this.FitFactor() : this.zoom / 100.0;

    public override string Text
    {
        get => base.Text;
        set { base.Text = value; this.Invalidate(); }
    }

    public void ZoomToFit()
    {
        if (this.image != null)
            this.Zoom = Math.Max(1, (int)(this.FitFactor() * 100));
    }

    /// <summary>Image location in client coordinates.</summary>
    private PointF Origin()
    {
        if (this.image == null)
            return PointF.Empty;
        var f = this.ZoomFactor;
        float w = (float)(this.image.Width * f), h = (float)(this.image.Height * f);
        float x = w < this.ClientSize.Width ? (this.ClientSize.Width - w) / 2 : -this.scroll.X;
        float y = h < this.ClientSize.Height ? (this.ClientSize.Height - h) / 2 : -this.scroll.Y;
        return new PointF(x, y);
    }

    public Point PointToImage(Point point) => this.PointToImage(point.X, point.Y);

    public Point PointToImage(int x, int y)
    {
        var o = this.Origin();
        var f = this.ZoomFactor;
        return new Point((int)Math.Floor((x - o.X) / f), (int)Math.Floor((y - o.Y) / f));
    }

    public PointF GetOffsetPoint(float x, float y)
    {
        var o = this.Origin();
        var f = this.ZoomFactor;
        return new PointF((float)(x * f + o.X), (float)(y * f + o.Y));
    }

    public Point GetOffsetPoint(Point point)
    {
        var p = this.GetOffsetPoint(point.X, point.Y);
        return new Point((int)p.X, (int)p.Y);
    }

    private double FitFactor()
    {
        return Math.Min((double)this.ClientSize.Width / this.image.Width, (double)this.ClientSize.Height / this.image.Height);
    }

    /// <summary>Sets the zoom keeping the image point under <paramref name="anchor"/> in place.</summary>
    private void SetZoom(int value, Point anchor)
    {
        value = Math.Max(1, Math.Min(3500, value));
        if (value == this.zoom)
            return;
        var before = this.image != null ? this.PointToImageF(anchor) : PointF.Empty;
        var old = this.zoom;
        this.zoom = value;
        if (this.image != null)
        {
            var f = this.zoom / 100.0;
            this.scroll = new PointF((float)(before.X * f - anchor.X), (float)(before.Y * f - anchor.Y));
            this.ClampScroll();
        }
        this.Invalidate();
        this.Zoomed?.Invoke(this, new ImageBoxZoomEventArgs(old, value));
    }

    private PointF PointToImageF(Point p)
    {
        var o = this.Origin();
        var f = this.ZoomFactor;
        return new PointF((float)((p.X - o.X) / f), (float)((p.Y - o.Y) / f));
    }

    private void ClampScroll()
    {
        if (this.image == null)
        {
            this.scroll = PointF.Empty;
            return;
        }
        var f = this.ZoomFactor;
        float maxX = Math.Max(0, (float)(this.image.Width * f) - this.ClientSize.Width);
        float maxY = Math.Max(0, (float)(this.image.Height * f) - this.ClientSize.Height);
        this.scroll = new PointF(Math.Max(0, Math.Min(maxX, this.scroll.X)), Math.Max(0, Math.Min(maxY, this.scroll.Y)));
    }

    protected override void OnResize(EventArgs e)
    {
        this.ClampScroll();
        base.OnResize(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        if (!this.Focused)
            this.Focus();
        if (this.PanMode == ImageBoxPanMode.Both && e.Button is MouseButtons.Left or MouseButtons.Middle && this.image != null)
        {
            this.IsPanning = true;
            this.panStart = e.Location;
            this.panStartScroll = this.scroll;
        }
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        if (this.IsPanning)
        {
            this.scroll = new PointF(this.panStartScroll.X - (e.X - this.panStart.X), this.panStartScroll.Y - (e.Y - this.panStart.Y));
            this.ClampScroll();
            this.Invalidate();
        }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        this.IsPanning = false;
    }

    protected override void OnMouseWheel(MouseEventArgs e)
    {
        base.OnMouseWheel(e);
        if (this.AllowZoom && this.image != null && this.SizeMode != ImageBoxSizeMode.Fit)
        {
            // Each wheel notch scales by 1.25 here, so 100 goes to 125 upwards or to 80 downwards;
            // the Cyotek control instead steps to the next entry of its ZoomLevels list.
            var next = e.Delta > 0 ? (int)Math.Ceiling(this.zoom * 1.25) : (int)Math.Floor(this.zoom / 1.25);
            this.SetZoom(next, e.Location);
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // Only BackColor is painted behind the image; the Cyotek control draws its checkerboard
        // transparency grid here by default.
        e.Graphics.Clear(this.BackColor);
        if (this.image != null)
        {
            var o = this.Origin();
            var f = this.ZoomFactor;
            var rect = new RectangleF(o.X, o.Y, (float)(this.image.Width * f), (float)(this.image.Height * f));
            e.Graphics.InterpolationMode = f >= 1 ? System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor : System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.DrawImage(this.image, rect);
            if (this.ImageBorderStyle == ImageBoxBorderStyle.FixedSingle)
                e.Graphics.DrawRectangle(Pens.Black, rect.X - 1, rect.Y - 1, rect.Width + 1, rect.Height + 1);
        }
        if (!string.IsNullOrEmpty(this.Text) && this.TextDisplayMode != ImageBoxGridDisplayMode.None)
            TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, this.ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        if (this.BorderStyle != BorderStyle.None)
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        base.OnPaint(e);
    }
}
