/*
 * Widens a combo box's drop-down list just before it opens, so the longest item text fits. This
 * happens only in DropDownList style. The width is never smaller than the current DropDownWidth
 * and is capped by MaxDropDownWidth.
 */
using System;
using System.Windows.Forms;
using System.Linq;

namespace ControlLibraryWindows
{
  public class AutoSizeComboBox : ComboBox
  {
    private int _MaxDropDownWidth = int.MaxValue;

    /// <summary>
    /// Maximum width for the dropdown list. Must be positive.
    /// </summary>
    public int MaxDropDownWidth {
      get => _MaxDropDownWidth;
      set {
        if (value <= 0) {
          throw new ArgumentOutOfRangeException(nameof(value), value, $"{nameof(MaxDropDownWidth)} must be positive.");
        }
        _MaxDropDownWidth = value;
      }
    }

    protected override void OnDropDown(EventArgs e)
    {
      if (DropDownStyle == ComboBoxStyle.DropDownList)
      {
        AdjustDropdownWidth();
      }
      base.OnDropDown(e);
    }

    private void AdjustDropdownWidth()
    {
      // Scroll bar width is added only when there are more items than visible rows.
      int scrollBarWidth = Items.Count > MaxDropDownItems
          ? SystemInformation.VerticalScrollBarWidth
          : 0;

      // Appending DropDownWidth means Max never runs on an empty sequence, and the list never
      // narrows.
      var newWidth = Items.Cast<object>()
          .Select(item => this.GetItemText(item))
          .Select(txt => TextRenderer.MeasureText(txt, this.Font))
          .Select(dim => dim.Width)
          .Select(w => w + scrollBarWidth)
          .Append(DropDownWidth) // Let the drop-down be wider than its receiver!
          .Max();

      // For example, a 350-pixel widest item with MaxDropDownWidth 300 gives 300.
      newWidth = Math.Min(newWidth, MaxDropDownWidth);

      DropDownWidth = newWidth;
    }
  }
}
