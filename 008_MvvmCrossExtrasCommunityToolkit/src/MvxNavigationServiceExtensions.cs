/*
 * Adds a fluent way to open a modal view model through IMvxNavigationService and await how it
 * closed. WithParameter wraps the service and a parameter in a ViewModelNavigator. Each Navigate
 * overload builds the matching modal input from that parameter and passes it to the navigation
 * call. After that call finishes, it awaits the modal until the target view model calls SetResult
 * on it.
 */
using System;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace MvvmCrossExtras.CommunityToolkit
{
	public static class MvxNavigationServiceExtensions
	{
		public static ViewModelNavigator<TParameter> WithParameter<TParameter>(
			this IMvxNavigationService navigationService,
			TParameter parameter)
		{
			ArgumentNullException.ThrowIfNull(navigationService);
			return new ViewModelNavigator<TParameter>(navigationService, parameter);
		}
	}

	public sealed class ViewModelNavigator<TParameter>
	{
		private readonly IMvxNavigationService navigationService;
		private TParameter? parameter;
		
		public ViewModelNavigator(IMvxNavigationService navigationService, TParameter parameter)
		{
			this.parameter = parameter;
			this.navigationService = navigationService
				?? throw new ArgumentNullException(nameof(navigationService));
		}

		public async Task<ModalDialogOutput<TResult>> Navigate<TViewModel, TResult>()
			where TViewModel : IMvxViewModel<ModalDialogInput<TParameter, TResult>>
		{
			// The discard drops the builder's duplicate reference, because the returned instance
			// is the one passed on and awaited.
			var modal = ModalDialogInput
				.Create(parameter)
				.WithResult<TResult>(out _);

			await navigationService
				.Navigate<TViewModel, ModalDialogInput<TParameter, TResult>>(modal);

			// The outcome comes from the modal, not from the navigation call. This await ends only
			// when SetResult is called on the modal.
			return await modal;
		}
		
		public async Task<ModalDialogOutput> Navigate<TViewModel>()
			where TViewModel : IMvxViewModel<ModalDialogInputOnly<TParameter>>
		{
			var modal = ModalDialogInput
				.Create(parameter)
				.WithNoResult(out _);

			await navigationService
				.Navigate<TViewModel, ModalDialogInputOnly<TParameter>>(modal);

			return await modal;
		}
		
		/// <summary>
		/// Navigates to the given view model instance rather than to one created from the type.
		/// </summary>
		public async Task<ModalDialogOutput> Navigate<TViewModel>(
			TViewModel vm
		) where TViewModel :
			IMvxViewModel<ModalDialogInputOnly<TParameter>>
		{
			var modal = ModalDialogInput
				.Create(parameter)
				.WithNoResult(out _);

			await navigationService
				.Navigate(vm, modal);

			return await modal;
		}
	}
}
