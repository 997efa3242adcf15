namespace SystemDialogs;

/// <summary>
/// Shows message boxes over the provider's current window. A help file needs the system message box,
/// which has the Help button; every other box is the scrollable one.
/// </summary>
public class MessageBoxProviderImpl : IMessageBoxProvider, IDisposable
{
    private readonly IParentWindowProviderWinForms parentProvider;

    public MessageBoxProviderImpl(IParentWindowProviderWinForms parentProvider)
    {
        this.parentProvider = parentProvider;
    }

    public MessageBoxProviderImpl(IWin32Window parentWindow)
        : this(new SimpleParentWindowProvider(parentWindow))
    { }

    /// <summary>Holds nothing of its own to release; the forms that own one dispose it with themselves.</summary>
    public void Dispose()
    {
    }

    public UserResponse Show(string text, string? caption = null, UserResponseOption buttons = UserResponseOption.OK,
        MessageType icon = MessageType.None, MessageDefaultButton defaultButton = MessageDefaultButton.Button1,
        string? helpFilePath = null)
    {
        IWin32Window? owner = parentProvider.CurrentWindow;
        // The three enums share WinForms' values.
        var winButtons = (MessageBoxButtons)buttons;
        var winIcon = (MessageBoxIcon)icon;
        var winDefault = (MessageBoxDefaultButton)defaultButton;
        DialogResult result = helpFilePath is null
            ? ScrollableMessageBox.Show(owner, text, caption, winButtons, winIcon, winDefault)
            : MessageBox.Show(owner, text, caption, winButtons, winIcon, winDefault, 0, helpFilePath);
        return result.ToUserResponse();
    }
}
