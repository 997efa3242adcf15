/*
 * A WinForms user control for picking where a sprite attaches to a face. Three face panels, on the
 * position, size and rotation tabs, show the same generator points over one shared SVG. Legend
 * check boxes toggle each point type's visibility on all three panels. The posX/posY boxes mirror
 * the active panel's aim in a centred, Y-up system. Edits from a panel or the boxes go through
 * SetManualPosition and end in a single PositionChanged, while two EventsSuppressor guards silence
 * nested notifications during programmatic updates. After construction the host sets Localizer and
 * PredefinedPositions, then calls Initialize to bind the combo and relabel the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyotek.Windows.Forms;
using GeometryPrimitives;
using Svg;
using SysLib.Types;
using PointType = SpriteLib.PointType;
using Point = System.Drawing.Point;

namespace ControlLibrary.Sprite;

public class SpriteControlBase : UserControl
{
	/// <summary>
	/// Copied from the generator's PointsAreaSize. They convert between panel aim coordinates and
	/// the centred numeric-box coordinates, and scale point coordinates in GetPosition.
	/// </summary>
	private readonly int width;
	private readonly int height;

	protected readonly IFacePointsGenerator facePointsGenerator;
	private readonly ISpritePointsSelectionValidator sizeRotationPointsSelectionValidator;
	/// <summary>
	/// Side length of each legend colour swatch, and the logical point-button size that
	/// HandleHighDpi later scales.
	/// </summary>
	private const    int                             BitmapSize = 12;

	private ISpriteFaceControlLocalizer localizer = new DefaultSpriteFaceControlLocalizer();

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ISpriteFaceControlLocalizer Localizer
	{
		get => localizer;
		// Falling back to the default localizer on null keeps every Localizer read in Initialize
		// and InitPanels non-null.
		set => localizer = value ?? new DefaultSpriteFaceControlLocalizer();
	}

	public IEnumerable<PredefinedPosition> PredefinedPositions { get; set; }

	private string SvgText                    { get; }

	private readonly Dictionary<PointType, Image>  legendImages = new();
	private readonly Dictionary<PointType, Color>  colors       = new();
	private readonly Dictionary<PointType, bool>   pointVisibility = new();
	/// <summary>
	/// Guard checked through EventsEnabled in SendPositionChanged; the other guard is checked in
	/// activePanel_PositionChanged.
	/// </summary>
	protected readonly EventsSuppressor dontSendPositionChanged     = new EventsSuppressor();
	private readonly EventsSuppressor ignoreFacePointsPanelsEvents = new EventsSuppressor();
private readonly bool rotationEnabled = true;
/// <summary>
/// The init accessor runs after the constructor, so tabControl1 already exists. The early return on
/// an equal value stops the tab page from being added a second time.
/// </summary>
protected bool RotationEnabled { get => rotationEnabled; init
{
	if (value==RotationEnabled) return;
	rotationEnabled = value;
	if (value)
	{
		tabControl1.TabPages.Add(this.tabPageRotation);
	}
	else
	{
		tabControl1.TabPages.Remove(this.tabPageRotation);
	}
}}
private readonly bool sizeEnabled = true;
protected bool SizeEnabled { get => sizeEnabled; init
{
	if (value==SizeEnabled) return;
	sizeEnabled = value;
	if (value)
	{
		tabControl1.TabPages.Add(this.tabPageSize);
	}
	else
	{
		tabControl1.TabPages.Remove(this.tabPageSize);
	}
}}

	private PredefinedPosition defaultPosition;

	public PredefinedPosition DefaultPosition
	{
		get => defaultPosition;
		set
		{
			// Contains yields false only for a non-null collection that lacks the value, so with
			// PredefinedPositions null any value is accepted.
			if (PredefinedPositions?.Contains(value) == false)
			{
				throw new InvalidOperationException(
					"DefaultPosition should be one of the elements from the PredefinedPositions collection.");
			}

			defaultPosition = value;
		}
	}

	[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public PredefinedPosition PredefinedPositionsComboBoxSelectedItem
	{
		get => (PredefinedPosition)this.predefinedPositionsComboBox.SelectedItem;
		set => predefinedPositionsComboBox.SelectedItem = value;
	}

	/// <summary>
	/// With no generator, width and height stay 0 and the panels receive no points.
	/// </summary>
	[Obsolete("Design-time only")]
	private SpriteControlBase()
	{
		InitializeComponent();
		HandleHighDpi();
	}

	protected SpriteControlBase(IFacePointsGenerator facePointsGenerator,
	                            ISpritePointsSelectionValidator sizeRotationPointsSelectionValidator, string svgText)
	{
		this.facePointsGenerator = facePointsGenerator;
		this.sizeRotationPointsSelectionValidator = sizeRotationPointsSelectionValidator;
		SvgText = svgText;
		height = facePointsGenerator.PointsAreaSize.Height;
		width = facePointsGenerator.PointsAreaSize.Width;

		InitializeComponent();
		HandleHighDpi();

		// Sets activePanel to the first tab's panel, which every handler using activePanel needs.
		// It runs while posX/posY still have their designer limits.
		HandleActivePanelChange(tabControl1.TabPages[0]);
		SizeFacePointsPanel.PositionChanged += SizeFacePointsPanel_PositionChanged;
		rotationFacePointsPanel.PositionChanged += RotationFacePointsPanel_PositionChanged;
		positionFacePointsPanel.WIDTH = SizeFacePointsPanel.WIDTH = rotationFacePointsPanel.WIDTH = width;
		positionFacePointsPanel.HEIGHT = SizeFacePointsPanel.HEIGHT = rotationFacePointsPanel.HEIGHT = height;
		// For example, width 600 gives X limits -300 to 300.
		posX.Minimum = (decimal)(-width / 2f);
		posX.Maximum = -posX.Minimum;
		posY.Minimum = (decimal)(-height / 2f);
		posY.Maximum = -posY.Minimum;
		// Order matters: InitImages reads colors, and InitPanels and the point list below read
		// pointVisibility and legendImages.
		InitColors();
		InitImages();
		InitVisibility();

		InitPanels();

		// The Select is deferred, so each AddRange re-runs it and each panel gets its own
		// FacePanelPoint objects; selection on one panel doesn't mark the others.
		var facePanelPoints = facePointsGenerator.FacePoints.Select(x =>
			new FacePanelPoint
			{
			Info = x, IsSelected = false, Visible = pointVisibility[x.type], Color = SpriteLib.FacePointsColorProvider.ColorByFacePointType(x.type)
			});
		positionFacePointsPanel.FacePoints.AddRange(facePanelPoints);
		SizeFacePointsPanel.FacePoints.AddRange(facePanelPoints);
		rotationFacePointsPanel.FacePoints.AddRange(facePanelPoints);
		positionFacePointsPanel.Initialize();
		SizeFacePointsPanel.Initialize();
		rotationFacePointsPanel.Initialize();
	}

	private void HandleHighDpi()
	{
		// Converts the designer's logical button size (BitmapSize) to device pixels for the
		// control's DPI.
		positionFacePointsPanel.PointButtonSize = this.LogicalToDeviceUnits(positionFacePointsPanel.PointButtonSize);
		SizeFacePointsPanel.PointButtonSize = this.LogicalToDeviceUnits(SizeFacePointsPanel.PointButtonSize);
		rotationFacePointsPanel.PointButtonSize = this.LogicalToDeviceUnits(rotationFacePointsPanel.PointButtonSize);
	}

	/// <summary>
	/// Set by UpdatePosXYValues so its own writes to posX/posY don't loop back through
	/// OnPosXYChanged.
	/// </summary>
	private bool ignorePositionUpdate;

	private FacePanel activePanel;

	/// <summary>
	/// Moves the origin from the panel's top-left to its centre and flips Y. For example, on
	/// 600×400 an aim of (450, 100) becomes (150, -100), then (150, 100). Values are clamped to the
	/// box limits, because NumericUpDown throws when Value is out of range.
	/// </summary>
	public void UpdatePosXYValues()
	{
		var pos = activePanel.GetAimPosition();
		pos.X -= width  / 2;
		pos.Y -= height / 2;
		pos.Y *= -1;

		if (pos.X > (int)posX.Maximum)
		{
			pos.X = (int)posX.Maximum;
		}
		else if (pos.X < (int)posX.Minimum)
		{
			pos.X = (int)posX.Minimum;
		}

		if (pos.Y > (int)posY.Maximum)
		{
			pos.Y = (int)posY.Maximum;
		}
		else if (pos.Y < (int)posY.Minimum)
		{
			pos.Y = (int)posY.Minimum;
		}

		this.ignorePositionUpdate = true;
		this.posX.Value = pos.X;
		this.posY.Value = pos.Y;
		ignorePositionUpdate = false;
	}

	public void SetVisibility(PointType type, bool visible)
	{
		// Stored so the legend state and the visibility flags stay in step. All three panels then
		// get the same point ids for this type.
		pointVisibility[type] = visible;
		var pointIds = facePointsGenerator.PointsIds.Where(x => x.GetPointType() == type).ToList();
		this.positionFacePointsPanel.SetPointVisibility(pointIds, visible);
		SizeFacePointsPanel.SetPointVisibility(pointIds, visible);
		this.rotationFacePointsPanel.SetPointVisibility(pointIds, visible);
	}

	public List<SpriteLib.PositionPoint> GetWeighedPosition()
	{
		return GetPosition(this.positionFacePointsPanel);
	}

	/// <summary>
	/// Unlike GetWeighedPosition, this returns the raw selected points and the integer aim, with no
	/// weights.
	/// </summary>
	public StickerPosition GetPosition()
	{
		return new StickerPosition(this.positionFacePointsPanel.GetSelectedPoints(),
			this.positionFacePointsPanel.GetAimPosition());
	}

	/// <summary>
	/// Both guards are held, so panel events and inner SendPositionChanged calls are ignored while
	/// the three panels are reset and refilled. A single notification is sent after the guards are
	/// released. Size and rotation pairs apply only when their tab is enabled and the tuple is
	/// non-null.
	/// </summary>
	public void SetPosition(IEnumerable<SpriteLib.FacePoint> position, Point aimPosition,
	                        Tuple<SpriteLib.FacePoint, SpriteLib.FacePoint> sizeBase,
	                        Tuple<SpriteLib.FacePoint, SpriteLib.FacePoint> rotation)
	{
		using (this.dontSendPositionChanged.CreateGuard())
		{
			using (this.ignoreFacePointsPanelsEvents.CreateGuard())
			{
				positionFacePointsPanel.ResetPointsState();
				SizeFacePointsPanel.ResetPointsState();
				rotationFacePointsPanel.ResetPointsState();

				positionFacePointsPanel.SetAimPosition(aimPosition.X, aimPosition.Y);
				positionFacePointsPanel.SetPointChecked(position, true);
				if (SizeEnabled && sizeBase != null)
				{
					SizeFacePointsPanel.SetPointChecked(new[]
					{
						sizeBase.Item1, sizeBase.Item2
					}, true);
				}

				if (RotationEnabled && rotation != null)
				{
					rotationFacePointsPanel.SetPointChecked(new[]
					{
						rotation.Item1, rotation.Item2
					}, true);
				}

				UpdatePosXYValues();
				ValidatePosition();
			}
		}

		SendPositionChanged();
	}

	public void SetPosition(IEnumerable<SpriteLib.PositionPoint> position, Point aimPosition,
	                        Tuple<SpriteLib.FacePoint, SpriteLib.FacePoint> sizeBase,
	                        Tuple<SpriteLib.FacePoint, SpriteLib.FacePoint> rotation)
	{
		// Weights are dropped here; GetPosition recomputes them from distances.
		SetPosition(position.Select(x => x.facePoint), aimPosition, sizeBase, rotation);
	}

	/// <summary>
	/// Weights each selected point inversely to its distance from the aim: w = min·max/d. For
	/// distances 2, 4 and 8, the product 16 gives 8, 4 and 2. A lone point gets 1, and no selection
	/// returns an empty list. When one distance is 0, that point gets maxDistance and the others
	/// get 0.
	/// </summary>
	private List<SpriteLib.PositionPoint> GetPosition(FacePanel panel)
	{
		var points = new List<SpriteLib.PositionPoint>();
		var aimPos = panel.GetAimPositionF();
		double maxDistance = double.MinValue;
		double minDistance = double.MaxValue;

		foreach (var point in panel.FacePoints.Where(x => x.IsSelected))
		{
			var pos = new GeometryPrimitives.Point2D(point.Info.x*width, point.Info.y*height);

			var fp = new SpriteLib.PositionPoint()
			{
				facePoint = point.FacePoint,
				weight = SpriteLib.SpriteGeometry.DistanceTo(aimPos, pos)
			};
			points.Add(fp);
			maxDistance = Math.Max(maxDistance, fp.weight);
			minDistance = Math.Min(minDistance, fp.weight);
		}

		if (points.Count == 1)
		{
			points = points.Select(x =>
			{
				x.weight = 1.0f;
				return x;
			}).ToList();
		}
		else
		{
			points = points.Select(x =>
			{
				var p = x;
				p.weight = (minDistance*maxDistance)/x.weight;
				if (minDistance==0.0)
				{
					if (x.weight==maxDistance)
					{
						p.weight = minDistance;
					}
					else if (x.weight==minDistance)
					{
						p.weight = maxDistance;
					}
				}

				return p;
			}).ToList();
		}

		return points;
	}

	/// <summary>
	/// Applies DefaultPosition as if chosen in the combo, including its points.
	/// </summary>
	public void ResetPosition()
	{
		SetPredefinedPosition(DefaultPosition);
	}

	/// <summary>
	/// Must run after Localizer and PredefinedPositions are set. Binding DataSource selects an
	/// item, which applies that position through the combo handler.
	/// </summary>
	public void Initialize()
	{
		this.predefinedPositionGroupBox.Text = Localizer.PredefinedPositionHeader;
		predefinedPositionsComboBox.DataSource = PredefinedPositions;

		this.tabPagePosition.Text = Localizer.PositionTabText;
		this.tabPageSize.Text = Localizer.SizeTabText;
		this.tabPageRotation.Text = Localizer.RotationTabText;
		this.resetPositionButton.Text = Localizer.ResetPositionButtonText;
		this.enablePositionSlide.Text = Localizer.SlidePositionCheckBoxText;
		this.toolTip1.SetToolTip(this.enablePositionSlide, Localizer.SlidePositionCheckBoxTooltipText);
		rotationFacePointsPanel.RightClickToChangeDirectionTooltipText = Localizer.ClickToChangeDirectionTooltipCaption;
		// The legend was made in the constructor, before the host set its localizer.
		foreach (var checkBox in legendFlowPanel.Controls.OfType<CheckBox>())
			checkBox.Text = Localizer.TextByFacePointType((PointType)checkBox.Tag);
	}

	#region Инициализация UI

	/// <summary>
	/// Builds one solid swatch per point type from colors, so InitColors must already have run.
	/// These bitmaps are disposed in Dispose.
	/// </summary>
	private void InitImages()
	{
		foreach (var type in facePointsGenerator.PointTypes)
		{
			var image = new Bitmap(BitmapSize, BitmapSize);
			using (var gr = Graphics.FromImage(image))
			using (var br = new SolidBrush(colors[type]))
			{
				gr.FillRectangle(br, 0, 0, BitmapSize, BitmapSize);
			}

			legendImages[type] = image;
		}
	}

	private void InitColors()
	{
		foreach (var type in facePointsGenerator.PointTypes)
		{
			var color = SpriteLib.FacePointsColorProvider.ColorByFacePointType(type);
			// Add throws if PointTypes repeats a type.
			colors.Add(type, color);
		}
	}

	/// <summary>
	/// Each legend check box carries its PointType in Tag, which OnLegendCheckBoxCheckedChanged and
	/// Initialize read back. The SVG is parsed once and the same document is given to all three
	/// panels.
	/// </summary>
	private void InitPanels()
	{
		foreach (var type in facePointsGenerator.PointTypes)
		{
			var checkBox = new CheckBox
			{
			Image = legendImages[type], Text = this.Localizer.TextByFacePointType(type), AutoSize = true,
			ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText,
			FlatStyle = FlatStyle.Flat, Tag = type, Checked = pointVisibility[type]
			};
			checkBox.CheckedChanged += OnLegendCheckBoxCheckedChanged;
			this.legendFlowPanel.Controls.Add(checkBox);
		}

		var doc = SvgDocument.FromSvg<SvgDocument>(SvgText);
		rotationFacePointsPanel.SvgImage =
			SizeFacePointsPanel.SvgImage = this.positionFacePointsPanel.SvgImage = doc;
	}

	#endregion

	/// <summary>
	/// Only invalidates the position panel; its AfterPaint then calls DrawValidationResults.
	/// </summary>
	private void ValidatePosition()
	{
		positionFacePointsPanel.Invalidate();
	}

	private void PositionFacePointsPanel_OnPaint(object sender, PaintEventArgs e)
	{
		DrawValidationResults(this.positionFacePointsPanel, e);
	}

	/// <summary>
	/// Override point for derived controls to draw over the position panel after it paints; the
	/// base draws nothing.
	/// </summary>
	protected virtual void DrawValidationResults(FacePanel sender, PaintEventArgs paintEventArgs)
	{
	}

	private void InitVisibility()
	{
		foreach (var type in facePointsGenerator.PointTypes)
		{
			this.pointVisibility[type] = true;
		}

		// Indexer writes, so these three types start hidden even if PointTypes lacks them.
		pointVisibility[PointType.SingleRightDown] = false;
		pointVisibility[PointType.SingleLeftDown] = false;
		pointVisibility[PointType.SingleUp] = false;
	}

	private void predefinedPositionsComboBox_SelectedIndexChanged(object sender, EventArgs e)
	{
		var cb = (ComboBox)sender;
		// Fires when SetPredefinedPosition changes the selection too. That nested call runs inside
		// the outer call's dontSendPositionChanged guard.
		SetPredefinedPosition((PredefinedPosition)cb.SelectedItem);
	}

	private void resetButton_Click(object sender, EventArgs e)
	{
		// Works through the combo's selection change. If DefaultPosition is already selected, no
		// change event is raised and nothing is reapplied.
		PredefinedPositionsComboBoxSelectedItem = DefaultPosition;
	}

	private void OnLegendCheckBoxCheckedChanged(object a, EventArgs e)
	{
		var checkBox = (CheckBox)a;
		SetVisibility((PointType)checkBox.Tag, checkBox.Checked);
	}

	/// <summary>
	/// Reverses UpdatePosXYValues: on 600×400, (150, 100) becomes (450, 100). UpdatePosXYValues
	/// then reads back whatever aim the panel kept.
	/// </summary>
	private void OnPosXYChanged(object sender, EventArgs e)
	{
		if (ignorePositionUpdate)
		{
			return;
		}

		int x = (int)posX.Value;
		int y = (int)posY.Value;
		y *= -1;
		y += height / 2;
		x += width  / 2;

		using (this.dontSendPositionChanged.CreateGuard())
		{
			using (this.ignoreFacePointsPanelsEvents.CreateGuard())
			{
				SetManualPosition();
				activePanel.SetAimPosition(x, y);
				UpdatePosXYValues();
				ValidatePosition();
			}
		}

		SendPositionChanged();
	}

	/// <summary>
	/// Raises only when there are subscribers and no guard is held, repainting the position panel
	/// first.
	/// </summary>
	private void SendPositionChanged(bool aimIsMoving = false)
	{
		if (PositionChanged != null && dontSendPositionChanged.EventsEnabled)
		{
			ValidatePosition();
			PositionChanged(this, new PositionChangedEventArgs(aimIsMoving));
		}
	}

	/// <summary>
	/// A custom-empty position only changes the combo and leaves the current points in place.
	/// </summary>
	public void SetPredefinedPosition(PredefinedPosition position)
	{
		using (this.dontSendPositionChanged.CreateGuard())
		{
			predefinedPositionsComboBox.SelectedItem = position;
		}

		if (position.IsCustomEmpty)
		{
			return;
		}

		SetPosition(position.Points, position.AimPosition, position.SizeBase, position.Rotation);
	}

	private void SetManualPosition()
	{
		// Throws if PredefinedPositions has no IsCustomEmpty entry or is null.
		var empty = PredefinedPositions.First(x => x.IsCustomEmpty);
		SetPredefinedPosition(empty);
	}

	/// <summary>
	/// Wired to all three panels' PositionChanged. The size and rotation panels also get the
	/// validation handlers hooked in the constructor.
	/// </summary>
	private void activePanel_PositionChanged(object sender, PositionChangedEventArgs e)
	{
		if (ignoreFacePointsPanelsEvents.EventsEnabled)
		{
			SetManualPosition();
			UpdatePosXYValues();
			SendPositionChanged(e.AimIsMoving);
		}
	}

	private void RotationFacePointsPanel_PositionChanged(object sender, PositionChangedEventArgs e)
	{
		ValidateSizeRotationPointSelection(this.rotationFacePointsPanel, PanelType.Rotation);
	}

	private void SizeFacePointsPanel_PositionChanged(object sender, PositionChangedEventArgs e)
	{
		ValidateSizeRotationPointSelection(this.SizeFacePointsPanel, PanelType.Size);
	}

	/// <summary>
	/// The validator's result is enabled; every other generator id on that panel is disabled.
	/// </summary>
	private void ValidateSizeRotationPointSelection(FacePanel panel, PanelType panelType)
	{
		var selectedPoints = panel.GetSelectedPoints();
		var enabledPoints = sizeRotationPointsSelectionValidator.ValidateSizeRotationPointSelection(selectedPoints, panelType);

		panel.SetPointEnabled(enabledPoints, true);
		panel.SetPointEnabled(this.facePointsGenerator.PointsIds.Except(enabledPoints), false);
	}

	private void enablePositionSlide_CheckedChanged(object sender, EventArgs e)
	{
		SizeFacePointsPanel.UseSliding =
			rotationFacePointsPanel.UseSliding = positionFacePointsPanel.UseSliding = enablePositionSlide.Checked;
	}

	private void tabControl1_Selected(object sender, TabControlEventArgs e)
	{
		// Selected is raised for other tab actions too; only real selections change the active
		// panel.
		if (e.Action != TabControlAction.Selected)
			return;
		HandleActivePanelChange(e.TabPage);
	}

	private void HandleActivePanelChange(TabPage tabPage)
	{
		// Throws if the page has no FacePanel. The X/Y boxes are hidden and disabled for panels
		// without an aim, such as the size and rotation panels.
		activePanel = tabPage.Controls.OfType<FacePanel>().First();
		UpdatePosXYValues();
		var showAim = activePanel.ShowAim;
		this.panelYPos.Visible = this.panelXPos.Visible = showAim;
		panelYPos.Enabled = panelXPos.Enabled          = showAim;
	}

	#region  точки привязки

	public event EventHandler<PositionChangedEventArgs> PositionChanged;

	public Tuple<SpriteLib.FacePoint, SpriteLib.FacePoint> GetRotation()
	{
		// Ordered selection, so the first and second points keep their order; null unless exactly
		// two are chosen.
		var points = rotationFacePointsPanel.GetSelectedPointsOrdered();
		return points.Count == 2 ? Tuple.Create(points[0], points[1]) : null;
	}

	public Tuple<SpriteLib.FacePoint, SpriteLib.FacePoint> GetSize()
	{
		// Null unless exactly two size points are selected.
		var points = SizeFacePointsPanel.GetSelectedPoints();
		return points.Count == 2 ? Tuple.Create(points[0], points[1]) : null;
	}

	#endregion

	/// <summary>
	/// The legend bitmaps were created by this control, so they are disposed here along with the
	/// designer components.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			components?.Dispose();
			if (legendImages != null)
			{
				foreach (var kv in legendImages)
				{
					kv.Value.Dispose();
				}

				legendImages.Clear();
			}
		}

		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		components = new System.ComponentModel.Container();
		predefinedPositionGroupBox = new GroupBox();
		predefinedPositionsComboBox = new ComboBox();
		panel6 = new Panel();
		legendFlowPanel = new FlowLayoutPanel();
		panel9 = new Panel();
		panelXPos = new Panel();
		enablePositionSlide = new CheckBox();
		posX = new NumericUpDown();
		label10 = new Label();
		panelYPosContainer = new Panel();
		panelYPos = new Panel();
		posY = new NumericUpDown();
		label11 = new Label();
		resetPositionButton = new Button();
		toolTip1 = new ToolTip(components);
		tabControl1 = new TabControl();
		tabPagePosition = new TabPage();
		positionFacePointsPanel = new FacePanel();
		tabPageSize = new TabPage();
		SizeFacePointsPanel = new FacePanel();
		tabPageRotation = new TabPage();
		rotationFacePointsPanel = new FacePanelOrdered();
		this.predefinedPositionGroupBox.SuspendLayout();
		this.panel6.SuspendLayout();
		this.panel9.SuspendLayout();
		this.panelXPos.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.posX)).BeginInit();
		this.panelYPosContainer.SuspendLayout();
		this.panelYPos.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.posY)).BeginInit();
		this.tabControl1.SuspendLayout();
		this.tabPagePosition.SuspendLayout();
		this.tabPageSize.SuspendLayout();
		this.tabPageRotation.SuspendLayout();
		this.SuspendLayout();
		// 
		// predefinedPositionGroupBox
		// 
		this.predefinedPositionGroupBox.Controls.Add(this.predefinedPositionsComboBox);
		this.predefinedPositionGroupBox.ForeColor = System.Drawing.SystemColors.HotTrack;
		this.predefinedPositionGroupBox.Location = new System.Drawing.Point(4, 3);
		this.predefinedPositionGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.predefinedPositionGroupBox.Name = "predefinedPositionGroupBox";
		this.predefinedPositionGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.predefinedPositionGroupBox.Size = new System.Drawing.Size(210, 46);
		this.predefinedPositionGroupBox.TabIndex = 0;
		this.predefinedPositionGroupBox.TabStop = false;
		this.predefinedPositionGroupBox.Text = "Типовые привязки:";
		// 
		// predefinedPositionsComboBox
		// 
		this.predefinedPositionsComboBox.Dock = System.Windows.Forms.DockStyle.Top;
		this.predefinedPositionsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.predefinedPositionsComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.predefinedPositionsComboBox.FormattingEnabled = true;
		this.predefinedPositionsComboBox.Location = new System.Drawing.Point(4, 19);
		this.predefinedPositionsComboBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.predefinedPositionsComboBox.Name = "predefinedPositionsComboBox";
		this.predefinedPositionsComboBox.Size = new System.Drawing.Size(202, 23);
		this.predefinedPositionsComboBox.TabIndex = 0;
		this.predefinedPositionsComboBox.SelectedIndexChanged += new System.EventHandler(this.predefinedPositionsComboBox_SelectedIndexChanged);
		// 
		// panel6
		// 
		this.panel6.Controls.Add(this.legendFlowPanel);
		this.panel6.Controls.Add(this.panel9);
		this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel6.Location = new System.Drawing.Point(0, 0);
		this.panel6.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.panel6.Name = "panel6";
		this.panel6.Size = new System.Drawing.Size(583, 106);
		this.panel6.TabIndex = 3;
		// 
		// legendFlowPanel
		// 
		this.legendFlowPanel.AutoScroll = true;
		this.legendFlowPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.legendFlowPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.legendFlowPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
		this.legendFlowPanel.Location = new System.Drawing.Point(0, 0);
		this.legendFlowPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.legendFlowPanel.Name = "legendFlowPanel";
		this.legendFlowPanel.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
		this.legendFlowPanel.Size = new System.Drawing.Size(366, 106);
		this.legendFlowPanel.TabIndex = 0;
		// 
		// panel9
		// 
		this.panel9.Controls.Add(this.predefinedPositionGroupBox);
		this.panel9.Controls.Add(this.panelXPos);
		this.panel9.Controls.Add(this.panelYPosContainer);
		this.panel9.Dock = System.Windows.Forms.DockStyle.Right;
		this.panel9.Location = new System.Drawing.Point(366, 0);
		this.panel9.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.panel9.Name = "panel9";
		this.panel9.Size = new System.Drawing.Size(217, 106);
		this.panel9.TabIndex = 0;
		// 
		// panelXPos
		// 
		this.panelXPos.Controls.Add(this.enablePositionSlide);
		this.panelXPos.Controls.Add(this.posX);
		this.panelXPos.Controls.Add(this.label10);
		this.panelXPos.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panelXPos.Location = new System.Drawing.Point(0, 52);
		this.panelXPos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.panelXPos.Name = "panelXPos";
		this.panelXPos.Size = new System.Drawing.Size(217, 27);
		this.panelXPos.TabIndex = 1;
		// 
		// enablePositionSlide
		// 
		this.enablePositionSlide.AutoSize = true;
		this.enablePositionSlide.Location = new System.Drawing.Point(111, 3);
		this.enablePositionSlide.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.enablePositionSlide.Name = "enablePositionSlide";
		this.enablePositionSlide.Size = new System.Drawing.Size(95, 19);
		this.enablePositionSlide.TabIndex = 9;
		this.enablePositionSlide.Text = "Скольжение";
		this.toolTip1.SetToolTip(this.enablePositionSlide, "Включает режим скольжения вдоль границы, если при изменении отдельной координаты прицел упрётся в границу.");
		this.enablePositionSlide.UseVisualStyleBackColor = true;
		this.enablePositionSlide.CheckedChanged += new System.EventHandler(this.enablePositionSlide_CheckedChanged);
		// 
		// posX
		// 
		this.posX.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.posX.Dock = System.Windows.Forms.DockStyle.Left;
		this.posX.Increment = new decimal(new int[]
		{
			50, 0, 0, 0
		});
		this.posX.Location = new System.Drawing.Point(31, 0);
		this.posX.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.posX.Maximum = new decimal(new int[]
		{
			26800, 0, 0, 0
		});
		this.posX.Minimum = new decimal(new int[]
		{
			26800, 0, 0, -2147483648
		});
		this.posX.Name = "posX";
		this.posX.Size = new System.Drawing.Size(71, 23);
		this.posX.TabIndex = 0;
		this.posX.Value = new decimal(new int[]
		{
			26800, 0, 0, 0
		});
		this.posX.ValueChanged += new System.EventHandler(this.OnPosXYChanged);
		// 
		// label10
		// 
		this.label10.Dock = System.Windows.Forms.DockStyle.Left;
		this.label10.Location = new System.Drawing.Point(0, 0);
		this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.label10.Name = "label10";
		this.label10.Size = new System.Drawing.Size(31, 27);
		this.label10.TabIndex = 0;
		this.label10.Text = "  X:  ";
		this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// panelYPosContainer
		// 
		this.panelYPosContainer.Controls.Add(this.panelYPos);
		this.panelYPosContainer.Controls.Add(this.resetPositionButton);
		this.panelYPosContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panelYPosContainer.Location = new System.Drawing.Point(0, 79);
		this.panelYPosContainer.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.panelYPosContainer.Name = "panelYPosContainer";
		this.panelYPosContainer.Size = new System.Drawing.Size(217, 27);
		this.panelYPosContainer.TabIndex = 2;
		// 
		// panelYPos
		// 
		this.panelYPos.AutoSize = true;
		this.panelYPos.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
		this.panelYPos.Controls.Add(this.posY);
		this.panelYPos.Controls.Add(this.label11);
		this.panelYPos.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panelYPos.Location = new System.Drawing.Point(0, 0);
		this.panelYPos.Margin = new System.Windows.Forms.Padding(0);
		this.panelYPos.Name = "panelYPos";
		this.panelYPos.Size = new System.Drawing.Size(154, 27);
		this.panelYPos.TabIndex = 11;
		// 
		// posY
		// 
		this.posY.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.posY.Dock = System.Windows.Forms.DockStyle.Left;
		this.posY.Increment = new decimal(new int[]
		{
			50, 0, 0, 0
		});
		this.posY.Location = new System.Drawing.Point(31, 0);
		this.posY.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.posY.Maximum = new decimal(new int[]
		{
			43700, 0, 0, 0
		});
		this.posY.Minimum = new decimal(new int[]
		{
			43700, 0, 0, -2147483648
		});
		this.posY.Name = "posY";
		this.posY.Size = new System.Drawing.Size(71, 23);
		this.posY.TabIndex = 0;
		this.posY.ValueChanged += new System.EventHandler(this.OnPosXYChanged);
		// 
		// label11
		// 
		this.label11.Dock = System.Windows.Forms.DockStyle.Left;
		this.label11.Location = new System.Drawing.Point(0, 0);
		this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.label11.Name = "label11";
		this.label11.Size = new System.Drawing.Size(31, 27);
		this.label11.TabIndex = 4;
		this.label11.Text = "  Y:  ";
		this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// resetPositionButton
		// 
		this.resetPositionButton.Dock = System.Windows.Forms.DockStyle.Right;
		this.resetPositionButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.resetPositionButton.Location = new System.Drawing.Point(154, 0);
		this.resetPositionButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.resetPositionButton.Name = "resetPositionButton";
		this.resetPositionButton.Size = new System.Drawing.Size(63, 27);
		this.resetPositionButton.TabIndex = 10;
		this.resetPositionButton.Text = "Reset";
		this.resetPositionButton.UseVisualStyleBackColor = true;
		this.resetPositionButton.Click += new System.EventHandler(this.resetButton_Click);
		// 
		// tabControl1
		// 
		this.tabControl1.Controls.Add(this.tabPagePosition);
		this.tabControl1.Controls.Add(this.tabPageSize);
		this.tabControl1.Controls.Add(this.tabPageRotation);
		this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabControl1.Location = new System.Drawing.Point(0, 106);
		this.tabControl1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.tabControl1.Name = "tabControl1";
		this.tabControl1.SelectedIndex = 0;
		this.tabControl1.Size = new System.Drawing.Size(583, 488);
		this.tabControl1.TabIndex = 4;
		this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
		// 
		// tabPagePosition
		// 
		this.tabPagePosition.Controls.Add(this.positionFacePointsPanel);
		this.tabPagePosition.Location = new System.Drawing.Point(4, 24);
		this.tabPagePosition.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.tabPagePosition.Name = "tabPagePosition";
		this.tabPagePosition.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.tabPagePosition.Size = new System.Drawing.Size(575, 460);
		this.tabPagePosition.TabIndex = 0;
		this.tabPagePosition.Text = "Position";
		this.tabPagePosition.UseVisualStyleBackColor = true;
		// 
		// positionFacePointsPanel
		// 
		this.positionFacePointsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.positionFacePointsPanel.HEIGHT = 595000;
		this.positionFacePointsPanel.ImgMargin = 0;
		this.positionFacePointsPanel.Location = new System.Drawing.Point(4, 3);
		this.positionFacePointsPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.positionFacePointsPanel.Name = "positionFacePointsPanel";
		this.positionFacePointsPanel.PointButtonSize = BitmapSize;
		this.positionFacePointsPanel.PositionValidator = null;
		this.positionFacePointsPanel.ShowAim = true;
		this.positionFacePointsPanel.Size = new System.Drawing.Size(567, 454);
		this.positionFacePointsPanel.SvgImage = null;
		this.positionFacePointsPanel.TabIndex = 2;
		this.positionFacePointsPanel.UseSliding = false;
		this.positionFacePointsPanel.WIDTH = 600000;
		this.positionFacePointsPanel.PositionChanged += new System.EventHandler<PositionChangedEventArgs>(this.activePanel_PositionChanged);
		this.positionFacePointsPanel.AfterPaint += this.PositionFacePointsPanel_OnPaint;
		// 
		// tabPageSize
		// 
		this.tabPageSize.Controls.Add(this.SizeFacePointsPanel);
		this.tabPageSize.Location = new System.Drawing.Point(4, 24);
		this.tabPageSize.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.tabPageSize.Name = "tabPageSize";
		this.tabPageSize.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.tabPageSize.Size = new System.Drawing.Size(575, 460);
		this.tabPageSize.TabIndex = 2;
		this.tabPageSize.Text = "Size";
		this.tabPageSize.UseVisualStyleBackColor = true;
		// 
		// SizeFacePointsPanel
		// 
		this.SizeFacePointsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.SizeFacePointsPanel.HEIGHT = 595000;
		this.SizeFacePointsPanel.ImgMargin = 0;
		this.SizeFacePointsPanel.Location = new System.Drawing.Point(4, 3);
		this.SizeFacePointsPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.SizeFacePointsPanel.Name = "SizeFacePointsPanel";
		this.SizeFacePointsPanel.PointButtonSize = BitmapSize;
		this.SizeFacePointsPanel.PositionValidator = null;
		this.SizeFacePointsPanel.ShowAim = false;
		this.SizeFacePointsPanel.Size = new System.Drawing.Size(567, 454);
		this.SizeFacePointsPanel.SvgImage = null;
		this.SizeFacePointsPanel.TabIndex = 2;
		this.SizeFacePointsPanel.UseSliding = false;
		this.SizeFacePointsPanel.WIDTH = 600000;
		this.SizeFacePointsPanel.PositionChanged += new System.EventHandler<PositionChangedEventArgs>(this.activePanel_PositionChanged);
		// 
		// tabPageRotation
		// 
		this.tabPageRotation.Controls.Add(this.rotationFacePointsPanel);
		this.tabPageRotation.Location = new System.Drawing.Point(4, 24);
		this.tabPageRotation.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.tabPageRotation.Name = "tabPageRotation";
		this.tabPageRotation.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.tabPageRotation.Size = new System.Drawing.Size(575, 460);
		this.tabPageRotation.TabIndex = 1;
		this.tabPageRotation.Text = "Rotation";
		this.tabPageRotation.UseVisualStyleBackColor = true;
		// 
		// rotationFacePointsPanel
		// 
		this.rotationFacePointsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.rotationFacePointsPanel.HEIGHT = 595000;
		this.rotationFacePointsPanel.ImgMargin = 0;
		this.rotationFacePointsPanel.Location = new System.Drawing.Point(4, 3);
		this.rotationFacePointsPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.rotationFacePointsPanel.Name = "rotationFacePointsPanel";
		this.rotationFacePointsPanel.PointButtonSize = BitmapSize;
		this.rotationFacePointsPanel.PositionValidator = null;
		this.rotationFacePointsPanel.RightClickToChangeDirectionTooltipText = "";
		this.rotationFacePointsPanel.ShowAim = false;
		this.rotationFacePointsPanel.Size = new System.Drawing.Size(567, 454);
		this.rotationFacePointsPanel.SvgImage = null;
		this.rotationFacePointsPanel.TabIndex = 2;
		this.rotationFacePointsPanel.UseSliding = false;
		this.rotationFacePointsPanel.WIDTH = 600000;
		this.rotationFacePointsPanel.PositionChanged += new System.EventHandler<PositionChangedEventArgs>(this.activePanel_PositionChanged);
		// 
		// SpriteControlBase
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.tabControl1);
		this.Controls.Add(this.panel6);
		this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
		this.Name = "SpriteControlBase";
		this.Size = new System.Drawing.Size(583, 594);
		this.predefinedPositionGroupBox.ResumeLayout(false);
		this.panel6.ResumeLayout(false);
		this.panel9.ResumeLayout(false);
		this.panelXPos.ResumeLayout(false);
		this.panelXPos.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.posX)).EndInit();
		this.panelYPosContainer.ResumeLayout(false);
		this.panelYPosContainer.PerformLayout();
		this.panelYPos.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.posY)).EndInit();
		this.tabControl1.ResumeLayout(false);
		this.tabPagePosition.ResumeLayout(false);
		this.tabPageSize.ResumeLayout(false);
		this.tabPageRotation.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	private GroupBox predefinedPositionGroupBox;
	private ComboBox predefinedPositionsComboBox;
	private Panel panel6;
	private Panel panel9;
	/// <summary>
	/// Source for GetPosition and GetWeighedPosition, and the only panel whose AfterPaint draws
	/// validation results.
	/// </summary>
	private FacePanel positionFacePointsPanel;
	private FlowLayoutPanel legendFlowPanel;
	private Button resetPositionButton;
	private NumericUpDown posX;
	private Label label10;
	private NumericUpDown posY;
	private Label label11;
	private ToolTip toolTip1;
	private CheckBox enablePositionSlide;
	private Panel panelXPos;
	private Panel panelYPosContainer;
	private Panel panelYPos;
	private TabControl tabControl1;
	private TabPage tabPagePosition;
	private TabPage tabPageRotation;
	private TabPage tabPageSize;
	private FacePanel SizeFacePointsPanel;
	/// <summary>
	/// A FacePanelOrdered, which supplies the GetSelectedPointsOrdered used by GetRotation.
	/// </summary>
	private FacePanelOrdered rotationFacePointsPanel;

	#endregion
}
