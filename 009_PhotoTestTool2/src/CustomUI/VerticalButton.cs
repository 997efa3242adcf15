namespace PhotoTestTool2.CustomUI;

/// <summary>A narrow button whose text runs top to bottom.</summary>
public class VerticalButton : Button
{
    private string verticalText = "";

    public string VerticalText
    {
        get => verticalText;
        set
        {
            verticalText = value ?? "";
            Invalidate();
        }
    }

    /// <summary>Draws the text turned a quarter to the right, centred.</summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        using var brush = new SolidBrush(ForeColor);
        using var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        var state = e.Graphics.Save();
        e.Graphics.TranslateTransform(Width / 2f, Height / 2f);
        e.Graphics.RotateTransform(90);
        e.Graphics.DrawString(verticalText, Font, brush, new RectangleF(-Height / 2f, -Width / 2f, Height, Width), format);
        e.Graphics.Restore(state);
    }
}
