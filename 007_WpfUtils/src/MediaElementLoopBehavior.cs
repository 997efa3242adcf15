/*
 * Makes a MediaElement loop by rewinding to the start and playing again each time the media ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace WpfUtils {
    public class MediaElementLoopBehavior : Behavior<MediaElement> {
        protected override void OnAttached() {
            base.OnAttached();

            // With a Manual unloaded behavior the element does not close its media when unloaded,
            // so a reloaded element keeps its source.
            AssociatedObject.UnloadedBehavior = MediaState.Manual;
            AssociatedObject.MediaEnded += OnMediaEnded;
        }

        protected override void OnDetaching() {
            AssociatedObject.MediaEnded -= OnMediaEnded;
            base.OnDetaching();
        }

        private void OnMediaEnded(object sender, RoutedEventArgs e) {
            MediaElement me = (MediaElement)sender;
            me.Position = TimeSpan.Zero; // 先頭に戻す
            me.Play();                   // 再生を継続
        }
    }
}
