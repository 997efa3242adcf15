using MvvmCross.Platforms.Wpf.Views;

namespace TemplateDebugger;

public partial class App : MvxApplication
{
    /// <summary>The main window, once initialized, runs this setup for itself and then the app start.</summary>
    protected override void RegisterSetup() => this.RegisterSetupType<Setup>();
}
