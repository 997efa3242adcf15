// Stand-in for MvvmCross's WPF views (MvvmCross.Platforms.Wpf.Views): view interfaces, MvxWindow, the
// views container that makes the view for a view-model request, and the WPF MvxApplication.
using System.Windows;
using MvvmCross.Platforms.Wpf.Core;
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
    }

    /// <summary>
    /// A window with a view model: the main window starts the application once initialized; loading
    /// and closing the window run the view model's appearing and disappearing calls.
    /// </summary>
    public class MvxWindow : Window, IMvxWindow
    {
        private IMvxViewModel viewModel;

        public MvxWindow()
        {
            Initialized += (_, _) =>
            {
                if (this == Application.Current.MainWindow)
                    (Application.Current as MvxApplication)?.ApplicationInitialized();
            };
            Loaded += (_, _) =>
            {
                ViewModel?.ViewAppearing();
                ViewModel?.ViewAppeared();
            };
            Closed += (_, _) =>
            {
                ViewModel?.ViewDisappearing();
                ViewModel?.ViewDisappeared();
                ViewModel?.ViewDestroy();
            };
        }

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

    /// <summary>Makes the view registered for the request's view-model type and gives it the request's view model.</summary>
    public class MvxWpfViewsContainer : IMvxWpfViewsContainer
    {
        private readonly Dictionary<Type, Type> viewTypes = new();

        public void Add(Type viewModelType, Type viewType) => viewTypes[viewModelType] = viewType;

        public virtual FrameworkElement CreateView(MvxViewModelRequest request)
        {
            if (!viewTypes.TryGetValue(request.ViewModelType, out var viewType))
                throw new MvvmCross.Exceptions.MvxException($"No view registered for {request.ViewModelType}");
            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            if (view is IMvxWpfView wpfView && request is MvxViewModelInstanceRequest instanceRequest)
                wpfView.ViewModel = instanceRequest.ViewModelInstance;
            return view;
        }
    }

    /// <summary>The WPF application of an MvvmCross program: RegisterSetup names the setup type.</summary>
    public abstract class MvxApplication : Application
    {
        private Func<MvxWpfSetup>? createSetup;

        protected MvxApplication() => RegisterSetup();

        protected virtual void RegisterSetup()
        {
        }

        public void RegisterSetupType<TSetup>() where TSetup : MvxWpfSetup, new() => createSetup = () => new TSetup();

        /// <summary>Called by the main window once it is initialized: runs the setup for it, then the app start.</summary>
        public virtual async void ApplicationInitialized()
        {
            if (MainWindow == null || createSetup == null)
                return;
            createSetup().Initialize(Dispatcher, MainWindow);
            await Mvx.IoCProvider!.Resolve<IMvxAppStart>().StartAsync();
        }
    }
}
