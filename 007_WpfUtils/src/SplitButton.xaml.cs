/*
 * UserControl that pairs a main command button with a toggle that opens a context menu below it.
 * Its dependency properties hold the content, command and parameter, separate enabled flags and
 * the menu. When the toggle is checked, the menu opens under it. When that menu closes, a Closed
 * handler unchecks the toggle, so the next click opens it again. That handler is moved onto each
 * new menu whenever DropDownContent changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WpfUtils {
    public partial class SplitButton : UserControl {
        public SplitButton() {
            InitializeComponent();
        }

        /// <summary>
        /// ButtonContent, Command and CommandParameter register no metadata, so each defaults to
        /// null.
        /// </summary>
        public static readonly DependencyProperty ButtonContentProperty =
            DependencyProperty.Register(nameof(ButtonContent), typeof(object), typeof(SplitButton));
        public object ButtonContent {
            get => GetValue(ButtonContentProperty);
            set => SetValue(ButtonContentProperty, value);
        }
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(SplitButton));
        public ICommand? Command {
            get => (ICommand?)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(SplitButton));
        public object? CommandParameter {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
        /// <summary>
        /// Both enabled flags default to true, so each half is usable until a binding sets
        /// otherwise.
        /// </summary>
        public static readonly DependencyProperty IsMainButtonEnabledProperty =
            DependencyProperty.Register(nameof(IsMainButtonEnabled), typeof(bool), typeof(SplitButton),
                new PropertyMetadata(true));
        public bool IsMainButtonEnabled {
            get => (bool)GetValue(IsMainButtonEnabledProperty);
            set => SetValue(IsMainButtonEnabledProperty, value);
        }
        public static readonly DependencyProperty IsDropDownButtonEnabledProperty =
            DependencyProperty.Register(nameof(IsDropDownButtonEnabled), typeof(bool), typeof(SplitButton),
                new PropertyMetadata(true));
        public bool IsDropDownButtonEnabled {
            get => (bool)GetValue(IsDropDownButtonEnabledProperty);
            set => SetValue(IsDropDownButtonEnabledProperty, value);
        }
        public static readonly DependencyProperty DropDownContentProperty =
            DependencyProperty.Register(nameof(DropDownContent), typeof(ContextMenu), typeof(SplitButton),
            new PropertyMetadata(null, OnDropDownContentChanged));
        public ContextMenu? DropDownContent {
            get => (ContextMenu?)GetValue(DropDownContentProperty);
            set => SetValue(DropDownContentProperty, value);
        }
        /// <summary>
        /// Moves the Closed subscription from the old menu to the new one, so a replaced menu no
        /// longer unchecks this toggle and setting null leaves no menu subscribed.
        /// </summary>
        private static void OnDropDownContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var instance = (SplitButton)d;
            if (e.OldValue is ContextMenu oldMenu) {
                oldMenu.Closed -= instance.DropdownMenu_Closed;
            }
            if (e.NewValue is ContextMenu newMenu) {
                newMenu.Closed += instance.DropdownMenu_Closed;
            }
        }

        private void DropdownToggle_Checked(object sender, RoutedEventArgs e) {
            // With no menu set, nothing opens and the toggle stays checked, because only a menu's
            // Closed event unchecks it.
            if (DropDownContent is { } menu) {
                // メニュー自身DataContextを親ControlのDataContextと同じものにする。
                menu.PlacementTarget = DropdownToggle;
                // Bottom placement against the toggle puts the menu directly under the toggle.
                menu.Placement = PlacementMode.Bottom;
                menu.DataContext = DataContext;
                menu.IsOpen = true;
            }
        }

        private void DropdownMenu_Closed(object sender, RoutedEventArgs e) {
            // Resetting the toggle means the next click raises Checked again and reopens the menu.
            DropdownToggle.IsChecked = false;
        }
    }
}
