/*
 * Draws an SVG face image fitted to a fixed logical aspect ratio, with toggle buttons placed over
 * it at relative face-point positions and a draggable aim image. The checked buttons define a hull
 * in relative 0..1 coordinates: a segment for two points, otherwise a computed convex hull.
 * SpriteLib.ConvexHull.InsideConvexHull keeps the aim inside that hull. The aim is stored as
 * relative fractions and converted through FacePointsRegion to client pixels, or scaled by
 * WIDTH/HEIGHT to logical units. FacePoints must be filled before Initialize, and painting is
 * skipped until Initialize has run. FacePanelOrdered also records the order in which two points
 * were checked and draws an arrow for that direction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ControlLibrary;
using GeometryPrimitives;
using Svg;
using SpriteLib;
using Image = System.Drawing.Image;
using ControlLibrary.Properties;

namespace ControlLibrary.Sprite {
    public class FacePanel : Panel {
        /// <summary>
        /// WIDTH and HEIGHT are the logical coordinate range for aim positions, and their ratio
        /// (600000/595000 ≈ 1.0084) sets the aspect of the drawn face region.
        /// </summary>
        public int WIDTH { get; set; } = 600000;
        public int HEIGHT { get; set; } = 595000;
        public List<FacePanelPoint> FacePoints { get; } = new List<FacePanelPoint>();
        /// <summary>
        /// The constructor rescales this default to device pixels, so a value assigned after
        /// construction is taken as device pixels.
        /// </summary>
        public int PointButtonSize { get; set; } = 16;
        public bool UseSliding { get; set; }
        /// <summary>
        /// Before CreateControls runs there is no aim panel, so the stored flag is applied when the
        /// aim is created.
        /// </summary>
        public bool ShowAim {
            get {
                return showAim;
            }
            set {
                showAim = value;
                if (aim != null) {
                    aim.Visible = showAim;
                    aim.Enabled = showAim;
                }
            }
        }
        public int ImgMargin { get; set; }
        private double ratio {
            get {
                return (double)WIDTH / (double)HEIGHT;
            }
        }
        public SvgDocument SvgImage { get; set; }
        public ISpritePositionValidator PositionValidator { get; set; }
        public event PaintEventHandler AfterPaint;
        public event EventHandler<PositionChangedEventArgs> PositionChanged;
        /// <summary>
        /// Keyed by FacePoint and filled in CreateControls, and each CheckBox's Tag holds its
        /// FacePanelPoint; a duplicate FacePoint in FacePoints makes Add throw.
        /// </summary>
        protected readonly Dictionary<FacePoint, CheckBox> facePointButtons = new Dictionary<FacePoint, CheckBox>();
        /// <summary>
        /// convexHull holds client pixels for drawing and convexHullRelative holds 0..1 fractions
        /// for clamping; both stay empty until points are checked.
        /// </summary>
        protected Point[] convexHull = new Point[0];
        private Point2D[] convexHullRelative = new Point2D[0];
        private readonly int aimSize;
        /// <summary>
        /// Aim position as fractions of the face region; starting at 0,0 puts the aim at the
        /// region's top-left corner.
        /// </summary>
        private double cachedAimX;
        private double cachedAimY;
        private Panel aim;
        private Bitmap lastSvgDrawnBitmap;
        private bool aimHandlersAreAdded;
        private MouseEventHandler mouseMoveHandler;
        private MouseEventHandler mouseDownHandler;
        private MouseEventHandler mouseUpHandler;
        private bool showAim = true;
        /// <summary>
        /// While a guard from this suppressor is alive, SendPositionChanged does nothing, so batch
        /// updates raise a single event afterwards.
        /// </summary>
        private EventsSuppressor dontSendPositionChanged = new EventsSuppressor();
        protected bool initialized = false;
        private Image _aimImage;
        private readonly Pen blackPen;
        public FacePanel() {
            this.aimSize = this.LogicalToDeviceUnits(32);
            this.blackPen = new Pen(Color.Black, LogicalToDeviceUnits(1));
            this.DoubleBuffered = true;
            this.PointButtonSize = this.LogicalToDeviceUnits(this.PointButtonSize);
        }
        /// <summary>
        /// InitPanels hooks Resize, CreateControls builds the aim and the buttons, and only then is
        /// painting enabled.
        /// </summary>
        public virtual void Initialize() {
            InitPanels();
            CreateControls();
            initialized = true;
        }
        /// <summary>
        /// Scales the cached fractions to logical units, for example 0.5, 0.5 gives 300000, 297500.
        /// </summary>
        public Point GetAimPosition() {
            return new Point((int)Math.Round(cachedAimX * WIDTH), (int)Math.Round(cachedAimY * HEIGHT));
        }
        public Point2D GetAimPositionF() {
            var point = GetAimPosition();
            return new Point2D(point.X, point.Y);
        }
        /// <summary>
        /// Takes logical units and returns the clamped position, which can differ from the request.
        /// An unchanged request returns early without raising PositionChanged.
        /// </summary>
        public Point SetAimPosition(int x, int y) {
            using(dontSendPositionChanged.CreateGuard()) {
                var old = GetAimPositionF();
                // With sliding, the previous point is passed as -1,-1 exactly as OnMouseMoveEvent
                // does; otherwise the old position is converted to fractions.
                if(UseSliding) {
                    old = new Point2D(-1, -1);
                }
                var current = GetAimPosition();
                if(current.X == x && current.Y == y) {
                    return GetAimPosition();
                }
                // The target is converted to fractions, for example 300000, 297500 becomes 0.5,
                // 0.5.
                var solution = SpriteLib.ConvexHull.InsideConvexHull(convexHullRelative, new Point2D(x / (double)this.WIDTH, y / (double)this.HEIGHT), UseSliding ? old : new Point2D(old.X / WIDTH, old.Y / HEIGHT));
                cachedAimX = solution.X;
                cachedAimY = solution.Y;
                UpdateAimPositionFromCache();
            }
            SendPositionChanged();
            return GetAimPosition();
        }
        public Point SetAimPosition(Point pos) => SetAimPosition(pos.X, pos.Y);
        /// <summary>
        /// Centers each button on its relative point, then moves the aim to match the new region.
        /// </summary>
        void UpdateButtonsPosition() {
            var region = GetFacePointsRegion();
            if(facePointButtons != null) {
                foreach(var kv in facePointButtons) {
                    var control = (Control)kv.Value;
                    var point = (FacePanelPoint)control.Tag;
                    var btnSize = buttonSizeByType(point.type);
                    var halfBtnSize = btnSize / 2;
                    var pos = region.FromRelative(point.Info.x, point.Info.y);
                    control.Left = pos.X - halfBtnSize;
                    control.Top = pos.Y - halfBtnSize;
                }
                UpdateAimPositionFromCache(region);
            }
        }
        /// <summary>
        /// Requires the aim panel, so it can only run after CreateControls.
        /// </summary>
        private void UpdateAimPositionFromCache(FacePointsRegion? region = null) {
            var pos = (region ?? GetFacePointsRegion()).FromRelative(cachedAimX, cachedAimY);
            aim.Left = pos.X - aimSize / 2;
            aim.Top = pos.Y - aimSize / 2;
        }
        /// <summary>
        /// Runs only while a mouse button is held on the aim. The args are relative to the aim, so
        /// adding aim.Left and aim.Top gives client coordinates.
        /// </summary>
        void OnMouseMoveEvent(object sender, MouseEventArgs args) {
            double Normalize(double val) {
                if(val < 0.0) {
                    return 0.0;
                }
                if(val > 1.0) {
                    return 1.0;
                }
                return val;
            }
            var region = this.GetFacePointsRegion();
            var p = region.ToRelative(this.aim.Left + args.X, this.aim.Top + args.Y);
            var result = SpriteLib.ConvexHull.InsideConvexHull(this.convexHullRelative, p, new Point2D(-1, -1));
            // The hull result is clamped to 0..1 so the aim cannot leave the face region.
            cachedAimX = Normalize(result.X);
            cachedAimY = Normalize(result.Y);
            UpdateAimPositionFromCache(region);
            Invalidate();
            SendPositionChanged(aimIsMoving: true);
        }
        private void UpdateConvexHull() {
            if(facePointButtons == null) {
                return;
            }
            var selectedPoints = new List<Point2D>();
            foreach(var kv in facePointButtons) {
                if(kv.Value.Checked) {
                    selectedPoints.Add((Point2D)(FacePanelPoint)((Control)kv.Value).Tag);
                }
            }
            // Two checked points are kept as a segment; any other count goes to
            // MinimumConvexHull2, which also receives an empty list when nothing is checked.
            if(selectedPoints.Count == 2) {
                this.convexHullRelative = selectedPoints.ToArray();
            }
            else {
                this.convexHullRelative = SpriteLib.ConvexHull.MinimumConvexHull2(selectedPoints);
            }
            var region = this.GetFacePointsRegion();
            // Converts the relative hull to client pixels; this is redone on resize because pixels
            // depend on the client size.
            convexHull = this.convexHullRelative.Select(p => region.FromRelative(p.X, p.Y)).Select(p => new Point(p.X,p.Y)).ToArray();
        }
        /// <summary>
        /// Fits the largest WIDTH:HEIGHT rectangle inside the client area less ImgMargin and
        /// centers it. For an 800x600 client with no margin, 800/600 exceeds the ratio, so the
        /// width is about 605 and the height 600. That gives offsetX ≈ 400 − 302.5 = 97.5 and
        /// offsetY = 0.
        /// </summary>
        FacePointsRegion GetFacePointsRegion() {
            var rc = this.ClientRectangle;
            var width = (double)rc.Width - (double)ImgMargin;
            var height = rc.Height - (double)ImgMargin;
            var actualWidth = width;
            var actualHeight = height;
            if(actualWidth / actualHeight > this.ratio) {
                actualWidth = this.ratio * actualHeight;
            }
            else {
                actualHeight = actualWidth / this.ratio;
            }
            var offsetX = ImgMargin * 0.5 + width * 0.5 - actualWidth * 0.5;
            var offsetY = ImgMargin * 0.5 + height * 0.5 - actualHeight * 0.5;
            return new FacePointsRegion(actualWidth, actualHeight, offsetX, offsetY);
        }
        /// <summary>
        /// Every point type currently gets the same size.
        /// </summary>
        private int buttonSizeByType(PointType type) {
            return PointButtonSize;
        }
        /// <summary>
        /// Each uncheck fires the checkbox handler, which updates the hull, but only the one event
        /// after the guard reaches listeners.
        /// </summary>
        public void ResetPointsState() {
            using(dontSendPositionChanged.CreateGuard()) {
                foreach(var point in facePointButtons) {
                    point.Value.Checked = false;
                }
            }
            SendPositionChanged();
        }
        private void CreateControls() {
            this.mouseMoveHandler = OnMouseMoveEvent;
            // On mouse down the cursor is confined to the face region in screen coordinates, and
            // move tracking starts.
            this.mouseDownHandler = (a, b) => {
                var actSize = GetFacePointsRegion();
                Cursor.Clip = RectangleToScreen(new Rectangle((int)actSize.offsetX, (int)actSize.offsetY, (int)actSize.width, (int)actSize.height));
                aim.MouseMove += mouseMoveHandler;
            };
            // An empty clip rectangle releases the cursor confinement. Tracking stops, and a final
            // event with aimIsMoving false is raised.
            this.mouseUpHandler = (a, b) => {
                Cursor.Clip = new Rectangle(0, 0, 0, 0);
                aim.MouseMove -= mouseMoveHandler;
                SendPositionChanged(aimIsMoving: false);
            };
            _aimImage = ImageFromByteArray(Resources.aim2);
            aim = new ImagePanel(_aimImage) {
                BackColor = Color.Transparent,
                Width = aimSize,
                Height = aimSize,
                Visible = ShowAim,
                Enabled = showAim
            };
            // The flag inside SetAimHandlers stops the down and up handlers from being subscribed
            // twice.
            SetAimHandlers(true);
            Controls.Add(aim);

            // buttons
            foreach(var item in FacePoints) {
                var btnSize = buttonSizeByType(item.type);
                // A CheckBox with Button appearance acts as a toggle button, and its Tag links it
                // back to its point.
                var point = new CheckBox {
                    Parent = this,
                    Appearance = Appearance.Button,
                    FlatStyle = FlatStyle.Standard,
                    Size = new Size(btnSize, btnSize),
                    Tag = item,
                    BackColor = item.Color,
                    Visible = item.Visible,
                };
                point.CheckedChanged += OnFacePointCheckboxCheckedChanged;
                Controls.Add(point);
                facePointButtons.Add(item.FacePoint, point);
            }

            UpdateButtonsPosition();
        }
        /// <summary>
        /// GDI+ needs the source stream to stay open for the life of the image, so the stream is
        /// kept in Tag and disposed in Dispose.
        /// </summary>
        Image ImageFromByteArray(byte[] bytes) {
            var stream = new System.IO.MemoryStream(bytes);
            var image = Image.FromStream(stream);
            image.Tag = stream;
            return image;
        }
        /// <summary>
        /// Only triggers a repaint.
        /// </summary>
        private void ValidatePosition() {
            Invalidate();
        }
        void SetAimHandlers(bool add) {
            if(add && !this.aimHandlersAreAdded) {
                aim.MouseDown += mouseDownHandler;
                aim.MouseUp += mouseUpHandler;
            }
            else if(!add && aimHandlersAreAdded) {
                aim.MouseDown -= mouseDownHandler;
                aim.MouseUp -= mouseUpHandler;
            }
            aimHandlersAreAdded = add;
        }
        /// <summary>
        /// On resize the button positions, the pixel hull and the drawing all depend on the client
        /// size, so all three are refreshed.
        /// </summary>
        void InitPanels() {
            Resize += (sender, e) => {
                UpdateButtonsPosition();
                UpdateConvexHull();
                Invalidate();
            };
        }
        /// <summary>
        /// SvgImage must be set before the first paint after Initialize.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if(!initialized) {
                return;
            }
            var g = e.Graphics;
            // clear background
            g.FillRectangle(SystemBrushes.Control, ClientRectangle);

            // draw face image
            var region = GetFacePointsRegion();
            var actHeight = region.height;
            // The image is scaled to the region height while keeping its own aspect ratio, for
            // example a 400x300 SVG in a 600-high region is drawn 800 wide.
            var svgAspectRatio = (float)SvgImage.Width / SvgImage.Height;
            var svgWidth = actHeight * svgAspectRatio;
            var svgHeight = actHeight;
            // The image is centered on the client width, not on the region, and its top is aligned
            // with the region.
            var aLeft = -0.5 * svgWidth + 0.5 * this.ClientRectangle.Width;
            var aTop = region.offsetY;
            // Draw image to bitmap saved in member variable - it's much faster than using any direct drawing function
            if(lastSvgDrawnBitmap == null || lastSvgDrawnBitmap.Height != (int)svgHeight || lastSvgDrawnBitmap.Width != (int)svgWidth) {
                lastSvgDrawnBitmap?.Dispose();
                lastSvgDrawnBitmap = SvgImage.Draw((int)svgWidth, (int)svgHeight);
            }
            g.DrawImage(lastSvgDrawnBitmap, (int)aLeft + 0, (int)aTop);

            // draw convex hull
            if(convexHull.Length == 2) {
                g.DrawLine(blackPen, convexHull[0], convexHull[1]);
            }
            else if(convexHull.Length > 2) {
                g.DrawPolygon(blackPen, convexHull);
            }
            // Subscribers draw on top of the face and hull.
            AfterPaint?.Invoke(this, e);
        }
        /// <summary>
        /// Despite the name, the result is in panel client pixels. For example, 300000, 297500 maps
        /// to the center of the face region.
        /// </summary>
        public Point LogicalToScreen(Point logical) {
            var x = logical.X / (double)this.WIDTH;
            var y = logical.Y / (double)this.HEIGHT;
            var region = GetFacePointsRegion();
            var point = region.FromRelative(x, y);
            return new Point(point.X, point.Y);
        }
        /// <summary>
        /// Inverse of LogicalToScreen; it rounds to whole logical units.
        /// </summary>
        public Point ScreenToLogical(Point screen) {
            var region = GetFacePointsRegion();
            var point = region.ToRelative(screen.X, screen.Y);
            return new Point((int)Math.Round(point.X * WIDTH), (int)Math.Round(point.Y * HEIGHT));
        }
        protected void SendPositionChanged(bool aimIsMoving = false) {
            // The event fires only when there are subscribers and no suppression guard is active.
            if(PositionChanged != null && dontSendPositionChanged.EventsEnabled) {
                ValidatePosition();
                PositionChanged(this, new PositionChangedEventArgs(aimIsMoving));
            }
        }
        /// <summary>
        /// A checked button turns black, and an unchecked one gets its point color back.
        /// </summary>
        protected virtual void OnFacePointCheckboxCheckedChanged(object a, EventArgs e) {
            var b = a as CheckBox;
            var tag = b.Tag as FacePanelPoint;
            if(b.Checked) {
                b.BackColor = Color.Black;
            }
            else {
                b.BackColor = tag.Color;
            }
            tag.IsSelected = b.Checked;
            // Listeners run before the hull is recomputed for this change.
            SendPositionChanged();
            UpdateConvexHull();
            Invalidate();
        }
        /// <summary>
        /// An unknown id throws KeyNotFoundException; points handled before it keep their new
        /// visibility.
        /// </summary>
        public void SetPointVisibility(IEnumerable<FacePoint> points, bool visible) {
            foreach(var pointType in points) {
                var found = FacePoints.Find(x => x.FacePoint == pointType);
                if(found == null) {
                    throw new KeyNotFoundException($"Can't find item with id={pointType} inside {nameof(FacePoints)} collection");
                }
                found.Visible = visible;
                facePointButtons[pointType].Visible = visible;
            }
        }
        /// <summary>
        /// An unknown key makes the dictionary indexer throw, and one event is raised after all
        /// changes.
        /// </summary>
        public void SetPointChecked(IEnumerable<FacePoint> points, bool isChecked) {
            using(dontSendPositionChanged.CreateGuard()) {
                foreach(var pointType in points) {
                    facePointButtons[pointType].Checked = isChecked;
                }
            }
            SendPositionChanged();
        }
        public void SetPointEnabled(IEnumerable<FacePoint> points, bool enabled) {
            foreach(var pointType in points) {
                var found = FacePoints.Find(x => x.FacePoint == pointType);
                if(found == null) {
                    throw new KeyNotFoundException($"Can't find item with id={pointType} inside {nameof(FacePoints)} collection");
                }
                found.Enabled = enabled;
                facePointButtons[pointType].Enabled = enabled;
            }
        }
        /// <summary>
        /// Returns the points in FacePoints order, not in the order they were selected.
        /// </summary>
        public virtual List<FacePoint> GetSelectedPoints() {
            return FacePoints.Where(x => x.IsSelected).Select(x => x.FacePoint).ToList();
        }
        protected override void Dispose(bool disposing) {
            if(disposing) {
                blackPen?.Dispose();
                lastSvgDrawnBitmap?.Dispose();

                // The backing stream kept in Tag is disposed along with the image.
                if(_aimImage != null) {
                    (_aimImage.Tag as System.IO.MemoryStream)?.Dispose();
                    _aimImage?.Dispose();
                    _aimImage = null;
                }
            }
            base.Dispose(disposing);
        }
    }
    /// <summary>
    /// Records the order of checked points and draws an arrow for that direction; right-clicking
    /// the panel or a button reverses it.
    /// </summary>
    class FacePanelOrdered : FacePanel {
        readonly List<FacePoint> selectedPointsOrdered = new List<FacePoint>();
        readonly Pen arrowPen;
        ToolTip tooltip = new ToolTip();
        public FacePanelOrdered() : base() {
            arrowPen = new Pen(Color.Red, LogicalToDeviceUnits(8)) {
                EndCap = LineCap.ArrowAnchor
            };
        }
        /// <summary>
        /// The buttons exist only after base.Initialize, so their handlers are attached afterwards.
        /// </summary>
        public override void Initialize() {
            base.Initialize();
            foreach(var item in facePointButtons.Values) {
                item.MouseUp += Btn_MouseUp;
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if(!initialized) {
                return;
            }
            if(selectedPointsOrdered.Count == 2) {
                var checkBoxA = facePointButtons[selectedPointsOrdered[0]];
                var checkBoxB = facePointButtons[selectedPointsOrdered[1]];
                // The arrow starts at the center of the second point and points away from the
                // first, 20 logical units long. For example, p1 at 100,100 and p2 at 200,100 give
                // an end point of 220,100.
                var p1 = new VectorD(checkBoxA.Left + checkBoxA.Width / 2.0, checkBoxA.Top + checkBoxA.Height / 2.0);
                var p2 = new VectorD(checkBoxB.Left + checkBoxB.Width / 2.0, checkBoxB.Top + checkBoxB.Height / 2.0);
                var pc = new Point((int)(p2.X), (int)(p2.Y));
                var pd = (p2 - p1);
                pd.Normalize();
                pd *= this.LogicalToDeviceUnits(20);
                pd = p2 + pd;
                e.Graphics.DrawLine(arrowPen, pc.X, pc.Y, (float)(pd.X), (float)(pd.Y));
            }
            else if(selectedPointsOrdered.Count > 2) {
                // More than two selected points throws while painting.
                throw new InvalidOperationException($"{nameof(FacePanelOrdered)}: only 2 points selection supported");
            }
        }
        /// <summary>
        /// The order list is updated before the base handler, so the event and repaint it triggers
        /// already see the new order.
        /// </summary>
        protected override void OnFacePointCheckboxCheckedChanged(object a, EventArgs e) {
            var b = a as CheckBox;
            var tag = b.Tag as FacePanelPoint;
            if(b.Checked) {
                selectedPointsOrdered.Add(tag.FacePoint);
            }
            else {
                selectedPointsOrdered.Remove(tag.FacePoint);
            }
            base.OnFacePointCheckboxCheckedChanged(a, e);
        }

        protected override void OnMouseClick(MouseEventArgs e) {
            base.OnMouseClick(e);
            HandleMouseClick(e);
        }
        /// <summary>
        /// Only a release inside the button's bounds counts as a click.
        /// </summary>
        void Btn_MouseUp(object sender, MouseEventArgs e) {
            var btn = (CheckBox)sender;
            if(e.X >= 0 && e.Y >= 0 && e.X < btn.Width && e.Y < btn.Height) {
                HandleMouseClick(e);
            }
        }
        void HandleMouseClick(MouseEventArgs e) {
            if(e.Button == MouseButtons.Right) {
                // Reversing swaps the arrow's direction.
                selectedPointsOrdered.Reverse();
                Invalidate();
                SendPositionChanged();
            }
        }
        /// <summary>
        /// Returns a copy, so callers cannot change the internal order.
        /// </summary>
        public List<FacePoint> GetSelectedPointsOrdered() {
            return selectedPointsOrdered.ToList();
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                arrowPen?.Dispose();
                tooltip?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The tooltip is attached to the panel itself.
        /// </summary>
        public string RightClickToChangeDirectionTooltipText {
            get {
                return tooltip.GetToolTip(this);
            }
            set {
                tooltip.SetToolTip(this, value);
            }
        }
    }
}
