using System;
using System.Windows;
using System.Windows.Controls.Ribbon;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.ViewModels;

namespace MvvmCrossExtras.WPF.Views;

/// <summary>
/// Mvx version of RibbonWindow
/// </summary>
public class MvxRibbonWindow :
    RibbonWindow,
    IMvxWindow,
    IDisposable
{
	/// <summary>
	/// Gets or sets the view model.
	/// </summary>
	/// <value>The view model.</value>
	public IMvxViewModel ViewModel
	{
		get
		{
			return _viewModel;
		}
		set
		{
			_viewModel = value;
			DataContext = value;
			// Reading BindingContext may create it lazily, so its data context is kept in sync
			// with DataContext.
			BindingContext.DataContext = value;
		}
	}

	/// <summary>
	/// Gets or sets the identifier.
	/// </summary>
	/// <value>The identifier.</value>
	public string Identifier
	{
		get;
		set;
	}

	/// <summary>
	/// Gets or sets the BindingContext
	/// </summary>
	public IMvxBindingContext BindingContext
	{
		get
		{
			// When no IoC provider exists yet, null is returned and creation is retried on the
			// next read.
			if (_bindingContext is null)
			{
				if (Mvx.IoCProvider != null)
				{
					this.CreateBindingContext();
				}
			}
			return _bindingContext;
		}
		set
		{
			_bindingContext = value;
		}
	}

	public MvxRibbonWindow()
	{
		Closed += MvxRibbonWindow_Closed;
		Unloaded += MvxRibbonWindow_Unloaded;
		Loaded += MvxRibbonWindow_Loaded;
		Initialized += MvxRibbonWindow_Initialized;
		StateChanged += OnStateChanged;
	}

	#region RootMargin Dependency Property

	public static readonly DependencyProperty RootMarginProperty = DependencyProperty.Register(nameof(RootMargin), typeof(Thickness), typeof(MvxRibbonWindow), new PropertyMetadata(new Thickness(0.0)));
	private static readonly Thickness ZeroMargin = new(0);

	public Thickness RootMargin
	{
		get => (Thickness)GetValue(RootMarginProperty);
		set => SetValue(RootMarginProperty, value);
	}

	public Thickness MaximizedMargin
	{
		get
		{
			// Computed once from the system frame thickness and then cached for the life of the
			// window. Each side gets Left+Right, for example 8+8=16.
			if (maximizedMargin == null)
			{
				maximizedMargin = Compute();
				return maximizedMargin.Value;
			}

			return maximizedMargin.Value;

			static Thickness Compute()
			{
				var frameThickness = SystemParameters.WindowNonClientFrameThickness;
				return new Thickness(frameThickness.Left + frameThickness.Right);
			}
		}
	}

	/// <inheritdoc />
	object? IMvxDataConsumer.DataContext
	{
		get => DataContext;
		set => DataContext = value;
	}

	#endregion

	#region Implementation details

	private bool _unloaded;
	private IMvxViewModel? _viewModel;
	private IMvxBindingContext? _bindingContext;

	private Thickness? maximizedMargin;

	private void OnStateChanged(object sender, EventArgs e)
	{
		// Maximized windows extend past the screen edge by the frame, so the root is inset. Any
		// other state resets the margin to zero.
		RootMargin = WindowState == WindowState.Maximized ? MaximizedMargin : ZeroMargin;
	}

	private void MvxRibbonWindow_Initialized(object sender, EventArgs e)
	{
		// Only the main window signals application initialization, and only when the application
		// is an MvxApplication.
		if (this == Application.Current.MainWindow)
		{
			(Application.Current as MvxApplication)?.ApplicationInitialized();
		}
	}

	private void MvxRibbonWindow_Closed(object sender, EventArgs e)
	{
		// Both Closed and Unloaded lead here, and the _unloaded flag keeps destroy callbacks to a
		// single run.
		Unload();
	}

	private void MvxRibbonWindow_Unloaded(object sender, RoutedEventArgs e)
	{
		Unload();
	}

	private void MvxRibbonWindow_Loaded(object sender, RoutedEventArgs e)
	{
		// Loaded can fire again after the window is reloaded, so the appearing callbacks may
		// repeat.
		ViewModel?.ViewAppearing();
		ViewModel?.ViewAppeared();
	}

	private void Unload()
	{
		if (!_unloaded)
		{
			ViewModel?.ViewDisappearing();
			ViewModel?.ViewDisappeared();
			ViewModel?.ViewDestroy();
			_unloaded = true;
		}
	}

	/// <summary>
	/// Cleans up any resources being used.
	/// </summary>
	public void Dispose()
	{
		// Do not change this code. Put cleanup code in Dispose(bool disposing).
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Finalizer that calls Dispose. This is backup in case the consumer did not call Dispose.
	/// </summary>
	~MvxRibbonWindow()
	{
		Dispose(false);
	}

	/// <summary>
	/// Cleans up any resources being used. <see cref="System.IDisposable.Dispose"/>
	/// </summary>
	/// <param name="disposing"></param>
	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Initialized is not unsubscribed here. The finalizer path skips all of these because
			// the handlers belong to this window.
			Unloaded -= MvxRibbonWindow_Unloaded;
			Loaded -= MvxRibbonWindow_Loaded;
			Closed -= MvxRibbonWindow_Closed;
			StateChanged -= OnStateChanged;
		}
	}

	#endregion
}
