/*
 * Maps a boolean to visibility with true meaning hidden: true gives Collapsed, while false, null
 * or a non-boolean value gives Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WpfUtils {
    public class InvertedVisibilityConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            bool collapse = false;
            if (value is bool flag) {
                collapse = flag;
            } else if (value is Nullable<bool>) {
                bool? nullableFlag = (bool?)value;
                collapse = nullableFlag ?? false;
            }

            return (collapse ? Visibility.Collapsed : Visibility.Visible);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Converting back yields true for Collapsed or for a value that is not a Visibility,
            // and false for Visible or Hidden.
            return (value is not Visibility visibility || visibility == Visibility.Collapsed);
        }
    }
}
