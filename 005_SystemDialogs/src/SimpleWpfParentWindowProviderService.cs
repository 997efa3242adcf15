/*
 * Looks up the owner on every read as the last active window of the current Application, or null
 * when none is active.
 */
using System.Linq;
using System.Windows;

namespace SystemDialogs;

public class SimpleWpfParentWindowProviderService : IParentWindowProviderWPF
{
    public Window? CurrentWindow => Application.Current.Windows.OfType<Window>().LastOrDefault(x => x.IsActive);
}
