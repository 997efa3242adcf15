using System;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLibrary.Slider
{
  /// <summary>
  /// Represents slider point control (nub)
  /// </summary>
  public class NubControl : PictureBox
  {
    protected float _value;
    protected int _index;
    private Color color;

    /// <summary>
    /// Represents event handler that updates slider position
    /// </summary>
    /// <param name="sender">Nub object</param>
    /// <param name="args">Event arguments</param>
    public delegate void PositionUpdateEventHandler(NubControl sender, PositionUpdateEventArgs args);

    /// <summary>
    /// Occurs when nub is moved via the keyboard or mouse
    /// </summary>
    public event PositionUpdateEventHandler PositionUpdate;

    /// <summary>
    /// Default constructor
    /// </summary>
    public NubControl()
    {
      // A PictureBox is not selectable by default; this style lets the nub take focus, receive
      // arrow keys and show a focus rectangle.
      SetStyle(ControlStyles.Selectable, true);
      TabStop = true;
    }

    /// <summary>
    /// Gets or sets position of this point in units of slider length range
    /// </summary>
    public float Value
    {
      get
      {
        return _value;
      }
      set
      {
        if (_value != value)
        {
          _value = value;
          Invalidate();
        }
      }
    }

    /// <summary>
    /// Point color
    /// </summary>
    public Color Color
    {
      get
      {
        return color;
      }
      set
      {
        if (color != value)
        {
          color = value;
          Invalidate();
        }
      }
    }

    /// <summary>
    /// Corresponds to index of this point in the <see cref="Slider.nubs"/> list
    /// </summary>
    public int Index
    {
      get
      {
        return _index;
      }
      set
      {
        if (_index != value)
        {
          // Index is not redrawn on change because it affects no painting; the slider reassigns it
          // after every add, remove or sort.
          _index = value;
        }
      }
    }

    /// <summary>
    /// Emulates nub position changing from the slider.
    /// </summary>
    /// <param name="increase">If true increase, otherwise decrease</param>
    private void OnPositionUpdate(bool increase)
    {
      var args = new PositionUpdateEventArgs(increase);
      PositionUpdate?.Invoke(this, args);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      // Focus is taken before the base handler runs, so the slider's GotFocus handler selects this
      // nub before any MouseDown subscriber runs.
      Focus();
      base.OnMouseDown(e);
    }

    protected override void OnGotFocus(EventArgs e)
    {
      base.OnGotFocus(e);
      // Refresh repaints at once, so the focus rectangle appears or clears without waiting for the
      // message queue.
      Refresh();
    }

    protected override void OnLostFocus(EventArgs e)
    {
      base.OnLostFocus(e);
      Refresh();
    }

    protected override void OnEnter(EventArgs e)
    {
      Invalidate();
      base.OnEnter(e);
    }

    protected override void OnLeave(EventArgs e)
    {
      Invalidate();
      base.OnLeave(e);
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Arrow keys are consumed here, before default focus navigation, so they move the nub
      // instead of moving focus. Left and Down decrease the value; Right and Up increase it.
      if (keyData == Keys.Left || keyData == Keys.Down)
      {
        OnPositionUpdate(false);
        return true;
      }
      if (keyData == Keys.Right || keyData == Keys.Up)
      {
        OnPositionUpdate(true);
        return true;
      }
      return base.ProcessCmdKey(ref msg, keyData);
    }

    public void Scroll(MouseEventArgs e)
    {
      // A zero delta counts as a decrease.
      OnPositionUpdate(e.Delta > 0);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      if (Focused)
      {
        // The rectangle is drawn on the clip rectangle, so a partial repaint draws it around the
        // invalidated area only.
        ControlPaint.DrawFocusRectangle(e.Graphics, e.ClipRectangle);
      }
    }
  }
}
