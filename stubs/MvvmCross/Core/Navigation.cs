// Stand-in for MvvmCross.Navigation: the navigation service loads a view model, has the registered view
// presenter show and close its view, or with no presenter plays the part of its view itself (created,
// appearing, appeared; disappearing, disappeared, destroyed on Close), and awaits its Initialize.
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    /// <summary>Shows the view of a view-model request and closes the view of a view model.</summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> Close(IMvxViewModel viewModel);
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;
        Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param);
        Task<bool> Close(IMvxViewModel viewModel);
    }

    public class MvxNavigationService(IMvxViewModelLoader viewModelLoader, IMvxViewPresenter? viewPresenter = null) : IMvxNavigationService
    {
        private readonly List<IMvxViewModel> open = new();

        public Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel
            => Show(viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(TViewModel)), null, null));

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
            => Show(viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(TViewModel)), param));

        public Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param)
            => Show(viewModelLoader.LoadViewModel(new MvxViewModelInstanceRequest(viewModel), param));

        private async Task<bool> Show(IMvxViewModel viewModel)
        {
            lock (open)
                open.Add(viewModel);
            if (viewPresenter != null)
                await viewPresenter.Show(new MvxViewModelInstanceRequest(viewModel));
            else
            {
                viewModel.ViewCreated();
                viewModel.ViewAppearing();
                viewModel.ViewAppeared();
            }
            await viewModel.InitializeTask.Task;
            return true;
        }

        /// <summary>False when the view model is not open.</summary>
        public Task<bool> Close(IMvxViewModel viewModel)
        {
            lock (open)
            {
                if (!open.Remove(viewModel))
                    return Task.FromResult(false);
            }
            if (viewPresenter != null)
                return viewPresenter.Close(viewModel);
            viewModel.ViewDisappearing();
            viewModel.ViewDisappeared();
            viewModel.ViewDestroy(true);
            return Task.FromResult(true);
        }
    }
}
