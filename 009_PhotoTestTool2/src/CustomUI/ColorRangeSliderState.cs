using System.Collections.Generic;
using ControlLibrary.Slider;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// One hue range: its four bounds in the order of the colour range slider's nubs.
    /// </summary>
    public class ColorRangeSliderState : SliderState
    {
        public ColorRangeSliderState(SliderState state)
            : base(state.Locations)
        {
        }

        public ColorRangeSliderState(float strictLeft, float fuzzyLeft, float fuzzyRight, float strictRight)
            : base(new[] { strictLeft, fuzzyLeft, fuzzyRight, strictRight })
        {
        }

        public float StrictLeft => Locations[0];

        public float FuzzyLeft => Locations[1];

        public float FuzzyRight => Locations[2];

        public float StrictRight => Locations[3];
    }
}
