/*
 * Builds the WinForms user interaction provider either from given services or from a parent
 * window. In the parent-window case it creates its own message box, file selection and explorer
 * services, and only those self-made services are disposed.
 */
namespace SystemDialogs;

public class UserInteractionProviderWinForms : UserInteractionProvider, IDisposable
{
    private readonly bool ownsServices;

    public UserInteractionProviderWinForms(
        IMessageBoxProvider msgBoxProvider,
        IFileSelectionService fileSelectionService,
        IShowInExplorer showInExplorer)
        : base(msgBoxProvider, fileSelectionService, showInExplorer)
    { }

    public UserInteractionProviderWinForms(IParentWindowProviderWinForms parentProvider)
        : this(new MessageBoxProviderImpl(parentProvider),
                             new FileSelectionServiceWinForms(parentProvider),
                             new ShowInExplorerImpl())
    {
        // Set only in this constructor. The window-based constructor chains through here, so it
        // owns its services too.
        ownsServices = true;
    }

    public UserInteractionProviderWinForms(IWin32Window parentWindow)
        : this(new SimpleParentWindowProvider(parentWindow))
    { }

    // IDisposable
    public void Dispose()
    {
        if (ownsServices)
        {
            // Only the services that implement IDisposable are disposed; injected ones are left to
            // their owner.
            new object?[] { msgBoxProvider, fileSelectionService, showInExplorerImpl }
                .OfType<IDisposable>()
                .ToList()
                .ForEach(x => x.Dispose());
        }
        GC.SuppressFinalize(this);
    }
}
