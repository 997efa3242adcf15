// Stand-in for MvvmCross's binding context and fluent binding set: the context holds the data context
// bindings read; the set is the type a binding set is made as (no binding engine here).
using MvvmCross.Base;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext : IMvxDataConsumer
    {
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        public object? DataContext { get; set; }
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static void CreateBindingContext(this IMvxBindingContextOwner view)
            => view.BindingContext = new MvxBindingContext();

        public static MvxFluentBindingDescriptionSet<TOwningTarget, TSource> CreateBindingSet<TOwningTarget, TSource>(this TOwningTarget self)
            where TOwningTarget : class, IMvxBindingContextOwner
            => new();
    }
}

namespace MvvmCross.Views
{
    public interface IMvxView : IMvxDataConsumer
    {
        MvvmCross.ViewModels.IMvxViewModel ViewModel { get; set; }
    }

    public interface IMvxView<TViewModel> : IMvxView where TViewModel : class, MvvmCross.ViewModels.IMvxViewModel
    {
        new TViewModel ViewModel { get; set; }
    }
}

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object? value, Type targetType, object parameter, System.Globalization.CultureInfo culture);
    }
}

namespace MvvmCross.UI
{
    public interface IMvxNativeColor
    {
        object ToNative(System.Drawing.Color color);
    }
}

namespace MvvmCross.Plugin.Color
{
    /// <summary>Turns a System.Drawing.Color into the platform's colour through the registered IMvxNativeColor.</summary>
    public class MvxNativeColorValueConverter : MvvmCross.Converters.IMvxValueConverter
    {
        public object Convert(object? value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value is System.Drawing.Color color ? Mvx.IoCProvider!.Resolve<MvvmCross.UI.IMvxNativeColor>().ToNative(color) : null!;
    }
}
