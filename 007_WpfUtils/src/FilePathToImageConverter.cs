/*
 * Binding converter that loads an image from a local file path for an ImageSource target. It
 * returns UnsetValue for a null, empty, missing or unloadable path, so the binding uses its
 * fallback.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace WpfUtils {
    [ValueConversion(typeof(string), typeof(System.Windows.Media.ImageSource))]
    public class FilePathToImageConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (value is null) {
                return DependencyProperty.UnsetValue;
            }
            if (value.GetType() != typeof(string) || targetType != typeof(System.Windows.Media.ImageSource)) {
                return false;
            }
            string imageUri = value as string;
            // Only an existing file is tried. A relative path that passes this check makes new Uri
            // throw, and the catch below turns that into UnsetValue.
            if (String.IsNullOrEmpty(imageUri) || !File.Exists(imageUri)) {
                return DependencyProperty.UnsetValue;
            }
            BitmapImage imageSource = new BitmapImage();
            try {
                imageSource.BeginInit();
                imageSource.UriSource = new Uri(imageUri);
                // OnLoad reads the whole file during EndInit, so the file is not held open
                // afterwards and read errors surface inside the try.
                imageSource.CacheOption = BitmapCacheOption.OnLoad;
                imageSource.EndInit();
            } catch (Exception) {
                return DependencyProperty.UnsetValue;
            }
            return imageSource;
        }

        /// <summary>
        /// Turning an image back into a path is not supported; UnsetValue leaves the source
        /// unchanged.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return DependencyProperty.UnsetValue;
        }
    }
}
