/*
 * Lets the user pick a zoom percentage with a trackbar, plus and minus buttons and a label showing
 * the current level. The trackbar moves linearly over its 0 to 10000 range, while zoom follows a +
 * b·exp(c·s), s being the trackbar position as a fraction of that range, with a, b and c fitted so
 * the left end, center and right end give Minimum, Middle and Maximum. Dragging, holding a button,
 * ZoomIn, ZoomOut and the Value setter all change trackBarZoom.Value, whose ValueChanged handler
 * recomputes the zoom, the label and the trackbar step sizes and stores Value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ControlLibrary
{
    /// <summary>
    /// Represents the track bar control used as a zoom control.
    /// </summary>
    [DefaultProperty("Value")]
    [DefaultEvent("Scroll")]
    public class ZoomControl : UserControl
    {
        /// <summary>
        /// Fired when the  control's <see cref="Value"/> was changed by changing of the trackbar.
        /// </summary>
        public event EventHandler Scroll;
        /// <summary>
        /// Raised by the Value setter whenever the stored zoom changes, and by trackBarZoom_Scroll
        /// right after Scroll.
        /// </summary>
        public event EventHandler ValueChanged;
        /// <summary>
        /// Zoom=A+B*exp(C*Value/(Maximum-Minimum))
        /// </summary>
        double a;
        /// <summary>
        /// Zoom=A+B*exp(C*Value/(Maximum-Minimum))
        /// </summary>
        double b;
        /// <summary>
        /// Zoom=A+B*exp(C*Value/(Maximum-Minimum))
        /// </summary>
        double c;

        //I used button with regular buttons, I didn't use repeat button since:
        //1. We may want to change timer intervals as user moves mouse down and then slowly releases button.
        //2. Repeat button doesn't have any specification about intervals.
        private  enum ButtonId
        {
            None = 0,
            ZoomIn = 1,
            ZoomOut = 2
        };
        /// <summary>
        /// Set on a left mouse-down on either button and cleared on mouse-up; each timer tick steps
        /// in this direction while it is not None.
        /// </summary>
        private ButtonId buttonPressed;
        private const int timerStartInterval = 500;
        private const int timerWorkInterval = 100;

        public ZoomControl()
        {
            minimum = 0;
            middle = 100;
            maximum = 1600;
            // With the defaults 0, 100 and 1600 this gives a ≈ -7.143, b ≈ 7.143 and c = 2·ln 15 ≈
            // 5.416.
            CalcABCcoefficients();
            InitializeComponent();
            lblZoomLevel.AutoSize = false;
            // LargeChange and SmallChange must be set before the call below, because CalcDxByDy
            // reads them to size the trackbar steps.
            LargeChange = 100;
            SmallChange = 1;
            value = 0;
            // Syncs the label and step sizes with the designer's trackbar value of 1, which maps
            // to zoom 0: label "0%", a large step of about 5000 units and a small step of 242;
            // Value stays 0, so no event fires.
            trackBarZoom_ValueChanged(null, null);
        }

        /// <summary>
        /// value is the zoom in percent; minimum, middle and maximum are the zoom levels at the
        /// trackbar's left end, center and right end.
        /// </summary>
        private int value;
        private int minimum;
        private int middle;
        private int maximum;

        /// <summary>
        /// Gets or sets the zoom level.
        /// </summary>
        [DefaultValue(0)]
        [Category("Behavior")]
        public int Value
        {
            get
            {
                return value;
            }
            set
            {
                if (value != this.value)
                {
                    this.value = value;
                    // Writing the trackbar fires trackBarZoom_ValueChanged, which calls this
                    // setter again with the zoom read back from the trackbar; the field is already
                    // updated, so that inner call does nothing unless rounding changed the number.
                    // With the defaults, 100 maps to trackbar 5000.
                    trackBarZoom.Value = this.CalcTrackBarValueByZoomLevel(value);
                    FireValueChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum zoom level.
        /// </summary>
        [DefaultValue(0)]
        [Category("Behavior")]
        public int Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                if (minimum != value)
                {
                    minimum = value;
                    // Throws when the new trio puts Middle exactly halfway between Minimum and
                    // Maximum.
                    CalcABCcoefficients();
                }
            }
        }

        /// <summary>
        /// Gets or sets the zoom level in the middle of the trackbar.
        /// </summary>
        [DefaultValue(100)]
        [Category("Behavior")]
        public int Middle
        {
            get
            {
                return middle;
            }
            set
            {
                if (middle != value)
                {
                    middle = value;
                    CalcABCcoefficients();
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum zoom level.
        /// </summary>
        [DefaultValue(1600)]
        [Category("Behavior")]
        public int Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                if (maximum != value)
                {
                    maximum = value;
                    CalcABCcoefficients();
                }
            }
        }

        /// <summary>
        /// Gets or sets a numeric up-down small change.
        /// </summary>
        [DefaultValue(1)]
        [Category("Behavior")]
        public int SmallChange
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets a numeric up-down large change.
        /// </summary>
        [DefaultValue(100)]
        [Category("Behavior")]
        public int LargeChange
        {
            get;
            set;
        }

        /// <summary>
        /// Predefined zoom levels used by <see cref="ZoomIn"/> and <see cref="ZoomOut"/>.
        /// </summary>
        private List<Int32> zoomLevelCollection = new List<int> { 1, 5, 7, 10, 15, 20, 25, 30, 50, 70, 100, 150,
                                                      200, 300, 400, 500, 600, 700, 800, 1200, 1600};

        private void FireScrollEvent()
        {
            if (Scroll != null)
            {
                Scroll(this, EventArgs.Empty);
            }
        }

        private void FireValueChangedEvent()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// User scrolling writes the field directly, so the trackbar is not written back, then
        /// raises Scroll and ValueChanged.
        /// </summary>
        private void trackBarZoom_Scroll(object sender, EventArgs e)
        {
            var zoom = CalcZoomLevelByTrackBarValue(trackBarZoom.Value);
            if (value != zoom)
            {
                value = zoom;
                FireScrollEvent();
                FireValueChangedEvent();
            }
        }

        /// <summary>
        /// Because the scale is exponential, the trackbar's step sizes are recomputed on every
        /// change so one step adds about SmallChange or LargeChange zoom points from the current
        /// level.
        /// </summary>
        private void trackBarZoom_ValueChanged(object sender, EventArgs e)
        {
            var zoom = CalcZoomLevelByTrackBarValue(trackBarZoom.Value);
            lblZoomLevel.Text = zoom.ToString() + "%";
            var bigChange = CalcLargeChange(zoom);
            var smallChange = CalcSmallChange(zoom);
            trackBarZoom.LargeChange = bigChange;
            trackBarZoom.SmallChange = smallChange;
            this.Value = zoom;
        }

        private Int32 CalcZoomLevelByTrackBarValue(Int32 value)
        {
            // Example with the defaults: trackbar 5000 gives s = 0.5 and zoom -7.143 +
            // 7.143·e^2.708 = -7.143 + 7.143·15 = 100.
            double tmp = (double)value / (trackBarZoom.Maximum - trackBarZoom.Minimum);
            return (int)Math.Round(this.a + this.b * Math.Exp(this.c * tmp));
        }
        private Int32 CalcTrackBarValueByZoomLevel(int zoomValue)
        {
            // Inverse of the mapping above: t = ln((zoom − a)/b)/c · range; zoom 1600 gives
            // ln(225)/ln(225) · 10000 = 10000.
            return (int)Math.Round(1 / this.c * Math.Log((zoomValue - this.a) / this.b) * (trackBarZoom.Maximum - trackBarZoom.Minimum));
        }
        private Int32 CalcSmallChange(int value)
        {
            return (int)Math.Ceiling(CalcDxByDy(value, SmallChange));
        }
        private Int32 CalcLargeChange(int value)
        {
            return (int)Math.Ceiling(CalcDxByDy(value, LargeChange));
        }
        /// <summary>
        /// Solves zoom(x + dx) = value + dy for dx, giving range/c · ln(1 + dy/(value − a)); at
        /// zoom 100 with dy 100 this is 10000/5.416 · ln 1.933 ≈ 1217.2, rounded up to 1218,
        /// against about 5000 at zoom 0, so steps shrink in trackbar units as zoom grows.
        /// </summary>
        private double CalcDxByDy(int value, int dy)
        {
            if(dy < 0 ) throw new ArgumentOutOfRangeException("dy");

            double tmp = dy;
            return 1 / this.c * Math.Log(1 + tmp / (value - this.a)) * (trackBarZoom.Maximum - trackBarZoom.Minimum);
        }

        /// <summary>
        /// Fits a + b·e^(c·s) through (0, Minimum), (0.5, Middle) and (1, Maximum). When Middle is
        /// exactly halfway, the denominator 2·Middle − Minimum − Maximum is zero and only a linear
        /// scale fits, so it throws. The logarithm needs (Maximum − Middle)/(Middle − Minimum) to
        /// be positive.
        /// </summary>
        private void CalcABCcoefficients()
        {
            double tmp = Minimum;
            double m = Middle;
            double M = Maximum;
            if (Maximum == 2 * Middle - Minimum)
            {
                throw new ArgumentException("The condition Maximum==2*Middle-Minimum should be false. If it is true, you can use regular trackBar with linear scale instead of this control.");
            }
            this.a = (m * m - tmp * M) / (2 * m - tmp - M);
            this.b = (2 * m * tmp - m * m - tmp * tmp) / (2 * m - tmp - M);
            this.c = 2 * Math.Log((M - m) / (m - tmp));
        }

        /// <summary>
        /// Fired when user press up or down button when presses the mouse down on one of them.
        /// </summary>
        private void btnZoomIn_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }
            // Both buttons share this handler; the sender picks the direction.
            if (sender.Equals(btnZoomIn))
            {
                buttonPressed = ButtonId.ZoomIn;
            }
            else
            {
                buttonPressed = ButtonId.ZoomOut;
            }
            this.OnZoomInOut(buttonPressed);
            // Set after OnZoomInOut, which drops the interval to 100 ms, so the first repeat still
            // waits 500 ms.
            timer.Interval = timerStartInterval;
            timer.Start();
        }

        /// <summary>
        /// Fired when user releases mouse button after pressing it on Up or Down button.
        /// </summary>
        private void btnZoomIn_MouseUp(object sender, MouseEventArgs e)
        {
            buttonPressed = ButtonId.None;
            timer.Stop();
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            this.OnZoomInOut(buttonPressed);
        }
        private void OnZoomInOut(ButtonId button)
        {
            if (button == ButtonId.None)
            {
                return;
            }
            timer.Interval = timerWorkInterval;

            try
            {
                int sign = (button == ButtonId.ZoomIn) ? 1 : -1;
                // Moves by the trackbar's LargeChange, which trackBarZoom_ValueChanged sized to
                // LargeChange zoom points; from zoom 0 one step of about 5000 units lands on 100.
                this.trackBarZoom.Value = this.trackBarZoom.Value + sign * this.trackBarZoom.LargeChange;
            }
            catch (ArgumentOutOfRangeException)
            {
                // A step past either end makes the trackbar setter throw, so the value is clamped
                // to that end.
                this.trackBarZoom.Value = (button == ButtonId.ZoomIn) ? this.trackBarZoom.Maximum : this.trackBarZoom.Minimum;
            }
            this.FireScrollEvent();
        }

        public void ZoomIn()
        {
            ZoomInOut(ButtonId.ZoomIn);
        }

        public void ZoomOut()
        {
            ZoomInOut(ButtonId.ZoomOut);
        }

        /// <summary>
        /// Jumps from the preset nearest to Value to its neighbour; Value 120 is nearest 100, so
        /// ZoomIn goes to 150 and ZoomOut to 70. At either end of the list the trackbar is left as
        /// is, yet Scroll is still raised.
        /// </summary>
        private void ZoomInOut(ButtonId button)
        {
            var index = FindNearestIndex(Value);
            if (button == ButtonId.ZoomIn)
            {
                index++;
                if (index < zoomLevelCollection.Count)
                {
                    var trackBarValue = this.CalcTrackBarValueByZoomLevel(zoomLevelCollection[index]);
                    this.trackBarZoom.Value = trackBarValue;
                }
                else
                {
                    index = zoomLevelCollection.Count - 1;
                }
            }
            if (button == ButtonId.ZoomOut)
            {
                index--;
                if (index >= 0)
                {
                    var trackBarValue = this.CalcTrackBarValueByZoomLevel(zoomLevelCollection[index]);
                    this.trackBarZoom.Value = trackBarValue;
                }
                else
                {
                    index = 0;
                }
            }
            FireScrollEvent();
        }
        /// <summary>
        /// Linear scan for the closest preset; the strict comparison keeps the lower preset on a
        /// tie, so 125 resolves to 100, not 150.
        /// </summary>
        private int FindNearestIndex(int zoomLevel)
        {
            int minZoomLevelIndex = 0, delta = Math.Abs(this.zoomLevelCollection[0] - zoomLevel);
            for (int i = 1; i < this.zoomLevelCollection.Count; i++)
            {
                int currentDelta = Math.Abs(this.zoomLevelCollection[i] - zoomLevel);
                if (currentDelta < delta)
                {
                    delta = currentDelta;
                    minZoomLevelIndex = i;
                }
            }
            return minZoomLevelIndex;
        }

        /// <summary>
        /// components owns the tooltip and the timer, so disposing it also disposes the timer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.trackBarZoom = new CustomTrackBarControl();
            this.btnZoomIn = new System.Windows.Forms.Button();
            this.btnZoomOut = new System.Windows.Forms.Button();
            this.lblZoomLevel = new System.Windows.Forms.Label();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.trackBarZoom, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnZoomIn, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnZoomOut, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblZoomLevel, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(819, 23);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // trackBarZoom
            // 
            this.trackBarZoom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarZoom.LargeChange = 500;
            this.trackBarZoom.Location = new System.Drawing.Point(62, 0);
            this.trackBarZoom.Margin = new System.Windows.Forms.Padding(0);
            this.trackBarZoom.Maximum = 10000;
            this.trackBarZoom.Name = "trackBarZoom";
            this.trackBarZoom.Size = new System.Drawing.Size(732, 23);
            this.trackBarZoom.SmallChange = 50;
            this.trackBarZoom.TabIndex = 7;
            this.trackBarZoom.TickStyle = System.Windows.Forms.TickStyle.None;
            this.trackBarZoom.Value = 1;
            this.trackBarZoom.Scroll += new System.EventHandler(this.trackBarZoom_Scroll);
            this.trackBarZoom.ValueChanged += new System.EventHandler(this.trackBarZoom_ValueChanged);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.AutoSize = true;
            this.btnZoomIn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomIn.Location = new System.Drawing.Point(794, 0);
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(0);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(25, 23);
            this.btnZoomIn.TabIndex = 5;
            this.btnZoomIn.Text = "+";
            this.btnZoomIn.UseVisualStyleBackColor = true;
            this.btnZoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnZoomIn_MouseDown);
            this.btnZoomIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnZoomIn_MouseUp);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.AutoSize = true;
            this.btnZoomOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnZoomOut.Location = new System.Drawing.Point(39, 0);
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(0);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(23, 23);
            this.btnZoomOut.TabIndex = 4;
            this.btnZoomOut.Text = "-";
            this.btnZoomOut.UseVisualStyleBackColor = true;
            this.btnZoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnZoomIn_MouseDown);
            this.btnZoomOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnZoomIn_MouseUp);
            // 
            // lblZoomLevel
            // 
            this.lblZoomLevel.AutoSize = true;
            this.lblZoomLevel.Dock = System.Windows.Forms.DockStyle.Right;
            this.lblZoomLevel.Location = new System.Drawing.Point(0, 0);
            this.lblZoomLevel.Margin = new System.Windows.Forms.Padding(0);
            this.lblZoomLevel.Name = "lblZoomLevel";
            this.lblZoomLevel.Size = new System.Drawing.Size(39, 23);
            this.lblZoomLevel.TabIndex = 6;
            this.lblZoomLevel.Text = "1600%";
            this.lblZoomLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // timer
            // 
            this.timer.Interval = 500;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // ZoomControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ZoomControl";
            this.Size = new System.Drawing.Size(819, 23);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarZoom)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private CustomTrackBarControl trackBarZoom;
        private System.Windows.Forms.Button btnZoomIn;
        private System.Windows.Forms.Button btnZoomOut;
        private System.Windows.Forms.Label lblZoomLevel;
        private System.Windows.Forms.Timer timer;

        #endregion
    }
}
