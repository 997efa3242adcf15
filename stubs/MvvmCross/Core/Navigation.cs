// Stand-in for MvvmCross.Navigation: the navigation service loads a view model, plays the part of its
// view (created, appearing, appeared; disappearing, disappeared, destroyed on Close) and awaits its
// Initialize. No views are shown.
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;
        Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param);
        Task<bool> Close(IMvxViewModel viewModel);
    }

    public class MvxNavigationService(IMvxViewModelLoader viewModelLoader) : IMvxNavigationService
    {
        private readonly List<IMvxViewModel> open = new();

        public Task<bool> Navigate<TViewModel>() where TViewModel : IMvxViewModel
            => Show(viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(TViewModel)), null, null));

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
            => Show(viewModelLoader.LoadViewModel(new MvxViewModelRequest(typeof(TViewModel)), param, null));

        public Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param)
            => Show(viewModelLoader.LoadViewModel(new MvxViewModelInstanceRequest(viewModel), param, null));

        private async Task<bool> Show(IMvxViewModel viewModel)
        {
            lock (open)
                open.Add(viewModel);
            viewModel.ViewCreated();
            viewModel.ViewAppearing();
            viewModel.ViewAppeared();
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
            viewModel.ViewDisappearing();
            viewModel.ViewDisappeared();
            viewModel.ViewDestroy(true);
            return Task.FromResult(true);
        }
    }
}
