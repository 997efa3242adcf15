namespace SystemDialogs;

/// <summary>
/// Gives the window that dialogs are shown over; null shows them unowned.
/// </summary>
public interface IParentWindowProviderWinForms
{
    IWin32Window? CurrentWindow { get; }
}
