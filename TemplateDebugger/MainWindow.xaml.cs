using MvvmCross.Platforms.Wpf.Views;
using MvvmCrossExtras.WPF;

namespace TemplateDebugger;

public partial class MainWindow : MvxWindow
{
    /// <summary>Closing the window first awaits the view model's DisposeAsync (running steps stop, temporary files go).</summary>
    public MainWindow()
    {
        InitializeComponent();
        this.AttachDelayedCloseHelper();
    }
}
