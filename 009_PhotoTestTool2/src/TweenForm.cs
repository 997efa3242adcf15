namespace PhotoTestTool2;

/// <summary>Asks how frames are tweened between two animation frames (the layers job, a later issue of issue 8's list).</summary>
public class TweenForm : Form
{
    public TweenForm(IWin32Window owner) => throw new NotImplementedException();
}
