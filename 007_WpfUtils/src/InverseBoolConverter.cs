/*
 * Converter that negates a boolean binding in both directions, since the conversion back applies
 * the same negation.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WpfUtils {
    public class InverseBoolConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Any value that is not a bool, including null, throws rather than converting.
            if (value is not bool b) {
                throw new InvalidOperationException("The target must be a boolean");
            }
            return (!b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
