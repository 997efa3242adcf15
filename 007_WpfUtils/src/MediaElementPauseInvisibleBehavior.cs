/*
 * Ties MediaElement playback to visibility: the element plays when it becomes visible and pauses,
 * if the media can pause, when it becomes hidden.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WpfUtils {
    public class MediaElementPauseInvisibleBehavior : Behavior<MediaElement> {
        protected override void OnAttached() {
            base.OnAttached();

            // A Manual loaded behavior is what lets Play and Pause be called from code instead of
            // the element starting playback by itself.
            AssociatedObject.LoadedBehavior = MediaState.Manual;
            AssociatedObject.IsVisibleChanged += OnIsVisibleChanged;
        }

        private void AssociatedObject_MediaOpened(object sender, RoutedEventArgs e) {
            if (AssociatedObject.IsVisible) {
                AssociatedObject.Play();
            }
        }

        /// <summary>
        /// Removes both handlers so a detached behavior no longer drives playback.
        /// </summary>
        protected override void OnDetaching() {
            AssociatedObject.IsVisibleChanged -= OnIsVisibleChanged;
            AssociatedObject.MediaOpened -= AssociatedObject_MediaOpened;
            base.OnDetaching();
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            // The handler runs only on changes, so an element that is already visible when the
            // behavior attaches does not start playing here.
            if (e.NewValue is bool isVisible && isVisible) {
                // 表示時に再生
                AssociatedObject.Play();
            } else {
                // 非表示時に一時停止
                if (AssociatedObject.CanPause) {
                    AssociatedObject.Pause();
                }
            }
        }
    }
}
