/*
 * Wraps the MvvmCross native color value converter for WPF bindings; each Convert first calls
 * MvxDesignTimeChecker.Check, then hands the value to the base conversion unchanged.
 */
using System;
using System.Globalization;
using MvvmCross.Platforms.Wpf.Binding;
using MvvmCross.Platforms.Wpf.Converters;
using MvvmCross.Plugin.Color;

namespace MvvmCrossExtras.WPF.NativeConverters;

// Converts between a MvvmCross Color and a nativeColor.
public class NativeColorConverter : MvxNativeValueConverter<MvxNativeColorValueConverter>
{
    public override object Convert(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        MvxDesignTimeChecker.Check();
        return base.Convert(value, targetType, parameter, culture);
    }
}
