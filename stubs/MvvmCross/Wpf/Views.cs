// Stand-in for MvvmCross's WPF views (MvvmCross.Platforms.Wpf.Views): view interfaces, MvxWindow, the
// views container that makes the view for a view-model request, and the WPF MvxApplication.
using System.Windows;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Wpf.Views
{
    public interface IMvxWpfView : IMvxView, IMvxBindingContextOwner
    {
    }

    public interface IMvxWpfView<TViewModel> : IMvxWpfView, IMvxView<TViewModel> where TViewModel : class, IMvxViewModel
    {
    }

    public interface IMvxWindow : IMvxWpfView
    {
        string Identifier { get; set; }
    }

    public class MvxWindow : Window, IMvxWindow
    {
        private IMvxViewModel viewModel;

        public IMvxViewModel ViewModel
        {
            get => viewModel;
            set
            {
                viewModel = value;
                DataContext = value;
                BindingContext.DataContext = value;
            }
        }

        public string Identifier { get; set; }

        public IMvxBindingContext BindingContext { get; set; } = new MvxBindingContext();

        object? MvvmCross.Base.IMvxDataConsumer.DataContext
        {
            get => DataContext;
            set => DataContext = value;
        }
    }

    public interface IMvxWpfViewsContainer
    {
        FrameworkElement CreateView(MvxViewModelRequest request);
    }

    /// <summary>Makes the view registered for the request's view-model type and gives it its view model.</summary>
    public class MvxWpfViewsContainer : IMvxWpfViewsContainer
    {
        private readonly Dictionary<Type, Type> viewTypes = new();

        public void Add(Type viewModelType, Type viewType) => viewTypes[viewModelType] = viewType;

        public virtual FrameworkElement CreateView(MvxViewModelRequest request)
        {
            if (!viewTypes.TryGetValue(request.ViewModelType, out var viewType))
                throw new MvvmCross.Exceptions.MvxException($"No view registered for {request.ViewModelType}");
            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            if (view is IMvxWpfView wpfView)
                wpfView.ViewModel = request is MvxViewModelInstanceRequest instanceRequest
                    ? instanceRequest.ViewModelInstance
                    : Mvx.IoCProvider!.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null, null);
            return view;
        }
    }

    /// <summary>The WPF application of an MvvmCross program.</summary>
    public abstract class MvxApplication : Application
    {
        /// <summary>Called by the main window once it is initialized; the suite's windows only signal it.</summary>
        public virtual void ApplicationInitialized()
        {
        }
    }
}
