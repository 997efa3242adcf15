namespace ControlLibrary;

/// <summary>
/// A MenuStrip that acts on the first click even while its form is inactive (the stock strip
/// only activates the form with that click).
/// </summary>
public class MenuStripEx : MenuStrip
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
