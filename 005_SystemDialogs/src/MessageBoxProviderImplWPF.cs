/*
 * Adapts the message box abstraction to WPF MessageBox. It translates the button set, icon and
 * default button into WPF values, shows the box with the provider's current window as owner if
 * there is one, and converts the WPF result back into a UserResponse. Unmapped enum values and
 * button/default pairs that don't fit throw ArgumentOutOfRangeException. A help file path, or a
 * None result, throws NotImplementedException.
 */
using System;
using System.Windows;

namespace SystemDialogs;

/// <summary>
/// The provider is optional; without one, or when it has no current window, the box is shown
/// without an owner.
/// </summary>
public class MessageBoxProviderImplWPF(IParentWindowProviderWPF? parentWindowProvider = null) : IMessageBoxProvider
{
    private readonly IParentWindowProviderWPF? _parentWindowProvider = parentWindowProvider;

    #region IMessageBoxProvider Members

    public UserResponse Show(string text, string? caption = null, UserResponseOption buttons = UserResponseOption.OK,
        MessageType icon = MessageType.None, MessageDefaultButton defaultButton = MessageDefaultButton.Button1,
        string? helpFilePath = null)
    {

        // Each button set maps to the WPF set with the same buttons in the same order; any other
        // value throws before anything is shown.
        var wpfButtons = buttons switch
        {
            UserResponseOption.OK => MessageBoxButton.OK,
            UserResponseOption.OKCancel => MessageBoxButton.OKCancel,
            UserResponseOption.YesNo => MessageBoxButton.YesNo,
            UserResponseOption.YesNoCancel => MessageBoxButton.YesNoCancel,
            UserResponseOption.CancelTryContinue => MessageBoxButton.CancelTryContinue,
            UserResponseOption.RetryCancel => MessageBoxButton.RetryCancel,
            UserResponseOption.AbortRetryIgnore => MessageBoxButton.AbortRetryIgnore,
            _ => throw new System.ArgumentOutOfRangeException(nameof(buttons), buttons, null)
        };

        // Warning is shown with the Exclamation image; any value not listed throws.
        var wpfIcon = icon switch
        {
            MessageType.None => MessageBoxImage.None,
            MessageType.Warning => MessageBoxImage.Exclamation,
            MessageType.Error => MessageBoxImage.Error,
            MessageType.Information => MessageBoxImage.Information,
            MessageType.Question => MessageBoxImage.Question,
            _ => throw new System.ArgumentOutOfRangeException(nameof(icon), icon, null)
        };

        // Validated before the help-path check, so an incompatible default button throws
        // ArgumentOutOfRangeException even when a help path is also passed.
        var wpfDefaultButton = GetWpfDefaultButton(buttons, defaultButton);

        if (helpFilePath is not null)
            throw new NotImplementedException("helpFilePath is not supported");

        // The owner is looked up on every call, not cached.
        var window = _parentWindowProvider?.CurrentWindow;
        var result = window is null
            ? MessageBox.Show(text, caption, wpfButtons, wpfIcon, wpfDefaultButton)
            : MessageBox.Show(window, text, caption, wpfButtons, wpfIcon, wpfDefaultButton);

        // Maps each WPF result back to the UserResponse of the same name. A None result throws
        // NotImplementedException, and any unlisted value throws ArgumentOutOfRangeException.
        return result switch
        {
            MessageBoxResult.OK => UserResponse.OK,
            MessageBoxResult.Cancel => UserResponse.Cancel,
            MessageBoxResult.Yes => UserResponse.Yes,
            MessageBoxResult.No => UserResponse.No,
            _ when result == MessageBoxResult.Abort => UserResponse.Abort,
            _ when result == MessageBoxResult.Retry => UserResponse.Retry,
            _ when result == MessageBoxResult.Ignore => UserResponse.Ignore,
            _ when result == MessageBoxResult.TryAgain => UserResponse.TryAgain,
            _ when result == MessageBoxResult.Continue => UserResponse.Continue,
            MessageBoxResult.None => throw new NotImplementedException(),
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    #endregion

    #region Support Methods

    /// <summary>
    /// ButtonN counts buttons from the left within the chosen set, so YesNoCancel with Button3
    /// gives Cancel and RetryCancel with Button1 gives Retry. Asking for a button the set doesn't
    /// have, such as Button3 with YesNo, throws.
    /// </summary>
    private static MessageBoxResult GetWpfDefaultButton(UserResponseOption buttons, MessageDefaultButton defaultButton)
    {
        switch (buttons)
        {
            // A single-button set only accepts Button1; any other value falls through to the next
            // case and throws.
            case UserResponseOption.OK when defaultButton == MessageDefaultButton.Button1:
                return MessageBoxResult.OK;
            case UserResponseOption.OK:
                throw new ArgumentOutOfRangeException(nameof(defaultButton), defaultButton,
                    $"{defaultButton} value is not compatible with {buttons} buttons set.");
            case UserResponseOption.OKCancel:
                return defaultButton switch
                {
                    MessageDefaultButton.Button1 => MessageBoxResult.OK,
                    MessageDefaultButton.Button2 => MessageBoxResult.Cancel,
                    _ => throw new ArgumentOutOfRangeException(nameof(defaultButton), defaultButton,
                        $"{defaultButton} value is not compatible with {buttons} buttons set.")
                };
            case UserResponseOption.YesNo:
                return defaultButton switch
                {
                    MessageDefaultButton.Button1 => MessageBoxResult.Yes,
                    MessageDefaultButton.Button2 => MessageBoxResult.No,
                    _ => throw new ArgumentOutOfRangeException(nameof(defaultButton), defaultButton,
                        $"{defaultButton} value is not compatible with {buttons} buttons set.")
                };
            case UserResponseOption.YesNoCancel:
                return defaultButton switch
                {
                    MessageDefaultButton.Button1 => MessageBoxResult.Yes,
                    MessageDefaultButton.Button2 => MessageBoxResult.No,
                    MessageDefaultButton.Button3 => MessageBoxResult.Cancel,
                    _ => throw new ArgumentOutOfRangeException(nameof(defaultButton), defaultButton,
                        $"{defaultButton} value is not compatible with {buttons} buttons set.")
                };
            // Button2 in this set selects TryAgain, matching the middle button.
            case UserResponseOption.CancelTryContinue:
                return defaultButton switch
                {
                    MessageDefaultButton.Button1 => MessageBoxResult.Cancel,
                    MessageDefaultButton.Button2 => MessageBoxResult.TryAgain,
                    MessageDefaultButton.Button3 => MessageBoxResult.Continue,
                    _ => throw new ArgumentOutOfRangeException(nameof(defaultButton), defaultButton,
                        $"{defaultButton} value is not compatible with {buttons} buttons set.")
                };
            case UserResponseOption.RetryCancel:
                return defaultButton switch
                {
                    MessageDefaultButton.Button1 => MessageBoxResult.Retry,
                    MessageDefaultButton.Button2 => MessageBoxResult.Cancel,
                    _ => throw new ArgumentOutOfRangeException(nameof(defaultButton), defaultButton,
                        $"{defaultButton} value is not compatible with {buttons} buttons set.")
                };
            case UserResponseOption.AbortRetryIgnore:
                return defaultButton switch
                {
                    MessageDefaultButton.Button1 => MessageBoxResult.Abort,
                    MessageDefaultButton.Button2 => MessageBoxResult.Retry,
                    MessageDefaultButton.Button3 => MessageBoxResult.Ignore,
                    _ => throw new ArgumentOutOfRangeException(nameof(defaultButton), defaultButton,
                        $"{defaultButton} value is not compatible with {buttons} buttons set.")
                };
            // Reached only by a button-set value that has no rule above; it throws rather than
            // picking a default.
            default:
                throw new ArgumentOutOfRangeException(nameof(buttons), buttons,
                    $"Default button handling is not implemented for {buttons} value.");
        }
    }

    #endregion
}
