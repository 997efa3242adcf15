/*
 * Bases a view model on the toolkit's ObservableObject while meeting MvvmCross's IMvxViewModel
 * contract. Lifecycle and view-event members are empty virtual hooks. Init, ReloadState and
 * SaveState forward their bundles to protected overridable methods. InitializeTask raises
 * PropertyChanged when it is replaced. A CommandInvalidationHelper built with this instance
 * refreshes CanExecute on every public command property in one call.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using MvvmCross.ViewModels;

namespace MvvmCrossExtras.CommunityToolkit
{
	public abstract class MvxObservableObjectViewModel : ObservableObject, IMvxViewModel
	{
		private MvxNotifyTask initializeTask;
		private readonly CommandInvalidationHelper commandInvalidation;

		protected MvxObservableObjectViewModel()
		{
			// Passing this makes the helper reflect over the derived type's public properties.
			commandInvalidation = new CommandInvalidationHelper(this);
		}

		#region View events...
		public virtual void ViewCreated () { }
		public virtual void ViewAppearing () { }
		public virtual void ViewAppeared () { }
		public virtual void ViewDisappearing () { }
		public virtual void ViewDisappeared () { }
		public virtual void ViewDestroy (bool viewFinishing = true) { }
		#endregion

		#region Interface implementation...
		public void Init(IMvxBundle? parameters)
		{
			InitFromBundle(parameters);
		}

		public void ReloadState(IMvxBundle? state)
		{
			ReloadFromBundle(state);
		}

		public virtual void Start() {}

		public void SaveState(IMvxBundle state)
		{
			SaveStateToBundle(state);
		}

		protected virtual void InitFromBundle(IMvxBundle? parameters) {}
		protected virtual void ReloadFromBundle(IMvxBundle? state) {}
		protected virtual void SaveStateToBundle(IMvxBundle? bundle) { }
		public virtual void Prepare() {}
		/// <summary>
		/// Returns an already completed task, so derived classes need to override it only for
		/// asynchronous setup.
		/// </summary>
		public virtual Task Initialize() => Task.FromResult(true);
		/// <summary>
		/// Represents an asynchronous notification task that can be observed for completion or changes in its state.
		/// </summary>
		public MvxNotifyTask InitializeTask
		{
			get => initializeTask;
			set => SetProperty(ref initializeTask, value);
		}
		#endregion

		/// <summary>
		/// Notifying this command from outside refreshes the same commands as
		/// InvalidateCommandsCanExecute.
		/// </summary>
		public IRelayCommand InvalidateAllCommandsCommand => commandInvalidation.InvalidateAllCommandsCommand;

		protected virtual void InvalidateCommandsCanExecute()
		{
			commandInvalidation.InvalidateCommandsCanExecute();
		}
	}

	/// <summary>
	/// Derived classes must take their navigation parameter through Prepare(TParameter).
	/// </summary>
	public abstract class MvxObservableObjectViewModel<TParameter> : MvxObservableObjectViewModel, IMvxViewModel<TParameter>
	{
		public abstract void Prepare(TParameter parameter);
	}
}
