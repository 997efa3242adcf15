/*
 * Event data carrying a colour range slider's new state, which is its four hue bounds.
 */
using System;

namespace PhotoTestTool2.CustomUI
{
    public class ColorRangeSliderStateChangedEventArgs : EventArgs
    {
        public ColorRangeSliderStateChangedEventArgs(ColorRangeSliderState state)
        {
            State = state;
        }

        public ColorRangeSliderState State { get; }
    }
}
