/*
 * Attached property that scrolls a TextBox to its end whenever the attached value changes; the
 * value itself is never read.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfUtils {
    public static class TextBoxAttachedProperties {
        /// <summary>
        /// Typed as object so any bindable value can act as the trigger; setting a value equal to
        /// the current one raises no change and does not scroll.
        /// </summary>
        public static readonly DependencyProperty ScrollToBottomOnChangeProperty =
            DependencyProperty.RegisterAttached(
                "ScrollToBottomOnChange",
                typeof(object),
                typeof(TextBoxAttachedProperties),
                new PropertyMetadata(null, OnScrollToBottomOnChangeChanged));

        /// <summary>
        /// A target that is not a TextBox is ignored.
        /// </summary>
        private static void OnScrollToBottomOnChangeChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
            (dependencyObject as TextBox)?.ScrollToEnd();
        }

        public static void SetScrollToBottomOnChange(DependencyObject element, object value) {
            element.SetValue(ScrollToBottomOnChangeProperty, value);
        }

        public static object GetScrollToBottomOnChange(DependencyObject element) {
            return element.GetValue(ScrollToBottomOnChangeProperty);
        }
    }
}
