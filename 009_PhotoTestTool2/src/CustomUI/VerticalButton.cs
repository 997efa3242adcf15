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

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        using var brush = new SolidBrush(ForeColor);
        using var format = new StringFormat(StringFormatFlags.DirectionVertical)
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center
        };
        e.Graphics.DrawString(verticalText, Font, brush, ClientRectangle, format);
    }
}
