/*
 * Abstract behavior that makes an element a file drop target and passes the dropped paths to a
 * command that a subclass chooses. On drag enter and drag over it reads the file list and asks
 * TryResolveOverride for a command and hint. It reports Copy or None from the command's CanExecute
 * and shows the hint in a tool tip near the pointer. On drop it resolves again from the same files
 * and executes the command with the path array. Drag leave, drop and detaching close the tool tip.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using System.Windows.Input;
using System.Collections.Generic;

namespace WpfUtils {
    /// <summary>
    /// Subclasses must implement TryResolveOverride and may override IsDropAllowed; T limits which
    /// element type the behavior attaches to.
    /// </summary>
    public abstract class FileDropBehavior<T> : Behavior<T> where T : FrameworkElement {
        public static readonly DependencyProperty FilesDroppedCommandProperty =
            DependencyProperty.Register(nameof(FilesDroppedCommand), typeof(ICommand), typeof(FileDropBehavior<T>), new PropertyMetadata(null));

        public ICommand? FilesDroppedCommand {
            get => (ICommand?)GetValue(FilesDroppedCommandProperty);
            set => SetValue(FilesDroppedCommandProperty, value);
        }

        /// <summary>
        /// Both fields are set together by EnsureToolTip on the first hint and stay null until
        /// then, which is why HideToolTip checks for null.
        /// </summary>
        private ToolTip? toolTip;
        private FileDropAdornerView? view;

        protected override void OnAttached() {
            base.OnAttached();
            // Without AllowDrop the element raises none of the drag and drop events below.
            AssociatedObject.AllowDrop = true;
            // Enter and over share one handler, so the effect and hint are worked out again on
            // every pointer move, not only on entry.
            AssociatedObject.DragEnter += OnDragOver;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
            AssociatedObject.Drop += OnDrop;
        }

        protected override void OnDetaching() {
            AssociatedObject.DragEnter -= OnDragOver;
            AssociatedObject.DragOver -= OnDragOver;
            AssociatedObject.DragLeave -= OnDragLeave;
            AssociatedObject.Drop -= OnDrop;
            // Closes a tool tip that may still be open if the behavior is removed during a drag.
            HideToolTip();
            base.OnDetaching();
        }

        /// <summary>
        /// The default accepts every drag; it is checked before any data is read, both while
        /// hovering and on drop.
        /// </summary>
        protected virtual bool IsDropAllowed(DragEventArgs e) => true;

        // ドロップ項目を解釈して、システムの動作を決める
        protected abstract bool TryResolveOverride(
            DragEventArgs e,
            IReadOnlyList<string> files,
            out ICommand? command,
            out DropHintContent hintContent);

        // 共通：判定失敗・files が null なら (null, null) を返す
        private (ICommand? Command, DropHintContent? Hint) Resolve(DragEventArgs e, IReadOnlyList<string>? files) {
            // When the data is not a string array, files is null and the subclass is skipped, so
            // overrides always receive a non-null list.
            if (files is not null && TryResolveOverride(e, files, out var cmd, out var hint)) {
                return (cmd, hint);
            }
            return (null, null);
        }

        // DragEnter / DragOver
        private void OnDragOver(object sender, DragEventArgs e) {
            if (!IsDropAllowed(e) || !e.Data.GetDataPresent(DataFormats.FileDrop)) {
                HideToolTip();
                e.Effects = DragDropEffects.None;
                e.Handled = true;
                return;
            }

            var files = e.Data.GetData(DataFormats.FileDrop) as string[];
            var (cmd, hint) = Resolve(e, files);
            // The hover check passes null as the parameter; no command, or a false CanExecute,
            // gives no drop effect.
            var canHandle = cmd?.CanExecute(null) ?? false;

            // Handled is set on both paths, so the effect chosen here stays with this element's
            // handler.
            e.Effects = canHandle ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;

            // A hint shows only when the drop would be accepted and has primary text or an icon;
            // in every other case an earlier tool tip is closed.
            if (canHandle && hint is not null && hint.HasContent) {
                ShowToolTip(e.GetPosition(AssociatedObject), hint);
            } else {
                HideToolTip();
            }
        }

        private void OnDragLeave(object sender, DragEventArgs e) {
            HideToolTip();
        }

        private void OnDrop(object sender, DragEventArgs e) {
            HideToolTip();

            if (!IsDropAllowed(e)) {
                return;
            }

            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) {
                return;
            }

            // Non-string-array data or an empty array ends the drop without marking the event
            // handled.
            if (e.Data.GetData(DataFormats.FileDrop) is not string[] files || files.Length == 0) {
                return;
            }

            // Resolves again from the dropped files; only the command is used here.
            var (cmd, _) = Resolve(e, files);
            // On drop, both CanExecute and Execute receive the dropped path array.
            if (cmd is not null && cmd.CanExecute(files)) {
                cmd.Execute(files);
            }

            // Reached for any non-empty file drop that passed the checks, whether or not the
            // command ran.
            e.Handled = true;
        }

        private void ShowToolTip(Point cursorPos, DropHintContent? hintContent) {
            if (hintContent is null || !hintContent.HasContent) {
                return;
            }

            EnsureToolTip();

            view!.SetBadge(hintContent.Icon);
            view.SetHintText(hintContent.PrimaryText, hintContent.Hint);

            // Offsets are the pointer position within the element plus 14 to the right and 10
            // down; a pointer at (100, 40) gives (114, 50).
            toolTip!.HorizontalOffset = cursorPos.X + 14;
            toolTip.VerticalOffset = cursorPos.Y + 10;
            toolTip.IsOpen = true;
        }

        private void HideToolTip() {
            if (toolTip is not null) {
                toolTip.IsOpen = false;
            }
        }

        private void EnsureToolTip() {
            if (toolTip is not null) {
                return;
            }

            // The view is created once, and SetBadge and SetHintText update it on every later
            // show.
            view = new FileDropAdornerView();

            // A null background and zero border and padding leave only the view's own look
            // visible.
            toolTip = new ToolTip() {
                Placement = System.Windows.Controls.Primitives.PlacementMode.MousePoint,
                PlacementTarget = AssociatedObject,
                HasDropShadow = true,
                Background = null,
                BorderThickness = new Thickness(0),
                Padding = new Thickness(0),
                Content = view,
            };
            // ControlzEx auto-move lets the open tool tip follow the pointer.
            ControlzEx.ToolTipAssist.SetAutoMove(toolTip, true);
        }
    }
}
