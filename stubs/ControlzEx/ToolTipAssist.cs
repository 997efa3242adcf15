// Stand-in for ControlzEx.ToolTipAssist: the AutoMove attached property makes an open tooltip follow
// the mouse over its placement target.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace ControlzEx
{
    public static class ToolTipAssist
    {
        public static readonly DependencyProperty AutoMoveProperty = DependencyProperty.RegisterAttached(
            "AutoMove", typeof(bool), typeof(ToolTipAssist), new PropertyMetadata(false, OnAutoMoveChanged));

        public static void SetAutoMove(ToolTip element, bool value) => element.SetValue(AutoMoveProperty, value);

        private static void OnAutoMoveChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var toolTip = (ToolTip)d;
            toolTip.Opened -= OnOpened;
            toolTip.Closed -= OnClosed;
            if ((bool)e.NewValue)
            {
                toolTip.Opened += OnOpened;
                toolTip.Closed += OnClosed;
            }
        }

        // The tooltip that follows the mouse over each target while open.
        private static readonly Dictionary<UIElement, ToolTip> Following = new();

        private static void OnOpened(object sender, RoutedEventArgs e)
        {
            var toolTip = (ToolTip)sender;
            if (toolTip.PlacementTarget is not UIElement target)
                return;
            Following[target] = toolTip;
            target.MouseMove += OnTargetMouseMove;
        }

        private static void OnClosed(object sender, RoutedEventArgs e)
        {
            var toolTip = (ToolTip)sender;
            if (toolTip.PlacementTarget is UIElement target && Following.Remove(target))
                target.MouseMove -= OnTargetMouseMove;
        }

        /// <summary>Places the tooltip just below and right of the mouse, relative to the target.</summary>
        private static void OnTargetMouseMove(object sender, MouseEventArgs e)
        {
            var target = (UIElement)sender;
            if (!Following.TryGetValue(target, out var toolTip))
                return;
            var position = e.GetPosition(target);
            toolTip.Placement = PlacementMode.Relative;
            toolTip.HorizontalOffset = position.X + 16;
            toolTip.VerticalOffset = position.Y + 16;
        }
    }
}
