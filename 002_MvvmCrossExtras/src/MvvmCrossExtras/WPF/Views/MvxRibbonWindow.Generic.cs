using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCrossExtras.WPF.Views;

/// <summary>
/// Window base class that stores view model.
/// </summary>
/// <typeparam name="TViewModel"></typeparam>
public class MvxRibbonWindow<TViewModel>
    : MvxRibbonWindow,
    IMvxWpfView<TViewModel>
    where TViewModel : class, IMvxViewModel
{
	/// <summary>
	/// Gets or sets the view model.
	/// </summary>
	/// <value>The view model.</value>
	public new TViewModel ViewModel
	{
		get
		{
			// Casts the stored base view model, and throws if it was set to another type through
			// the base property.
			return (TViewModel)base.ViewModel;
		}
		set
		{
			base.ViewModel = value;
		}
	}

	/// <inheritdoc />
	object? IMvxDataConsumer.DataContext
	{
		get => DataContext;
		set => DataContext = value;
	}

	/// <summary>
	/// Creates a binding set for this window
	/// </summary>
	/// <returns></returns>
	public MvxFluentBindingDescriptionSet<IMvxWpfView<TViewModel>, TViewModel> CreateBindingSet()
	{
		// Binds against the generic view interface so that binding expressions see TViewModel
		// members.
		return this.CreateBindingSet<IMvxWpfView<TViewModel>, TViewModel>();
	}
}
