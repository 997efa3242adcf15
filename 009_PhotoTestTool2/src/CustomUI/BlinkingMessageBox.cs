namespace PhotoTestTool2.CustomUI;

/// <summary>A message box that first flashes its owner's taskbar button, so a message raised while the program is in the background is noticed.</summary>
public static class BlinkingMessageBox
{
    public static DialogResult Show(IWin32Window owner, string text, string caption = "",
        MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
    {
        if (owner != null && owner.Handle != IntPtr.Zero)
            LangUtilsWin.FlashTaskbarButton(owner.Handle);
        return MessageBox.Show(owner, text, caption, buttons, icon);
    }
}
