namespace PhotoTestTool2.CustomUI;

/// <summary>A ToolStrip that acts on the first click even while its form is inactive.</summary>
public class ToolStripEx : ToolStrip
{
    private const int WM_MOUSEACTIVATE = 0x21;
    private const int MA_ACTIVATEANDEAT = 2;
    private const int MA_ACTIVATE = 1;

    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);
        if (m.Msg == WM_MOUSEACTIVATE && m.Result == (IntPtr)MA_ACTIVATEANDEAT)
            m.Result = (IntPtr)MA_ACTIVATE;
    }
}
