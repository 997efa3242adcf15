/*
 * Supplies the window dialogs use as owner, or null for none.
 */
using System.Windows;

namespace SystemDialogs;

public interface IParentWindowProviderWPF
{
    Window? CurrentWindow { get; }
}
