/*
 * Hands out one fixed window as the parent for WinForms dialogs.
 */
namespace SystemDialogs;

class SimpleParentWindowProvider : IParentWindowProviderWinForms
{
    public SimpleParentWindowProvider(IWin32Window currentWindow)
    {
        CurrentWindow = currentWindow;
    }
    public IWin32Window CurrentWindow { get; }
}
