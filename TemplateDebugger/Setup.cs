using IOLib;
using MvvmCross.IoC;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.Plugin.Color.Platforms.Wpf;
using MvvmCross.UI;
using MvvmCrossExtras.WPF;
using SystemDialogs;
using TemplateDebugger.Core.ViewModel;

namespace TemplateDebugger;

/// <summary>
/// Binds TemplateDebuggerViewModel to the existing main window; registers the WPF dialogs, the resource
/// resolver and the colour conversion the view models and views take, and the photo selection window.
/// </summary>
public class Setup : MvxWpfAppWithMainWindowSetup<CoreApp, TemplateDebuggerViewModel>
{
    protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
    {
        base.InitializeFirstChance(iocProvider);
        iocProvider.RegisterSingleton<IParentWindowProviderWPF>(new SimpleWpfParentWindowProviderService());
        iocProvider.RegisterType<IFileSelectionService, FileSelectionService>();
        iocProvider.RegisterType<IMessageBoxProvider, MessageBoxProviderImplWPF>();
        iocProvider.RegisterType<IFileResourcesPathResolver, WinResolver>();
        iocProvider.RegisterSingleton<IMvxNativeColor>(new MvxWpfColor());
    }

    protected override IMvxWpfViewsContainer CreateWpfViewsContainer()
    {
        var container = (MvxWpfViewsContainer)base.CreateWpfViewsContainer();
        container.Add(typeof(MultiPhotoSelectionViewModel), typeof(MultiPhotoSelectionWindow));
        return container;
    }
}
