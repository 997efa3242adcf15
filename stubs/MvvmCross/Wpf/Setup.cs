// Stand-in for MvvmCross's WPF setup and presenter (MvvmCross.Platforms.Wpf.Core/Presenters): the
// overridable parts that MvvmCrossExtras customises, and a presenter that shows windows.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MvvmCross.IoC;
using MvvmCross.Platforms.Wpf.Presenters;
using MvvmCross.Platforms.Wpf.Presenters.Attributes;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Wpf.Core
{
    public abstract class MvxWpfSetup
    {
        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
        }

        protected virtual IMvxWpfViewsContainer CreateWpfViewsContainer() => new MvxWpfViewsContainer();

        protected virtual IMvxWpfViewPresenter CreateViewPresenter(ContentControl root) => new MvxWpfViewPresenter(root);
    }

    public abstract class MvxWpfSetup<TApplication> : MvxWpfSetup where TApplication : class, IMvxApplication, new()
    {
    }
}

namespace MvvmCross.Platforms.Wpf.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxWindowPresentationAttribute : Attribute
    {
    }
}

namespace MvvmCross.Platforms.Wpf.Presenters
{
    public interface IMvxWpfViewPresenter
    {
    }

    /// <summary>Shows elements in windows and keeps each window's stack of contents.</summary>
    public class MvxWpfViewPresenter(ContentControl root) : IMvxWpfViewPresenter
    {
        protected ContentControl Root { get; } = root;

        protected Dictionary<ContentControl, Stack<FrameworkElement>> FrameworkElementsDictionary { get; } = new();

        protected virtual Task<bool> ShowWindow(FrameworkElement element, MvxWindowPresentationAttribute? attribute, MvxViewModelRequest request)
        {
            var window = element as Window ?? new Window { Content = element };
            FrameworkElementsDictionary[window] = new Stack<FrameworkElement>();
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
