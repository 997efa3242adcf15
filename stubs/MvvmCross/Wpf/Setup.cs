// Stand-in for MvvmCross's WPF setup and presenter (MvvmCross.Platforms.Wpf.Core/Presenters): the setup
// that fills the IoC and runs the application's Initialize, the overridable parts that MvvmCrossExtras
// customises, a presenter that shows and closes windows, and the dispatcher onto the WPF thread.
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Wpf.Presenters;
using MvvmCross.Platforms.Wpf.Presenters.Attributes;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Wpf.Core
{
    public abstract class MvxWpfSetup
    {
        /// <summary>
        /// Makes the IoC provider with the loader, views container, presenter (for the root), navigation
        /// and main-thread dispatcher, then InitializeFirstChance, the application's Initialize and
        /// InitializeLastChance.
        /// </summary>
        public void Initialize(Dispatcher dispatcher, ContentControl root)
        {
            var ioc = MvxIoCProvider.Initialize();
            ioc.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxWpfViewDispatcher(dispatcher));
            ioc.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader(ioc));
            ioc.RegisterSingleton(CreateWpfViewsContainer());
            ioc.RegisterSingleton<IMvxViewPresenter>(CreateViewPresenter(root));
            ioc.RegisterSingleton<IMvxNavigationService>(ioc.IoCConstruct<MvxNavigationService>());
            InitializeFirstChance(ioc);
            CreateApp().Initialize();
            InitializeLastChance(ioc);
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
        }

        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
        }

        protected virtual IMvxWpfViewsContainer CreateWpfViewsContainer() => new MvxWpfViewsContainer();

        protected virtual IMvxWpfViewPresenter CreateViewPresenter(ContentControl root) => new MvxWpfViewPresenter(root);
    }

    public abstract class MvxWpfSetup<TApplication> : MvxWpfSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp() => new TApplication();
    }

    /// <summary>Runs actions on the WPF dispatcher's thread: at once when called there, else queued to it.</summary>
    public class MvxWpfViewDispatcher(Dispatcher dispatcher) : IMvxMainThreadAsyncDispatcher
    {
        private readonly MvxMainThreadAsyncDispatcher onThisThread = new();

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
            => dispatcher.CheckAccess()
                ? onThisThread.ExecuteOnMainThreadAsync(action, maskExceptions)
                : dispatcher.InvokeAsync(() => onThisThread.ExecuteOnMainThreadAsync(action, maskExceptions)).Task;
    }
}

namespace MvvmCross.Platforms.Wpf.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxWindowPresentationAttribute : Attribute
    {
        /// <summary>The window is shown with ShowDialog.</summary>
        public bool Modal { get; set; }
    }
}

namespace MvvmCross.Platforms.Wpf.Presenters
{
    public interface IMvxWpfViewPresenter : IMvxViewPresenter
    {
    }

    /// <summary>Shows elements in windows and keeps each window's stack of contents.</summary>
    public class MvxWpfViewPresenter : IMvxWpfViewPresenter
    {
        /// <summary>The root (main window) starts with an empty stack of contents.</summary>
        public MvxWpfViewPresenter(ContentControl root) => FrameworkElementsDictionary[root] = new Stack<FrameworkElement>();

        protected Dictionary<ContentControl, Stack<FrameworkElement>> FrameworkElementsDictionary { get; } = new();

        /// <summary>The registered views container makes the view; the view type's attribute says how to show it.</summary>
        public Task<bool> Show(MvxViewModelRequest request)
        {
            var element = Mvx.IoCProvider!.Resolve<IMvxWpfViewsContainer>().CreateView(request);
            return ShowWindow(element, element.GetType().GetCustomAttribute<MvxWindowPresentationAttribute>(), request);
        }

        /// <summary>Closes the window whose data context is the view model; false when none is open.</summary>
        public Task<bool> Close(IMvxViewModel viewModel)
        {
            var window = FrameworkElementsDictionary.Keys.OfType<Window>().FirstOrDefault(w => w.DataContext == viewModel);
            window?.Close();
            return Task.FromResult(window != null);
        }

        protected virtual Task<bool> ShowWindow(FrameworkElement element, MvxWindowPresentationAttribute? attribute, MvxViewModelRequest request)
        {
            var window = element as Window ?? new Window { Content = element, DataContext = element.DataContext };
            FrameworkElementsDictionary[window] = new Stack<FrameworkElement>();
            window.Closed += (_, _) => FrameworkElementsDictionary.Remove(window);
            if (attribute?.Modal == true)
                window.ShowDialog();
            else
                window.Show();
            return Task.FromResult(true);
        }
    }
}

namespace MvvmCross.Platforms.Wpf.Binding
{
    public static class MvxDesignTimeChecker
    {
        /// <summary>Design-time set-up for the designer; no designer runs with this stand-in.</summary>
        public static void Check()
        {
        }
    }
}

namespace MvvmCross.Platforms.Wpf.Converters
{
    /// <summary>A WPF IValueConverter over an MvvmCross value converter.</summary>
    public class MvxNativeValueConverter<T> : IValueConverter where T : MvvmCross.Converters.IMvxValueConverter, new()
    {
        private readonly T wrapped = new();

        public virtual object Convert(object? value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => wrapped.Convert(value, targetType, parameter, culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => DependencyProperty.UnsetValue;
    }
}
