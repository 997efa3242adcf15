/*
 * Picks a ComboBox item template by where the item is shown: DropDownTemplate inside the open
 * list, and SelectedTemplate in the closed selection box.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfUtils {
    public class ComboBoxItemTemplateSelector : DataTemplateSelector {
        public DataTemplate SelectedTemplate { get; set; }
        public DataTemplate DropDownTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            // Inside the list, each item's container is templated by a ComboBoxItem; every other
            // container falls through to SelectedTemplate.
            if (((container as FrameworkElement)?.TemplatedParent as ComboBoxItem) is not null) {
                return DropDownTemplate;
            }
            return SelectedTemplate;
        }
    }
}
