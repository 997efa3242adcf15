/*
 * Hands back the one window given to its constructor for its whole lifetime, never null.
 */
using System.Windows;

namespace SystemDialogs;

public class SimpleWpfParentWindowProvider : IParentWindowProviderWPF
{
    public SimpleWpfParentWindowProvider(Window currentWindow)
    {
        CurrentWindow = currentWindow;
    }

    public Window CurrentWindow { get; }
}
