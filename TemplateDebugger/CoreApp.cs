using MvvmCross;
using MvvmCross.ViewModels;
using TemplateDebugger.Core.ViewModel;

namespace TemplateDebugger;

/// <summary>The application starts with the debugger's view model, which the setup binds to the main window.</summary>
public class CoreApp : IMvxApplication
{
    public void Initialize()
        => Mvx.IoCProvider!.RegisterSingleton<IMvxAppStart>(Mvx.IoCProvider.IoCConstruct<MvxAppStart<TemplateDebuggerViewModel>>());
}
