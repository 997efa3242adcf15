namespace SystemDialogs;

/// <summary>
/// A message box whose text scrolls when it does not fit on the screen.
/// </summary>
public static class ScrollableMessageBox
{
    public static DialogResult Show(IWin32Window? owner, string text, string? caption = null,
        MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None,
        MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button1)
        => ScrollableMessageBoxForm.Show(owner, text, caption, buttons, icon, defaultButton);
}
