namespace ControlLibrary.Utils.Shapes;

/// <summary>
/// Placement rules for points on a line (the slider's nubs): each other point blocks the values
/// closer to it than the minimum distance.
/// </summary>
public static class Commons
{
    public enum MoveDirection
    {
        NONE,
        LEFT,
        RIGHT
    }

    public struct Range(float start, float end)
    {
        public float Start = start;
        public float End = end;
    }

    /// <summary>
    /// The open ranges (value - distance, value + distance) around every value, overlapping ones
    /// joined, in ascending order.
    /// </summary>
    public static List<Range> CalculateBlockedArea(IEnumerable<float> values, float minimumDistance)
    {
        var result = new List<Range>();
        foreach (var value in values.OrderBy(x => x))
        {
            if (result.Count > 0 && value - minimumDistance <= result[result.Count - 1].End)
            {
                var last = result[result.Count - 1];
                last.End = Math.Max(last.End, value + minimumDistance);
                result[result.Count - 1] = last;
            }
            else
            {
                result.Add(new Range(value - minimumDistance, value + minimumDistance));
            }
        }
        return result;
    }

    /// <summary>
    /// The location clamped to 0..maxValue and moved out of any blocked range: to the edge the
    /// move goes towards (LEFT: start, RIGHT: end), or with NONE to the nearer edge. An edge past
    /// either end of the line gives way to the other edge; when both lie outside, the location is
    /// kept.
    /// </summary>
    public static float FindClosestUnblockedLocation(List<Range> blocked, float location, float maxValue, MoveDirection moveDirection)
    {
        location = Math.Max(0, Math.Min(maxValue, location));
        foreach (var range in blocked)
        {
            if (location <= range.Start || location >= range.End)
            {
                continue;
            }
            bool startFits = range.Start >= 0;
            bool endFits = range.End <= maxValue;
            bool toStart = moveDirection switch
            {
                MoveDirection.LEFT => startFits || !endFits,
                MoveDirection.RIGHT => !endFits && startFits,
                _ => startFits && (!endFits || location - range.Start <= range.End - location)
            };
            if (toStart ? startFits : endFits)
            {
                return toStart ? range.Start : range.End;
            }
            return location;
        }
        return location;
    }
}
