/*
 * Code-behind of the drop tool tip's view, filled by the drop behavior: it sets the badge image
 * and the two text lines, and collapses each part that has nothing to show.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfUtils {
    internal sealed partial class FileDropAdornerView : UserControl {
        public FileDropAdornerView() => InitializeComponent();

        public void SetBadge(ImageSource? source) {
            BadgeImage.Source = source;
            BadgeImage.Visibility = source is null ? Visibility.Collapsed : Visibility.Visible;
        }

        public void SetHintText(string primary, string hint) {
            PrimaryTextBlock.Text = primary;
            HintTextBlock.Text = hint;
            // The whole text panel collapses when the primary text is empty, even if a hint is
            // set.
            TextPanel.Visibility = string.IsNullOrEmpty(primary) ? Visibility.Collapsed : Visibility.Visible;
            HintTextBlock.Visibility = string.IsNullOrEmpty(hint) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
