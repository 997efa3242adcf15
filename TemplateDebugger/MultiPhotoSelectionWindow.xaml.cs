using MvvmCross.Platforms.Wpf.Presenters.Attributes;
using MvvmCross.Platforms.Wpf.Views;

namespace TemplateDebugger;

/// <summary>The photo list dialog that MultiPhotoCommand navigates to; shown modal over the main window.</summary>
[MvxWindowPresentation(Modal = true)]
public partial class MultiPhotoSelectionWindow : MvxWindow
{
    public MultiPhotoSelectionWindow() => InitializeComponent();
}
