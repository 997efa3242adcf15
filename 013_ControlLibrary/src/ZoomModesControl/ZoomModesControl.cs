/*
 * Presents three flat toggle buttons that choose a zoom mode, and reports each choice through
 * ZoomModeChanged. Checking a button sets ZoomMode from its Tag, and unchecking one sets None. The
 * setter then calls ApplyZoomMode to clear buttons and raises the event. With FixZoomMode off,
 * every button is cleared again, so the buttons act as momentary triggers; with it on, the current
 * mode's button is left as it is. Sizing comes from each button's preferred width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ControlLibrary.ZoomModesControl;

public partial class ZoomModesControl : UserControl {
  private ZoomModes zoomMode;

  private bool fixZoomMode;
  private CheckBox[] checkBoxArr;
  private bool insideChangeHandler;

  public CaptionsData Captions { get; private set; }

  /// <summary>
  /// Toggling reapplies the button state and raises ZoomModeChanged even though the mode itself did
  /// not change.
  /// </summary>
  public bool FixZoomMode {
    get => fixZoomMode;
    set {
      if(fixZoomMode != value) {
        fixZoomMode = value;
        ApplyZoomMode();
        FireModeChangedEvent();
      }
    }
  }

  public bool ShowPhoneButton {
    get => chkSizePhone.Visible;
    set => chkSizePhone.Visible = value;
  }

  public event EventHandler ZoomModeChanged;

  public ZoomModes ZoomMode {
    get => zoomMode;
    set {
      if(zoomMode != value) {
        zoomMode = value;
        ApplyZoomMode();
        FireModeChangedEvent();
        return;
      }

      // Repeating the current mode still clears buttons and notifies when not fixed, so clicking
      // Fit twice raises the event twice.
      if(!FixZoomMode) {
        ApplyZoomMode();
        FireModeChangedEvent();
      }
    }
  }

  public ZoomModesControl() {
    Captions = new (this);
    InitializeComponent();
    chkFit.Tag = ZoomModes.Fit;
    chkSizeOriginal.Tag = ZoomModes.OriginalSize;
    chkSizePhone.Tag = ZoomModes.PhoneSize;
    checkBoxArr = [chkFit, chkSizeOriginal, chkSizePhone];
  }

  private void ApplyZoomMode() {
    // Only buttons whose Tag differs from ZoomMode are cleared; the matching one is not checked
    // here.
    if(FixZoomMode) {
      checkBoxArr
        .Where(x => (ZoomModes)x.Tag != ZoomMode)
        .ToList()
        .ForEach(x => x.Checked = false);
    } else {
      Array.ForEach(checkBoxArr, x => x.Checked = false);
    }
  }

  /// <summary>
  /// Clearing buttons inside ApplyZoomMode raises CheckedChanged again; the flag drops those nested
  /// calls so they do not reset ZoomMode to None.
  /// </summary>
  private void checkBox_CheckedChanged(object sender, EventArgs e) {
    if(insideChangeHandler) {
      return;
    }

    try {
      insideChangeHandler = true;
      CheckBox clickedButton = (CheckBox)sender;

      if(clickedButton.Checked) {
        ZoomMode = (ZoomModes)clickedButton.Tag;
      } else {
        ZoomMode = ZoomModes.None;
      }
    } finally {
      insideChangeHandler = false;
    }
  }

  private void FireModeChangedEvent() {
    ZoomModeChanged?.Invoke(this, EventArgs.Empty);
  }

  private void ZoomModesControl_Resize(object sender, EventArgs e) {
    // Column 1 has an Absolute width, so it is resized to the 1:1 button's preferred width plus
    // its horizontal margins.
    tableLayoutPanel1.ColumnStyles[1].Width =
      chkSizeOriginal.GetPreferredSize(chkSizeOriginal.Size).Width
      + chkSizeOriginal.Margin.Left
      + chkSizeOriginal.Margin.Right;
  }

  public override Size GetPreferredSize(Size proposedSize) {
    var 
#pragma warning disable IDE0007
     widthWithMargins = new Func<CheckBox, int>(x => x.GetPreferredSize(x.Size).Width + x.Margin.Left + x.Margin.Right);
#pragma warning restore IDE0007

    var height
      = chkFit.GetPreferredSize(chkFit.Size).Height
      + chkFit.Margin.Top
      + chkFit.Margin.Bottom
      + tableLayoutPanel1.Margin.Top
      + tableLayoutPanel1.Margin.Bottom;

    var width
      = widthWithMargins(chkFit)
      + widthWithMargins(chkSizeOriginal)
      + tableLayoutPanel1.Margin.Left
      + tableLayoutPanel1.Margin.Right;

    if(ShowPhoneButton) {
      width += widthWithMargins(chkSizePhone);
    }

    return new(width, height);
  }

  /// <summary>
  /// Holds no state of its own: each property reads or writes the parent's buttons and tooltip, and
  /// the converter shows it as an expandable property.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class CaptionsData {
    ZoomModesControl parent;

    public CaptionsData(ZoomModesControl parent) {
      this.parent = parent;
    }

    public string FitButtonText {
      get => parent.chkFit.Text;
      set => parent.chkFit.Text = value;
    }

    public string OriginalSizeButtonText {
      get => parent.chkSizeOriginal.Text;
      set => parent.chkSizeOriginal.Text = value;
    }

    public string PhoneButtonText {
      get => parent.chkSizePhone.Text;
      set => parent.chkSizePhone.Text = value;
    }

    public string PhoneButtonTooltip {
      get => parent.toolTip1.GetToolTip(parent.chkSizePhone);
      set => parent.toolTip1.SetToolTip(parent.chkSizePhone, value);
    }
  }
}
