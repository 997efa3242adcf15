using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.CustomUI
{
    /// <summary>
    /// The colour range editor's value: hue ranges written as "strictLeft,fuzzyLeft,fuzzyRight,strictRight"
    /// separated by ';', numbers in invariant form.
    /// </summary>
    public static class ColorRangeEditorCommons
    {
        public static readonly CultureInfo FloatFormat = CultureInfo.InvariantCulture;

        /// <summary>
        /// An empty value gives one range over the whole hue circle.
        /// </summary>
        public static List<ColorRangeSliderState> ParseData(string value)
        {
            var states = (value ?? "")
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(range => range.Split(',').Select(x => float.Parse(x, NumberStyles.Float, FloatFormat)).ToArray())
                .Select(b => new ColorRangeSliderState(b[0], b[1], b[2], b[3]))
                .ToList();
            if (states.Count == 0)
                states.Add(new ColorRangeSliderState(0, 120, 240, 360));
            return states;
        }

        public static string SerializeValue(IEnumerable<ColorRangeSliderState> states)
        {
            return string.Join(";", states.Select(s => string.Join(",", s.Locations.Select(x => x.ToString(FloatFormat)))));
        }

        /// <summary>
        /// Full saturation between the fuzzy bounds, falling linearly to none at the strict bounds.
        /// </summary>
        public static double GetSaturation(float hue, ColorRangeSliderState state)
        {
            if (hue < state.StrictLeft || hue > state.StrictRight)
                return 0;
            if (hue < state.FuzzyLeft)
                return (hue - state.StrictLeft) / (state.FuzzyLeft - state.StrictLeft);
            if (hue > state.FuzzyRight)
                return (state.StrictRight - hue) / (state.StrictRight - state.FuzzyRight);
            return 1;
        }

        /// <summary>
        /// Ranges must not overlap: the message names the first two that do.
        /// </summary>
        public static bool ValidateIntersections(IList<ColorRangeSliderState> states, out string message)
        {
            for (int i = 0; i < states.Count; ++i)
            {
                for (int j = i + 1; j < states.Count; ++j)
                {
                    if (states[i].StrictLeft < states[j].StrictRight && states[j].StrictLeft < states[i].StrictRight)
                    {
                        message = string.Format(StringResources.ColorRangeEditor_RangesIntersectFmt, i, j);
                        return false;
                    }
                }
            }
            message = null;
            return true;
        }
    }
}
