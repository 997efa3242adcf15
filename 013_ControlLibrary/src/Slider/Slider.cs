using ControlLibrary.Utils.Shapes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace ControlLibrary.Slider
{
  /// <summary>
  /// Represents the slider control.
  /// The slider style is similar to a gradient slider, with nubs in the middle to control.
  /// The nub's left most coordinate lines up with the actual value it corresponds to.
  /// </summary>
  public partial class Slider : UserControl
  {
    /// <summary>
    /// Logical size is kept separately so the device size can be recomputed when NubSize is set.
    /// </summary>
    private Size logicalNubSize = new Size(10, 10);
    private Size deviceNubSize;  // Nub size in the referenced device units
    private float maxValue = 360.0f;
    /// <summary>
    /// Values run from 0 to maxValue, so ValueRange equals maxValue.
    /// </summary>
    private const float minimum = 0.0f;
    private int minimumNubCount;
    private int maximumNubCount;
    private float minimumNubDistance;

    private bool canUserAddNubs;

    private readonly EventsSuppressor lockUpdate = new EventsSuppressor();

    private readonly List<NubControl> nubs = new List<NubControl>();
    /// <summary>
    /// A value of -1 means no nub is selected; AnyNubSelected relies on this.
    /// </summary>
    private int selectedIndex = -1;

    private int SliderStart;   //To keep left boundary in pixels
    private int SliderWidth;   //Slider visible width

    private bool moveStarted;
    private bool deleteNub;
    private Point moveStart;

    /// <summary>
    /// Handles slider state changes, i.e. nubs locations and colors
    /// </summary>
    /// <param name="sender">The Slider object triggered the event</param>
    /// <param name="args">The event arguments</param>
    public delegate void SliderStateChangedEventHandler(Slider sender,
      SliderStateChangedEventArgs args);

    /// <summary>
    /// Occurs whenever the state of this slider has changed - state of the nub
    /// </summary>
    public event SliderStateChangedEventHandler StateChanged;

    /// <summary>
    /// Size of the nub
    /// </summary>
    public Size NubSize
    {
      get
      {
        return logicalNubSize;
      }
      set
      {
        logicalNubSize = value;
        deviceNubSize = LogicalToDeviceUnits(value);
      }
    }

    /// <summary>
    /// Cached difference between zero and <see cref="maxValue"/> that defines slider length
    /// </summary>
    private float ValueRange
    {
      get
      {
        return maxValue - minimum;
      }
    }

    /// <summary>
    /// Can we reposition any nub? I.e. can slider nubs move rather than hold that range by themselves.
    /// </summary>
    public bool CanUserReorderNubs { get; set; }

    /// <summary>
    /// Determines whether the user can add or remove nubs using double click.
    /// </summary>
    public bool CanUserAddNubs
    {
      get
      {
        return canUserAddNubs;
      }
      set
      {
        canUserAddNubs = value;
        UpdateCursor();
      }
    }

    /// <summary>
    /// True if new nub can be added
    /// </summary>
    public bool CanAddNub
    {
      // A negative maximum means there is no limit, which Init sets when minimumNubDistance is
      // about zero.
      get { return maximumNubCount < 0 || nubs.Count < maximumNubCount; }
    }

    public bool CanDeleteNub
    {
      get { return nubs.Count > minimumNubCount; }
    }

    public int NubCount
    {
      get { return nubs.Count; }
    }

    public bool AnyNubSelected
    {
      get { return selectedIndex != -1; }
    }

    public int SelectedPointIndex
    {
      get { return selectedIndex; }
    }

    public float? SelectedNubLocation
    {
      get
      {
        return AnyNubSelected ? GetNubLocation(selectedIndex) : (float?)null;
      }
    }

    public Color? SelectedNubColor
    {
      get
      {
        return AnyNubSelected ? GetNubColor(selectedIndex) : (Color?)null;
      }
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public Slider()
    {
      // The device size is computed before InitializeComponent, so OnSizeChanged raised during
      // layout already has a nub size for the slider bounds.
      deviceNubSize = LogicalToDeviceUnits(logicalNubSize);
      InitializeComponent();
    }

    /// <summary>
    /// Set limits and initial state
    /// </summary>
    /// <param name="maxValue">Maximum value for this slider</param>
    /// <param name="minimumNubCount">Minimal number of nubs</param>
    /// <param name="minimumNubDistance">Minimal distance between nubs</param>
    /// <param name="nubCount">Initial number of nubs</param>
    /// <param name="nubSize">Size of the nubs</param>
    public void Init(float maxValue, int minimumNubCount, float minimumNubDistance, int nubCount,
      Size nubSize)
    {
      NubSize = nubSize;
      this.minimumNubCount = minimumNubCount;
      // The maximum is reset on each call, so a later Init with zero distance removes an earlier
      // limit.
      maximumNubCount = -1;
      if (minimumNubDistance > float.Epsilon)
      {
        // This is the number of nubs that fit with the minimum spacing. For example, 360 / 50 =
        // 7.2, which truncates to 7.
        maximumNubCount = (int)(maxValue / minimumNubDistance);
      }
      this.minimumNubDistance = minimumNubDistance;
      this.maxValue = maxValue;
      for (int i = 0; i < nubCount; ++i)
      {
        // Every nub starts at 0. UpdateNubPosition then moves each one to the closest location
        // outside the other nubs' blocked areas, which spreads them apart.
        var nub = AddNub(0f, Color.Black);
        if (nub == null)
        {
          break;
        }
        UpdateImage(nub);
      }
    }

    /// <summary>
    /// Add nub to slider in position pos
    /// </summary>
    /// <param name="pos">New nub's position</param>
    /// <param name="color">New nub's color</param>
    private NubControl AddNub(float pos, Color color)
    {
      // Returns null when the slider is full, so callers must check for null.
      if (maximumNubCount >= 0 && nubs.Count >= maximumNubCount)
      {
        return null;
      }
      var nubControl = new NubControl
      {
        Value = pos,
        Color = color,
        Location = new Point(0, 1),
        Size = deviceNubSize,
        TabIndex = base.TabIndex
      };
      SetNubEvents(nubControl);
      nubs.Add(nubControl);
      // The nub joins the Controls collection before it is positioned, so its Left is set while it
      // is parented.
      Controls.Add(nubControl);
      UpdateNubPosition(nubControl);
      // Indices are reassigned after the add, because sorting may place the new nub anywhere in
      // the list.
      UpdateNubsIndices();
      nubControl.Select();
      nubControl.MouseWheel += SliderMouseWheel;
      return nubControl;
    }

    public int? AddNub()
    {
      return AddNub(0f, Color.Black)?.Index;
    }

    /// <summary>
    /// Remove nub from slider by its index
    /// </summary>
    /// <param name="index">Nub's index</param>
    public void RemoveNub(int index)
    {
      // Removal below the minimum count is silently ignored.
      if (nubs.Count <= minimumNubCount)
      {
        return;
      }
      // Only the upper bound is checked, so a negative index still throws from the list.
      if (index < nubs.Count)
      {
        // As selected nub is removed, deselect to be able to select the next one
        UpdateSelection(null);
        Controls.Remove(nubs[index]);
        nubs.RemoveAt(index);
        UpdateNubsIndices();
        if (nubs.Count > 0)
        {
          // The next nub becomes selected, clamped to the last one, so the selection stays valid
          // after removing the end nub.
          UpdateSelection(nubs[Math.Min(index, nubs.Count - 1)]);
        }
        OnStateChanged();
      }
    }

    /// <summary>
    /// Sets the text associated with this nub.
    /// </summary>
    public void SetNubTooltip(string tooltip)
    {
      foreach (NubControl nub in nubs)
      {
        toolTip.SetToolTip(nub, tooltip);
      }
    }

    /// <summary>
    /// Sets the text associated with this slider.
    /// </summary>
    public void SetTooltip(string tooltip)
    {
      toolTip.SetToolTip(this, tooltip);
    }

    private void UpdateCursor()
    {
      Cursor = CanUserAddNubs ? Cursors.Hand : Cursors.Default;
    }

    private void AddNubClick(object sender, MouseEventArgs clickData)
    {
      if (!CanUserAddNubs)
      {
        return;
      }

      // clickData.X is good enough because AddNub clamps to the boundaries on its own
      int x = clickData.X;
      var createdNub = AddNub(PositionToValue(x), Color.Black);
      if (createdNub != null)
      {
        UpdateSelection(createdNub);
      }
    }

    /// <summary>
    /// Informs subscribers that slider state has changed whenever StateChanged set and state changing events enabled
    /// </summary>
    protected virtual void OnStateChanged()
    {
      // UpdateState suppresses these events while it rebuilds the nubs, then raises a single
      // notification after the guard is released.
      if (lockUpdate.EventsEnabled)
      {
        StateChanged?.Invoke(this, new SliderStateChangedEventArgs(GetState()));
      }
    }

    /// <summary>
    /// Gets nub location the unit of slider length range
    /// </summary>
    /// <param name="index">Target nub</param>
    public float GetNubLocation(int index)
    {
      return nubs[index].Value;
    }

    /// <summary>
    /// Sets position of this point in units of slider length range
    /// </summary>
    /// <param name="index">Target nub</param>
    /// <param name="location">New nub location</param>
    public void SetNubLocation(int index, float location)
    {
      // Neighbors are not pushed, so a location set from code is clamped between the adjacent nubs
      // when they cannot be reordered.
      UpdatePosition(nubs[index], location, Commons.MoveDirection.NONE, false);
    }

    /// <summary>
    /// Nub color
    /// </summary>
    /// <param name="index">Target nub</param>
    /// <returns>Current nub color</returns>
    public Color GetNubColor(int index)
    {
      return nubs[index].Color;
    }

    /// <summary>
    /// Sets nub color
    /// </summary>
    /// <param name="index">Target nub</param>
    /// <param name="color">New nub color</param>
    public void SetNubColor(int index, Color color)
    {
      var nubControl = nubs[index];
      // Repainting and the state event happen only when the color actually changes.
      if (!color.Equals(nubControl.Color))
      {
        nubControl.Color = color;
        UpdateImage(nubControl);
        OnStateChanged();
      }
    }

    /// <summary>
    /// Determines whether the given nub is visible i.e. contains some points outside weights area
    /// </summary>
    /// <param name="index">Target nub</param>
    public bool IsNubVisible(int index)
    {
      return nubs[index].Visible;
    }

    /// <summary>
    /// Load state from specified <see cref="SliderState"/>, adding or removing nubs automatically
    /// </summary>
    /// <param name="state"> Target instance to update state</param>
    public void UpdateState(SliderState state)
    {
      using (lockUpdate.CreateGuard())
      {
        var nubsDiff = state.Locations.Count - nubs.Count;
        if (nubsDiff > 0)
        {
          // Each added nub starts at 0; the values from the state are assigned below.
          for (var i = 0; i < nubsDiff; ++i)
          {
            AddNub();
          }
        }
        else if (nubsDiff < 0)
        {
          // Nubs are removed from the front. Removal stops silently at minimumNubCount, which can
          // leave more nubs than state.Locations holds.
          for (var i = Math.Abs(nubsDiff) - 1; i >= 0; --i)
          {
            RemoveNub(i);
          }
        }
        // Only as many nubs as Locations has entries are assigned; any extra nubs keep their values.
        for (int i = 0; i < Math.Min(nubs.Count, state.Locations.Count); ++i)
        {
          nubs[i].Value = state.Locations[i];
        }
      }

      // Force slider be refreshed by this only when lockUpdate was disposed for suppresing events
      UpdateNubsPosition();
      OnStateChanged();
    }

    /// <summary>
    /// Gets current state of this slider
    /// </summary>
    /// <returns>Current slider state that consists of the locations of the visible nubs</returns>
    public virtual SliderState GetState()
    {
      // A nub hidden while dragged away for deletion is left out of the state.
      return new SliderState(from point in nubs
                             where point.Visible
                             select point.Value);
    }

    /// <summary>
    /// Selects the given nub and updates controls
    /// </summary>
    /// <param name="selected">Selected nub or null to left nub unselected</param>
    private void UpdateSelection(NubControl selected)
    {
      if (AnyNubSelected)
      {
        // The previous nub is redrawn unselected first, so only one nub shows the selected marker.
        UpdateImage(nubs[selectedIndex], false);
      }
      if (selected == null)
      {
        selectedIndex = -1;
      }
      else
      {
        selectedIndex = selected.Index;
        UpdateImage(selected, true);
        selected.Select();
      }

      OnStateChanged();
    }

    private void UpdateSliderBounds()
    {
      // One nub width of margin on each side keeps the nubs at both ends inside the control. The
      // extra pixel on the right keeps the end position inside the bounds.
      SliderStart = deviceNubSize.Width;
      SliderWidth = Size.Width - deviceNubSize.Width * 2 - 1;
    }


    private int ValueToPosition(float value)
    {
      // For example, with SliderStart 10, SliderWidth 360 and range 360, a value of 90 maps to 100
      // pixels.
      return (int)(SliderStart + (SliderWidth * value / ValueRange));
    }

    private float PositionToValue(int position)
    {
      // This is the inverse of ValueToPosition. A SliderWidth of 0 or less, on a very narrow
      // control, gives infinite or negative values.
      return (position - SliderStart) / (float)SliderWidth * ValueRange;
    }

    private void UpdateNubPosition(NubControl nub)
    {
      nub.Value = FindClosestUnblockedLocation(nub, nub.Value);
      // The nub is centered on its value point by subtracting GetNubOffset.
      nub.Left = ValueToPosition(nub.Value) - GetNubOffset(nub);
    }

    private void UpdateNubsPosition()
    {
      foreach (NubControl nub in nubs)
      {
        UpdateNubPosition(nub);
      }
    }

    private void UpdateImage(NubControl nub)
    {
      UpdateImage(nub, nub.Index == selectedIndex);
    }

    private void UpdateImage(NubControl nub, bool selected)
    {
      if (nub.Image != null)
      {
        // The previous bitmap is disposed because each redraw creates a new one.
        nub.Image.Dispose();
      }
      nub.Image = DrawNub(nub, selected);
    }

    private void SetNubEvents(NubControl ctrl)
    {
      ctrl.GotFocus += NubSelected;
      ctrl.MouseDown += NubMouseDown;
      ctrl.MouseUp += NubMouseUp;
      ctrl.MouseMove += NubMouseMove;
      ctrl.PositionUpdate += NubPositionUpdate;
      ctrl.KeyDown += NubKeyDown;
    }

    private void NubKeyDown(object sender, KeyEventArgs e)
    {
      if (sender is NubControl nub && e.KeyCode == Keys.Delete)
      {
        RemoveNub(nub.Index);
      }
    }

    private void NubSelected(object sender, EventArgs e)
    {
      if (sender is NubControl nub)
      {
        UpdateSelection(nub);
      }
    }

    private int GetPosition(NubControl nub)
    {
      return nub.Left + GetNubOffset(nub);
    }

    private void UpdateNubsIndices()
    {
      bool anyNubSelected = AnyNubSelected;
      NubControl selected = null;
      if (anyNubSelected)
      {
        //if the selected index isn't changed then the selection
        //should remain the same, even if the list gets sorted
        selected = nubs[selectedIndex];
      }

      if (CanUserReorderNubs)
      {
        // Sorting keeps Index in value order, so positions rise with index. Without reordering,
        // the list order is kept and neighbor constraints maintain it.
        nubs.Sort((left, right) => Comparer<float>.Default.Compare(left.Value, right.Value));
      }
      for (int i = 0; i < nubs.Count; ++i)
      {
        nubs[i].Index = i;
        nubs[i].TabIndex = i;
      }

      if (anyNubSelected) // Restore selection if any was selected
      {
        // The selected nub is looked up again by reference after sorting, so the selection follows
        // the nub and not its old slot.
        selectedIndex = nubs.IndexOf(selected);
      }
    }

    /// <summary>
    /// This clamps the value between the neighbor nubs' values; a null neighbor means that side is
    /// unbounded.
    /// </summary>
    private float CheckedValueBetween(float value, NubControl leftBoundNub, NubControl rightBoundNub)
    {
      if (leftBoundNub != null)
      {
        float leftBoundPosition = leftBoundNub.Value;
        if (value < leftBoundPosition)
        {
          return leftBoundPosition;
        }
      }
      if (rightBoundNub != null)
      {
        float rightBoundPosition = rightBoundNub.Value;
        if (value > rightBoundPosition)
        {
          return rightBoundPosition;
        }
      }
      return value;
    }

    /// <summary>
    /// Updates nub position and all involved components
    /// </summary>
    private void UpdatePosition(NubControl nub, float newValue, Commons.MoveDirection moveDirection = Commons.MoveDirection.NONE, bool canMoveNeighbors = true)
    {
      // Blocked areas around the other nubs are avoided first, then neighbor rules are applied in
      // pixel space.
      newValue = FindClosestUnblockedLocation(nub, newValue, moveDirection);
      int left = ValueToPosition(newValue);
      if (!CanUserReorderNubs)
      {
        if (canMoveNeighbors)
        {
          // Neighbors that would be crossed are moved onto the same value, so dragging pushes them
          // along instead of passing them.
          for (int i = nub.Index - 1; i >= 0; --i)
          {
            var otherNub = nubs[i];
            int otherPosition = GetPosition(otherNub);
            if (left < otherPosition)
            {
              otherNub.Value = newValue;
              otherNub.Left = left - GetNubOffset(otherNub);
            }
          }
          for (int i = nub.Index + 1; i < nubs.Count; ++i)
          {
            var otherNub = nubs[i];
            int otherPosition = GetPosition(otherNub);
            if (left > otherPosition)
            {
              otherNub.Value = newValue;
              otherNub.Left = left - GetNubOffset(otherNub);
            }
          }
        }
        else
        {
          // Prevent dragging the nub out of bounds of its neighbours
          int index = nub.Index;
          var leftNubToObey = index == 0 ? null : nubs[index - 1];
          var rightNubToObey = index == nubs.Count - 1 ? null : nubs[index + 1];
          newValue = CheckedValueBetween(newValue, leftNubToObey, rightNubToObey);
          left = ValueToPosition(newValue);
        }
      }
      // Sorting happens after the value is set, so the index order follows the new value.
      nub.Value = newValue;
      nub.Left = left - GetNubOffset(nub);
      UpdateNubsIndices();
      OnStateChanged();
    }

    private List<Commons.Range> CalculateBlockedArea(NubControl targetNub)
    {
      return Commons.CalculateBlockedArea(
        (from nub in nubs
         where nub != targetNub
         select nub.Value), minimumNubDistance);
    }

    private float FindClosestUnblockedLocation(NubControl nub, float location, Commons.MoveDirection moveDirection = Commons.MoveDirection.NONE)
    {
      return Commons.FindClosestUnblockedLocation(CalculateBlockedArea(nub), location, maxValue, moveDirection);
    }

    private void NubMouseDown(object sender, MouseEventArgs e)
    {
      moveStarted = true;
      moveStart = e.Location;
    }

    private void NubMouseUp(object sender, MouseEventArgs e)
    {
      if (sender is NubControl nub && deleteNub)
      {
        RemoveNub(nub.Index);
        deleteNub = false;
      }
      moveStarted = false;
    }

    private void NubMouseMove(object sender, MouseEventArgs e)
    {
      if (moveStarted)
      {
        var nub = sender as NubControl;
        // The mouse offset from the press point is added to the nub's current pixel position.
        // Holding Control stops neighbors from being pushed.
        int newPosition = GetPosition(nub) + e.Location.X - moveStart.X; // Check whether the position change is legal - nub don't collide with its neighbors
        UpdatePosition(nub, PositionToValue(newPosition), Commons.MoveDirection.NONE, ModifierKeys != Keys.Control);
        if (CanDeleteNub)
        {
          // A vertical drag of more than two nub heights marks the nub for deletion. It is hidden
          // until MouseUp removes it.
          bool removeNub = Math.Abs(e.Location.Y - moveStart.Y) > (2 * deviceNubSize.Height); // Hide nub to indicate that it will be removed
          if (deleteNub != removeNub)
          {
            deleteNub = removeNub;
            nub.Visible = !removeNub;
            // The selection is cleared while the nub is hidden, so a nub pending deletion is not
            // reported as selected.
            UpdateSelection(removeNub ? null : nub);
          }
        }
      }
    }

    private void NubPositionUpdate(NubControl sender, PositionUpdateEventArgs e)
    {
      // Each key or wheel step moves exactly one value unit. The direction lets
      // FindClosestUnblockedLocation skip past a blocked range the right way.
      float newVal = sender.Value + (e.Increase ? 1 : -1);
      Commons.MoveDirection moveDirection = e.Increase ? Commons.MoveDirection.RIGHT : Commons.MoveDirection.LEFT;
      UpdatePosition(sender, newVal, moveDirection);
    }

    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      // The bounds must be updated before the nubs are repositioned, because ValueToPosition reads
      // them.
      UpdateSliderBounds();
      UpdateNubsPosition();
      Invalidate();
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
      base.OnPaintBackground(e);
      e.Graphics.DrawLine(Pens.Black, new Point(SliderStart, 0),
          new Point(SliderStart + SliderWidth, 0));
    }

    /// <summary>
    /// Returns nub image for the given color
    /// </summary>
    /// <returns></returns>
    protected virtual Image DrawNub(NubControl nub, bool selected)
    {
      int width = nub.Size.Width;
      int height = nub.Size.Height;
      // The top quarter of the height holds the selection triangle, and the body fills the rest.
      int steepness = height / 4;
      var triangleColor = Color.DarkGray;
      var triangleFillColor = Color.Black;
      var nubColor = Color.Black;
      Image image = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
      using (Graphics graphics = Graphics.FromImage(image))
      {
        graphics.SmoothingMode = SmoothingMode.AntiAlias;
        Point[] trianglePoints = new Point[] { new Point(0, steepness), new Point(width / 2, 0), new Point(width, steepness) };
        using (var triangleBrush = new SolidBrush(selected ? triangleFillColor : triangleColor)) // Draw triangle above nub
        {
          graphics.FillPolygon(triangleBrush, trianglePoints);
        }
        // A black body is drawn first, and then an inset rectangle in the nub color. This leaves a
        // one-pixel black border.
        Point[] nubPoints = new Point[] { new Point(0, steepness), new Point(width, steepness), new Point(width, height), new Point(0, height) };
        using (var nubBrush = new SolidBrush(nubColor)) // Draw nub border
        {
          graphics.FillPolygon(nubBrush, nubPoints);
        }
        Point[] rectPoints = new Point[]
        {
          new Point(1, steepness+1),
          new Point(width - 1 - 1, steepness + 1),
          new Point(width - 1 - 1, height - 1 - 1),
          new Point(1, height - 1 - 1)
        };
        using (var rectBrush = new SolidBrush(nub.Color)) // Fill with selected nub color
        {
          graphics.FillPolygon(rectBrush, rectPoints);
        }
      }
      return image;
    }

    protected virtual int GetNubOffset(NubControl nub)
    {
      return nub.Size.Width / 2;
    }

    private void SliderMouseWheel(object sender, MouseEventArgs e)
    {
      // Wheel input always goes to the focused nub, whichever control received the event.
      if (ActiveControl is NubControl nub)
      {
        nub.Scroll(e);
      }
    }
  }
}
