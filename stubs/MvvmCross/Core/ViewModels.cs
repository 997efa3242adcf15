// Stand-in for MvvmCross.ViewModels: the view-model lifecycle interfaces, the loader that constructs a
// view model and runs its lifecycle, requests, app start, MvxNotifyTask and MvxObservableCollection.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using MvvmCross.IoC;
using MvvmCross.Navigation;

namespace MvvmCross.ViewModels
{
    /// <summary>Saved state or navigation parameters; the suite passes none.</summary>
    public interface IMvxBundle
    {
    }

    public interface IMvxViewModel
    {
        void ViewCreated();
        void ViewAppearing();
        void ViewAppeared();
        void ViewDisappearing();
        void ViewDisappeared();
        void ViewDestroy(bool viewFinishing = true);
        void Init(IMvxBundle? parameters);
        void Start();
        void Prepare();
        Task Initialize();
        MvxNotifyTask InitializeTask { get; set; }
    }

    public interface IMvxViewModel<in TParameter> : IMvxViewModel
    {
        void Prepare(TParameter parameter);
    }

    /// <summary>Watches a view model's Initialize task.</summary>
    public sealed class MvxNotifyTask
    {
        private MvxNotifyTask(Task task) => Task = task;

        public Task Task { get; }

        /// <summary>A synchronous throw of the action becomes a faulted task.</summary>
        public static MvxNotifyTask Create(Func<Task> asyncAction)
        {
            Task task;
            try
            {
                task = asyncAction();
            }
            catch (Exception ex)
            {
                task = System.Threading.Tasks.Task.FromException(ex);
            }
            return new MvxNotifyTask(task);
        }
    }

    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>Replaces the whole content, raising one Reset.</summary>
        public void SwitchTo(IEnumerable<T> items)
        {
            CheckReentrancy();
            Items.Clear();
            foreach (var item in items)
                Items.Add(item);
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    public class MvxViewModelRequest(Type viewModelType)
    {
        public Type ViewModelType { get; } = viewModelType;
    }

    /// <summary>A request that carries a view model already made.</summary>
    public class MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance) : MvxViewModelRequest(viewModelInstance.GetType())
    {
        public IMvxViewModel ViewModelInstance { get; } = viewModelInstance;
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle? savedState, object? navigationArgs);
        IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param);
    }

    /// <summary>
    /// Constructs the requested view model through the IoC provider (or takes the instance of an instance
    /// request) and runs Init, Start, Prepare, Prepare(parameter) and Initialize in that order. The suite
    /// passes no saved state or navigation arguments.
    /// </summary>
    public class MvxViewModelLoader(IMvxIoCProvider iocProvider) : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request, IMvxBundle? savedState, object? navigationArgs)
        {
            var viewModel = Create(request);
            RunLifecycle(viewModel, () => { });
            return viewModel;
        }

        public IMvxViewModel LoadViewModel<TParameter>(MvxViewModelRequest request, TParameter param)
        {
            var viewModel = Create(request);
            if (viewModel is not IMvxViewModel<TParameter> withParameter)
                throw new MvvmCross.Exceptions.MvxException($"{request.ViewModelType} does not take a {typeof(TParameter)} parameter");
            RunLifecycle(viewModel, () => withParameter.Prepare(param));
            return viewModel;
        }

        private IMvxViewModel Create(MvxViewModelRequest request)
            => request is MvxViewModelInstanceRequest instanceRequest
                ? instanceRequest.ViewModelInstance
                : (IMvxViewModel)iocProvider.IoCConstruct(request.ViewModelType);

        private static void RunLifecycle(IMvxViewModel viewModel, Action prepareWithParameter)
        {
            viewModel.Init(null);
            viewModel.Start();
            viewModel.Prepare();
            prepareWithParameter();
            viewModel.InitializeTask = MvxNotifyTask.Create(viewModel.Initialize);
        }
    }

    /// <summary>The application class a setup is made for; the setup calls Initialize once the IoC is ready.</summary>
    public interface IMvxApplication
    {
        void Initialize();
    }

    public interface IMvxAppStart
    {
        Task StartAsync(object? hint = null);
    }

    /// <summary>Starts the application by navigating to TViewModel.</summary>
    public class MvxAppStart<TViewModel>(IMvxNavigationService navigationService) : IMvxAppStart
        where TViewModel : IMvxViewModel
    {
        public Task StartAsync(object? hint = null) => navigationService.Navigate<TViewModel>();
    }

    /// <summary>Starts the application by navigating to TViewModel with the hint as its parameter.</summary>
    public class MvxAppStart<TViewModel, TParameter>(IMvxNavigationService navigationService) : IMvxAppStart
        where TViewModel : IMvxViewModel<TParameter>
    {
        public Task StartAsync(object? hint = null) => navigationService.Navigate<TViewModel, TParameter>((TParameter)hint!);
    }
}
