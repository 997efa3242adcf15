/*
 * Extension methods that keep a scroll bar's range and value in step with content that is larger
 * than its viewport, and that turn scroll values into pixel offsets. UpdateVScrollBarSize and
 * UpdateHScrollBarSize derive the range from the size difference and reset and hide the bar when
 * little needs scrolling. Otherwise they call SetRange, which rescales the old value to the new
 * range and clamps it through SetValue. int.MinValue marks a bar that has been reset.
 */
using System.Windows.Forms;
using NotNull = System.Diagnostics.CodeAnalysis.NotNullAttribute;

namespace ControlLibrary;
public static class ScrollBarExtensions
{
    private const int UndefinedScrollValue = int.MinValue;

    public static void SetValue(
        [NotNull] this ScrollBar scrollBar, int i)
    {
        // Example: with Minimum 0 and Maximum 683, the sentinel becomes 341, and 900 is clamped to
        // 683 by the branches below.
        if (i == UndefinedScrollValue)
            i = scrollBar.Maximum / 2;

        if (i >= scrollBar.Minimum && i <= scrollBar.Maximum)
        {
            scrollBar.Value = i;
        }
        else if (i <= scrollBar.Minimum)
        {
            scrollBar.Value = scrollBar.Minimum;
        }
        else if (i >= scrollBar.Maximum)
        {
            scrollBar.Value = scrollBar.Maximum;
        }
    }

    public static void Reset(
        [NotNull] this ScrollBar scrollBar)
    {
        scrollBar.Minimum = UndefinedScrollValue;
        scrollBar.Maximum = UndefinedScrollValue;
        scrollBar.Value = UndefinedScrollValue;
        scrollBar.Visible = false;
    }

    public static void SetRange(
        [NotNull] this ScrollBar scrollBar, int max, bool recalcValue)
    {
        if (max < 0)
        {
            scrollBar.Reset();
            return;
        }

        // A bar still in the reset state has no real previous maximum, so the new one is used and
        // the value keeps its position one for one.
        var prevMax = scrollBar.Maximum == UndefinedScrollValue ? max : scrollBar.Maximum;

        if (recalcValue)
        {
            // The value is scaled before Minimum and Maximum change, so it comes from the old
            // range; for example, value 50 with old maximum 100 and new maximum 200 becomes 100.
            var newValue = RecalcScrollBarValueInternal(scrollBar.Value, prevMax, max);
            scrollBar.Minimum = 0;
            scrollBar.Maximum = max;
            scrollBar.SetValue(newValue);
        }
        else
        {
            scrollBar.Minimum = 0;
            scrollBar.Maximum = max;
        }
    }

    public static void UpdateVScrollBarSize(
        this VScrollBar scrollBar, Control content, Control viewPort, int border)
    {
        if (content == null ||
            viewPort == null ||
            scrollBar == null ||
            content.Size == Size.Empty ||
            viewPort.Size == Size.Empty)
        {
            if (scrollBar != null)
                scrollBar.Visible = false;
            return;
        }

        var atRight = scrollBar.Value == scrollBar.Maximum;
        var atLeft = scrollBar.Value == scrollBar.Minimum;

        // True only when Value equals both Minimum and Maximum, as after an earlier Reset.
        if (atRight && atRight == atLeft)
            scrollBar.Reset();

        // Example: content height 1000, viewport 400, border 50 and bar width 17 give 1000 - 400 +
        // 100 - 17 = 683; content height 300 gives -17, which is below 100, so the bar is reset
        // and hidden.
        border *= 2;
        var max = content.Height - viewPort.Height + border - scrollBar.Width;

        if (max < border)
        {
            scrollBar.Reset();
            return;
        }

        scrollBar.Visible = true;

        scrollBar.SetRange(max, true);

    }

    public static void UpdateHScrollBarSize(
        this HScrollBar scrollBar, Control content, Control viewPort, int border)
    {
        if (content == null ||
            viewPort == null ||
            scrollBar == null ||
            content.Size == Size.Empty ||
            viewPort.Size == Size.Empty)
        {
            if (scrollBar != null)
                scrollBar.Visible = false;
            return;
        }

        var atRight = scrollBar.Value == scrollBar.Maximum;
        var atLeft = scrollBar.Value == scrollBar.Minimum;

        if (atRight && atRight == atLeft)
            scrollBar.Reset();

        border *= 2;
        var max = content.Width - viewPort.Width + border - scrollBar.Height;

        if (max < border)
        {
            scrollBar.Reset();
            return;
        }

        scrollBar.Visible = true;

        scrollBar.SetRange(max, true);
    }

    public static void ScrollTo(
        [NotNull] this HScrollBar hScrollBar, int dx)
    {
        // Dividing by Maximum and multiplying back cancels out, so the new value is Value + dx
        // rounded (100 + 20 gives 120), then clamped by SetValue.
        var dScroll = (float)dx / hScrollBar.Maximum;

        var newValue =
            (int)Math.Round(hScrollBar.Value + dScroll * hScrollBar.Maximum);

        hScrollBar.SetValue(newValue);
    }

    public static void ScrollTo(
        [NotNull] this VScrollBar vScrollBar, int dy)
    {
        var dScroll = (float)dy / vScrollBar.Maximum;

        var newValue =
            (int)Math.Round(vScrollBar.Value + dScroll * vScrollBar.Maximum);

        vScrollBar.SetValue(newValue);
    }

    public static int CalcTopOnScrollValue(
        [NotNull] this VScrollBar vScrollBar,
        [NotNull] Control content, [NotNull] Control viewPort, int border)
    {
        var scrollValue = vScrollBar.Value;

        // Converts the value to pixels by the scrollable span over Maximum; when the bar's width
        // equals SystemInformation.HorizontalScrollBarHeight, the span equals the Maximum set by
        // UpdateVScrollBarSize, so value 100 maps to 100 pixels above viewPort's Y.
        var val = Math.Round((float)(content.Height - viewPort.Height + 2 * border -
            SystemInformation.HorizontalScrollBarHeight) / vScrollBar.Maximum * scrollValue);

        return viewPort.Location.Y - (int)val;
    }

    public static int CalcLeftOnScrollValue(
        [NotNull] this HScrollBar hScrollBar,
        [NotNull] Control content, [NotNull] Control viewPort, int border)
    {
        var scrollValue = hScrollBar.Value;

        var val = Math.Round((float)(content.Width - viewPort.Width + 2 * border
            - SystemInformation.HorizontalScrollBarHeight) / hScrollBar.Maximum * scrollValue);

        return viewPort.Location.X - (int)val;
    }

    private static int RecalcScrollBarValueInternal(
        int prevValue, int prevMax, int currMax)
    {
        // An undefined maximum yields the sentinel, and an undefined value alone yields the middle
        // of the new range.
        if (prevMax == UndefinedScrollValue || currMax == UndefinedScrollValue)
            return UndefinedScrollValue;

        if (prevValue == UndefinedScrollValue)
            return currMax / 2;

        return (int)Math.Round((float)prevValue / prevMax * currMax);
    }
}
