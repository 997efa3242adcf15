/*
 * Hosts the editing of sticker placement: a SpriteEditor created in the constructor owns the
 * working parameters (EditableParamsCopy) and drives this form through the UI interfaces it
 * implements, while the form raises PositionChanged, SizeValueChanged, CenterOffsetValueChanged
 * and button events back to it. One of four position controls is active at a time, picked by
 * PositionMode, and the Get/Set position calls are routed to it. The sticker's center point is
 * edited either in the X/Y boxes or by dragging an aim image over spriteView, kept as an offset
 * from the image center. For a sticker group, a table of linked stickers controls visibility,
 * blending and which position subgroup is edited. Load wires everything up after construction, and
 * FormClosed copies editor.Value back into Value.
 */
using PhotoTestTool2.Images;
using static PhotoTestTool2.Methods.SQMethodRasterization;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.PositionEditors.Common;
using PhotoTestTool2.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CoreUI;
using System.Linq;
using PhotoTestTool2.Methods;
using PhotoTestTool2.CustomUI.MenuDescriptor;
using PhotoTestTool2.TemplateExport;
using ControlLibrary.Sprite;
using SystemDialogs;

namespace PhotoTestTool2.PositionEditors.StickerEditor
{
    /// <summary>Form to configure sticker position.</summary>
    public partial class SpriteEditorForm : FormWithValue, IFormWithValue<SpriteEditorForm>, IStickerPositionEditorUI, IPositionEditorCommonUI, IMessageBoxProvider
    {
        /// <summary>
        /// Set to true only at the end of Load, so face feature changes and newly revealed previews
        /// are not passed to the editor while the form is still being set up.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// Set by the OK and Cancel handlers just before closing, so FormClosing does not ask about
        /// unsaved changes.
        /// </summary>
        private bool closedByButtons;
        /// <summary>
        /// True while the aim is being dragged, from a MouseDown on the aim until MouseUp or
        /// MouseLeave. While it is set, the offset and size value-change handlers return early, and
        /// painting uses _cachedPoint instead of the saved offset.
        /// </summary>
        private bool _aimMoveAllowed;
        /// <summary>
        /// Drag position in image pixels relative to the image center. It is written to
        /// EditableParamsCopy only on MouseUp.
        /// </summary>
        private Point _cachedPoint;

        /// <summary>
        /// The six preview views, in the order the index arguments of SetPreview, IsPreviewVisible
        /// and FitPreview use. The array is null until the constructor assigns it after
        /// InitializeComponent.
        /// </summary>
        private ControlLibrary.CustomImageView[] imageViews;

        /// <summary>
        /// Current step of the hover show/hide cycle that visibilityPanelTimer_Tick advances.
        /// </summary>
        private VisibilityPanelState visibilityPanelState;
        /// <summary>
        /// Starts at the enum's zero value, so assigning that same value first through PositionMode
        /// runs no mode change handling.
        /// </summary>
        private PositionModeEnum positionMode;

        private readonly SpriteEditor editor;

        public PositionModeEnum PositionMode
        {
            get => positionMode;
            set
            {
                // Only a real change reaches HandlePositionModeChange, which pushes the mode to
                // the editor and swaps the visible control. Re-assigning the current mode leaves
                // the controls and the editor's object filter fields untouched.
                if (positionMode != value)
                {
                    positionMode = value;
                    HandlePositionModeChange(value);
                }
            }
        }

        /// <summary>Returns CurrentSpriteControl depending on selected radioButton </summary>
        private SpriteControlBase CurrentSpriteControl
        {
            get
            {
                // Each of the four modes maps to exactly one control, and any other value throws.
                // The position, size and rotation calls therefore fail for a mode outside these
                // four.
                switch (PositionMode)
                {
                    case PositionModeEnum.Face: return facePositionControl;
                    case PositionModeEnum.Skeleton: return skeletonPositionControl;
                    case PositionModeEnum.AnimalFace: return animalFacePositionControl;
                    case PositionModeEnum.Tattoo: return tattooFacePositionControl;
                    default: throw new InvalidOperationException("Unknown PositionMode:" + PositionMode.ToString());
                }
            }
        }

        /// <summary>
        /// Factory for the IFormWithValue pattern, since the constructor is private.
        /// </summary>
        public static SpriteEditorForm Create(object value, ITypeDescriptorContext context, IServiceProvider provider)
        {
            return new SpriteEditorForm(value, context, provider);
        }

        /// <summary>
        /// These localized texts serve both as column Name and as the key the cell handlers compare
        /// against. If two resources gave the same text, those checks could not tell the columns
        /// apart.
        /// </summary>
        private readonly string visibilityColumnName = StringResources.SpriteFormColumnVisibility;
        private readonly string blendingColumnName = StringResources.SpriteFormColumnBlending;
        private readonly string nameColumnName = StringResources.SpriteFormColumnStickerName;
        private readonly string subGroupColumnName = StringResources.SpriteFormColumnSubgroup;

        /// <summary>
        /// The aim image is decoded from resource bytes on first use and then reused for both the
        /// hit test and the painting.
        /// </summary>
        private readonly Lazy<Image> aim3ImgLazy = new Lazy<Image>(() => ImageUtils.ImageFromBytes(Resources.aim3));

        private SpriteEditorForm(object value, ITypeDescriptorContext context, IServiceProvider provider) : base(value, context, provider)
        {
            loaded = false;
            _aimMoveAllowed = false;

            // InitializeComponent must run first, because DPI handling and localization touch the
            // designer-created controls.
            InitializeComponent();
            HandleHighDpi();
            LocalizeComponent();

            imageViews = new[] { imageView1, imageView2, imageView3, imageView4, imageView5, imageView6 };
            messageBoxImpl = new MessageBoxProviderImpl(this);
            // The editor is created last and receives this form as its UI, so imageViews and
            // messageBoxImpl already exist if it calls back into the form.
            editor = new SpriteEditor(this, value, provider, true);
        }

        private void LocalizeComponent()
        {
            // Only fixed captions are set here. Load later replaces the window title Text with the
            // group title or the sticker name title, and HandlePositionModeChange rewrites the two
            // size labels for each mode.
            drawBordersAndAimCheckbox.Text = StringResources.SpriteFormCheckShowFrameAndPoint;
            cancelButton.Text = StringResources.ButtonCancel;
            autoPreviewCheckBox.Text = StringResources.SpriteFormCheckAutoPreview;

            lblOffsetDescription.Text = StringResources.SpriteFormLabelCenterPointNotice;
            resetOffsetButton.Text = StringResources.SpriteFormButtonReset;
            lblFaceFeatureSize.Text = StringResources.SpriteFormLabelFaceFeatureSize;
            lblFaceSizePercentsOf.Text = StringResources.SpriteFormLabelPercentFrom;

            spriteView.PhoneButtonText = StringResources.SpriteFormPhoneButton;
            spriteView.FitButtonText = StringResources.ButtonFit;

            imageView1.PhoneButtonText = StringResources.SpriteFormPhoneButton;
            imageView1.FitButtonText = StringResources.ButtonFit;
            imageView2.PhoneButtonText = StringResources.SpriteFormPhoneButton;
            imageView2.FitButtonText = StringResources.ButtonFit;
            imageView3.PhoneButtonText = StringResources.SpriteFormPhoneButton;
            imageView3.FitButtonText = StringResources.ButtonFit;
            imageView4.PhoneButtonText = StringResources.SpriteFormPhoneButton;
            imageView4.FitButtonText = StringResources.ButtonFit;
            imageView5.PhoneButtonText = StringResources.SpriteFormPhoneButton;
            imageView5.FitButtonText = StringResources.ButtonFit;
            imageView6.PhoneButtonText = StringResources.SpriteFormPhoneButton;
            imageView6.FitButtonText = StringResources.ButtonFit;

            visibilityPanelButton.VerticalText = StringResources.SpriteFormButtonVisibility;

            cancelProgressButton.Text = StringResources.ButtonCancel;
            previewButton.Text = StringResources.SpriteFormButtonProcess;
            label8.Text = StringResources.SpriteFormLabelResultsPreview;

            visibilityPanel.Title = StringResources.SpriteFormPanelGroup;

            CopyParamsDropDownButton.Text = StringResources.SpriteFormMenuCopyFrom;
            PositionModeToolStripMenuItem.Text = StringResources.SpriteEditorForm_LocalizeComponent_PositioningByTheObject;
            toolStripFacePosition.Text = StringResources.SpriteEditorForm_LocalizeComponent_PositioningByTheHumanFace;
            toolStripSkeletonPosition.Text = StringResources.SpriteEditorForm_LocalizeComponent_PositioningByTheHumanSkeleton;
            toolStripAnimalFacePosition.Text = StringResources.SpriteEditorForm_LocalizeComponent_PositioningByTheAnimalFace;
            toolStripTattooPosition.Text = StringResources.SpriteEditorForm_LocalizeComponent_Tattoo;
            ObjectFilterToolStripMenuItem.Text = StringResources.SpriteEditorForm_LocalizeComponent_ObjectsFilterAndErrorHandling;
            helpToolStripMenuItem.Text = StringResources.SpriteFormMenuHelp;
            ShowHelpToolStripMenuItem.Text = StringResources.SpriteFormMenuOnlineHelp;

            Text = StringResources.SpriteFormTitle;

            lblCaption.Text = StringResources.SpriteFormLabelCenterPoint;
            moreLayersToolStripMenuItem.Text = StringResources.SpriteFormImportMenuItem;
        }


        private void HandleHighDpi()
        {
            // Designer maximum sizes are in logical units, so they are scaled to the form's DPI to
            // keep the warning labels wrapping at the intended width.
            warningLabel.MaximumSize = LogicalToDeviceUnits(warningLabel.MaximumSize);
            lblObjectFilterConflictWarning.MaximumSize = LogicalToDeviceUnits(lblObjectFilterConflictWarning.MaximumSize);
            // Mono sizes an auto-sized NumericUpDown to a few pixels: the offset and size boxes keep a fixed size.
            offsetX.AutoSize = offsetY.AutoSize = faceSizeValue.AutoSize = false;
            // 53 by 20 logical units becomes about 80 by 30 pixels at 150% scaling.
            offsetX.Size = offsetY.Size = faceSizeValue.Size = LogicalToDeviceUnits(new Size(53, 20));
        }

        private void _updateImageBox(Cyotek.Windows.Forms.ImageBox imageBox, string imagePath)
        {
            // The work is marshalled to the UI thread. From another thread it is queued with
            // BeginInvoke, so the image may change after this method returns. The old image is
            // disposed before the new file is loaded into the box.
            InvokeIfRequired(() =>
            {
                ImageUtils.DisposeImage(imageBox.Image);
                imageBox.Image = ImageUtils.LocklessLoadImage(imagePath);
            });
        }

        private void UpdateOffsetView()
        {
            // The stored offset uses image coordinates, where Y grows downward. The Y box shows it
            // negated, so up is positive: an offset of (10, -25) appears as X 10, Y 25.
            int topY = editor.EditableParamsCopy.SpriteCenterOffset.Y * -1;

            // Assigning Value raises ValueChanged when the number differs, which runs
            // offsetXY_ValueChanged. NumericUpDown also throws if the offset lies outside the
            // box's Minimum/Maximum.
            offsetX.Value = editor.EditableParamsCopy.SpriteCenterOffset.X;
            offsetY.Value = topY;
            // Repaints spriteView so the aim is drawn at the new offset.
            spriteView.ImageBox.Invalidate();
        }

        private void UpdateOffsetViewFromCache()
        {
            // Used during a drag. offsetXY_ValueChanged ignores these updates while
            // _aimMoveAllowed is set, so listeners are told nothing until the drag is committed on
            // MouseUp.
            offsetX.Value = _cachedPoint.X;
            offsetY.Value = _cachedPoint.Y * -1;
            spriteView.ImageBox.Invalidate();
        }

        private void StickerEditorForm_Load(object sender, EventArgs e)
        {
            closedByButtons = false;

            // All four position controls get their localizer, predefined positions and default
            // before Initialize, inside one suspended layout pass.
            this.SuspendLayout();
            facePositionControl.PredefinedPositions = editor.PredefinedFacePositions;
            facePositionControl.DefaultPosition = editor.DefaultFacePosition;
            facePositionControl.Localizer = PositionEditorCommons<Methods.SQMethodFaceInsertion.EditableParams>.SpriteControlLocalizer;
            facePositionControl.Initialize();
            skeletonPositionControl.Localizer = PositionEditorCommons<Methods.SQMethodFaceInsertion.EditableParams>.SpriteControlLocalizer;
            skeletonPositionControl.PredefinedPositions = editor.PredefinedSkeletonPositions;
            skeletonPositionControl.DefaultPosition = editor.DefaultSkeletonPosition;
            skeletonPositionControl.Initialize();
            // The skeleton, animal face and tattoo controls forward PositionChanged right after
            // Initialize, while the face control's handler is attached only after editor.UIReady.
            skeletonPositionControl.PositionChanged += SpriteSettings_PositionChanged;
            animalFacePositionControl.Localizer = PositionEditorCommons<Methods.SQMethodFaceInsertion.EditableParams>.SpriteControlLocalizer;
            animalFacePositionControl.PredefinedPositions = editor.PredefinedAnimalFacePositions;
            animalFacePositionControl.DefaultPosition = editor.DefaultAnimalFacePosition;
            animalFacePositionControl.Initialize();
            animalFacePositionControl.PositionChanged += SpriteSettings_PositionChanged;
            tattooFacePositionControl.Localizer = PositionEditorCommons<Methods.SQMethodFaceInsertion.EditableParams>.SpriteControlLocalizer;
            tattooFacePositionControl.PredefinedPositions = editor.PredefinedTattooFacePositions;
            tattooFacePositionControl.DefaultPosition = editor.DefaultTattooFacePositions;
            tattooFacePositionControl.Initialize();
            tattooFacePositionControl.PositionChanged += SpriteSettings_PositionChanged;
            this.ResumeLayout(true);

            // ValueMember and DisplayMember are set before DataSource, so the binding uses them
            // from the start.
            faceFeatures.ValueMember = nameof(FaceFeatureDescription.Value);
            faceFeatures.DisplayMember = nameof(FaceFeatureDescription.FaceCaption);
            faceFeatures.DataSource = editor.FaceFeatures;

            // The auto-preview handler is attached after UIReady, so a change to the checkbox made
            // during UIReady is not forwarded by this subscription.
            editor.UIReady();
            autoPreviewCheckBox.CheckedChanged += autoPreviewCheckBox_CheckedChanged;

            facePositionControl.PositionChanged += SpriteSettings_PositionChanged;

            // By default the visibility panel starts hidden. When several position subgroups exist
            // it is shown and pinned instead; otherwise the hover timer is enabled.
            visibilityPanelState = VisibilityPanelState.Hidden;
            visibilityPanel.Visible = false;
            if (editor.SpriteGroup != null)
            {
                // With AutoGenerateColumns off, only the columns added below appear. Each one
                // binds through DataPropertyName to a property of the LinkedMethods items.
                spritesTable.RowHeadersVisible = false;
                spritesTable.AutoGenerateColumns = false;

                var visibilityColumn = new DataGridViewCheckBoxColumn()
                {
                    Name = visibilityColumnName,
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                    DataPropertyName = "Visible"
                };

                var blendingColumn = new DataGridViewCheckBoxColumn()
                {
                    Name = blendingColumnName,
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                    DataPropertyName = "UseBlending"
                };

                var nameColumn = new DataGridViewTextBoxColumn()
                {
                    Name = nameColumnName,
                    ReadOnly = true,
                    AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
                    DataPropertyName = "Name"
                };

                // More than one entry in DifferentParams means the group's stickers do not share
                // one position. A column for choosing which subgroup is being edited is added, and
                // it is added first so it ends up leftmost.
                if (editor.DifferentParams.Count > 1)
                {
                    var subGroupColumn = new DataGridViewCheckBoxColumn()
                    {
                        Name = subGroupColumnName,
                        AutoSizeMode = DataGridViewAutoSizeColumnMode.None,
                        DataPropertyName = "PositionUsed"
                    };
                    spritesTable.Columns.Add(subGroupColumn);
                    
                    var linkText = StringResources.SpriteFormGroupPositionWarningLinkText;
                    warningLabel.Text = string.Format(StringResources.SpriteFormGroupPositionWarningFmt2, subGroupColumnName, linkText);
                    // Only the link text inside the formatted message becomes clickable. Searching
                    // from the end picks its last occurrence in the message.
                    int startIndexOfLinkText = warningLabel.Text.LastIndexOf(linkText, StringComparison.Ordinal);
                    warningLabel.Links.Add(startIndexOfLinkText, linkText.Length);
                    warningLabel.Visible = true;

                    lblObjectFilterConflictWarning.Text = StringResources.SpriteFormGroupPositionWarningCheckConflicts;
                    lblObjectFilterConflictWarning.Links.Clear();
                    lblObjectFilterConflictWarning.Visible = true;

                    visibilityPanelState = VisibilityPanelState.Shown;
                    visibilityPanel.Visible = true;
                    // Pinning the panel raises ClipEvent, whose handler switches the hover timer
                    // according to the pin state.
                    visibilityPanel.Clip();
                }
                else
                {
                    visibilityPanelTimer.Enabled = true;
                }

                spritesTable.Columns.Add(visibilityColumn);
                spritesTable.Columns.Add(blendingColumn);
                spritesTable.Columns.Add(nameColumn);

                // The data source is set after all columns exist, so every column binds
                // immediately.
                spritesTable.DataSource = editor.LinkedMethods;

                Text = StringResources.SpriteFormGroupTitle;
            }
            else
            {
                // A single sticker shows its own image in spriteView, and the group table's right
                // panel is hidden.
                spriteView.ImageBox.Image = ImageUtils.LocklessLoadImage(editor.StickerViewImagePath);
                rightPanel.Visible = false;
                Text = string.Format(StringResources.SpriteFormTitleFmt1, editor.StickerName);
            }

            // These handlers implement dragging the aim over spriteView to set the center offset.
            spriteView.ImageBox.MouseDown += imageBox_MouseDown;
            spriteView.ImageBox.MouseUp += imageBox_MouseUp;
            spriteView.ImageBox.MouseMove += imageBox_MouseMove;
            spriteView.ImageBox.MouseLeave += imageBox_MouseLeave;

            // Maximizing comes before ZoomToFit, so the zoom fits the final window size.
            this.WindowState = FormWindowState.Maximized;
            spriteView.ImageBox.ZoomToFit();

            AdjustLeftPanelSize();
            // Set before the final refresh, so from now on face feature changes and newly shown
            // previews reach the editor.
            loaded = true;

            // UpdateSpritesView replaces the spriteView image only when the first visible linked
            // sticker has a group, so a single sticker keeps the image loaded above.
            UpdateSpritesView();
            UpdateOffsetView();
        }

        private void AdjustLeftPanelSize()
        {
            // set splitters to min width
            splitContainer1.SplitterDistance = 100;
            // Both splitters are first set to small values so the later distances start from a
            // known layout. panelMargin is 300 logical units, scaled to device pixels.
            splitOffset.SplitterDistance = 10;
            var panelMargin = LogicalToDeviceUnits(300);

            Func<IEnumerable<Control>, int> horizontalSum = x => x.Sum(control => control.Width + control.Margin.Left + control.Margin.Right);
            Func<IEnumerable<Control>, int> verticalSum = x => x.Sum(control => control.Height + control.Margin.Top + control.Margin.Bottom);

            // Each row's width is the sum of its label, box and unit label, margins included. For
            // example, two rows of 150 px each plus panel margins of 3 and 3 give a width of 306,
            // and an outer splitter of 606 at 100% scaling.
            var xOffsetLabelSumWidth = horizontalSum(new Control[] { lblOffsetX, offsetX, lblPxX });
            var yOffsetLabelSumWidth = horizontalSum(new Control[] { lblOffsetY, offsetY, lblPxY });
            var width = xOffsetLabelSumWidth + yOffsetLabelSumWidth
                        + panelOffset.Margin.Left + panelOffset.Margin.Right;

            // width = sum of width of all controls in panel
            splitContainer1.SplitterDistance = width + panelMargin;
            splitOffset.SplitterDistance = width;

            // Workaround initializing splitter distance
            // https://stackoverflow.com/a/28400949/4734182
            this.PerformLayout();

            // splitter distance = sum of heights of all visible controls in left panel
            var height = verticalSum(flowOffsetMain.Controls.Cast<Control>().Where(x => x.Visible));

            // Heights are measured after the layout pass, so the flow panel has already wrapped at
            // its new width. Only visible controls count, so the result changes between position
            // modes.
            splitContainer2.SplitterDistance = height;
            
            this.PerformLayout();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Closes only when Save succeeds; otherwise the form stays open with the edits intact.
            if (editor.Save())
            {
                // Set before Close, so FormClosing skips the unsaved changes prompt.
                closedByButtons = true;
                Close(DialogResult.OK);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // The flag suppresses the prompt, so Cancel drops the edits without asking.
            closedByButtons = true;
            Close(DialogResult.Cancel);
        }

        private void SpriteEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Every preview image and the sprite image are disposed and nulled, so the later
            // Dispose finds no image to dispose again.
            editor.UIClose();
            foreach (var customPV in imageViews)
            {
                var imageBox = customPV.ImageBox;
                ImageUtils.DisposeImage(imageBox.Image);
                imageBox.Image = null;
            }
            ImageUtils.DisposeImage(spriteView.ImageBox.Image);
            spriteView.ImageBox.Image = null;

            // Copies the editor's result into the form's Value after the UI is torn down.
            Value = editor.Value;
        }

        private void faceFeatures_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored during Load and while nothing is selected. Otherwise the selected value is
            // written into the working size parameters and a preview is requested.
            if (!loaded || faceFeatures.SelectedValue == null)
                return;
            var item = (FaceFeature) faceFeatures.SelectedValue;
            editor.EditableParamsCopy.Size.Feature = item;
            editor.DoPreviewIfAllowed();
        }

        private void sizeValue_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter moves ActiveControl off the size box, to lblFaceFeatureSize.
            if (e.KeyCode == Keys.Enter)
            {
                ActiveControl = lblFaceFeatureSize;
            }
        }

        private Image aim3Img => aim3ImgLazy.Value;

        private void imageBox_MouseDown(object sender, MouseEventArgs e)
        {
            var imageBox = spriteView.ImageBox;

            // Hit test: the aim is drawn centered on the current offset, so a press counts only
            // inside the aim's scaled rectangle around that point.
            var ptLoc = PointFromImage(imageBox, editor.EditableParamsCopy.SpriteCenterOffset);


            // Integer halving happens before scaling. For a 32×32 aim at 100% with the offset at
            // (200,150) on screen, the press must land between x 184–216 and y 134–166.
            var halfWidth = LogicalToDeviceUnits(aim3Img.Width/2);
            var halfHeight = LogicalToDeviceUnits(aim3Img.Height/2);

            var x1 = ptLoc.X - halfWidth;
            var x2 = ptLoc.X + halfWidth;
            var y1 = ptLoc.Y - halfHeight;
            var y2 = ptLoc.Y + halfHeight;
            // A press outside the aim returns without changes, so the image box keeps its normal
            // panning.
            if (e.X < x1 || e.X > x2 || e.Y < y1 || e.Y > y2)
                return;

           
            _aimMoveAllowed = true;

            // During the drag the cursor is confined to the image box, and panning and zoom are
            // turned off so the drag moves only the aim.
            Cursor.Clip = imageBox.RectangleToScreen(new Rectangle(Point.Empty, imageBox.ClientSize));
            imageBox.PanMode = Cyotek.Windows.Forms.ImageBoxPanMode.None;
            imageBox.AllowZoom = false;

            // The drag starts from the pressed point, not the aim center, so the offset jumps by
            // up to half the aim size.
            _cachedPoint = PointToImage(imageBox, e.X, e.Y);
        }
        private void imageBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (_aimMoveAllowed)
            {
                // The flag is cleared first, so the offset box updates below are treated as normal
                // edits.
                _aimMoveAllowed = false;

                var imageBox = spriteView.ImageBox;
                imageBox.PanMode = Cyotek.Windows.Forms.ImageBoxPanMode.Both;
                imageBox.AllowZoom = true;
                // An empty rectangle releases the cursor confinement set on MouseDown.
                Cursor.Clip = new Rectangle();

                // The cached drag point is committed to the working parameters only here.
                editor.EditableParamsCopy.SpriteCenterOffset = new Point(_cachedPoint.X, _cachedPoint.Y);
                UpdateOffsetView();
                editor.DoPreviewIfAllowed();
            }
        }
        private void imageBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (_aimMoveAllowed)
            {
                // Each move updates the cache and the offset boxes and repaints.
                // EditableParamsCopy is not touched until MouseUp.
                _cachedPoint = PointToImage(spriteView.ImageBox, e.X, e.Y);
                UpdateOffsetViewFromCache();
            }
        }
        private void imageBox_MouseLeave(object sender, EventArgs e)
        {
            // Leaving the image box ends the drag without saving _cachedPoint. The pan mode, zoom
            // and cursor clip set in MouseDown are restored here, because MouseUp skips them once
            // the drag has ended.
            if (_aimMoveAllowed)
            {
                var imageBox = spriteView.ImageBox;
                imageBox.PanMode = Cyotek.Windows.Forms.ImageBoxPanMode.Both;
                imageBox.AllowZoom = true;
                Cursor.Clip = new Rectangle();
                // Repaints so the aim returns to the saved offset, because painting now reads
                // EditableParamsCopy again.
                imageBox.Invalidate();
            }
            _aimMoveAllowed = false;
        }

        private void resetOffsetButton_Click(object sender, EventArgs e)
        {
            // (0, 0) puts the center point back at the image center.
            editor.EditableParamsCopy.SpriteCenterOffset = new Point(0, 0);
            UpdateOffsetView();
            editor.DoPreviewIfAllowed();
        }

        private Point PointToImage(Cyotek.Windows.Forms.ImageBox imageBox, int x, int y)
        {
            // Expects an image in the box. The box maps control coordinates to image pixels, then
            // half the image size is subtracted. In a 400×300 image, pixel (250,100) becomes
            // (50,-50).
            Size imagesize = imageBox.Image.Size;
            var p = imageBox.PointToImage(x, y);

            Point hotpoint = new Point(imagesize.Width/2, imagesize.Height/2);
            p.X -= hotpoint.X;
            p.Y -= hotpoint.Y;
            return p;
        }

        private Point PointFromImage(Cyotek.Windows.Forms.ImageBox imageBox, Point point)
        {
            return PointFromImage(imageBox, point.X, point.Y);
        }
        /// <summary>
        /// Inverse of PointToImage. Half the image size is added back, and GetOffsetPoint maps
        /// image pixels to control coordinates under the current zoom and scroll. With a 400×300
        /// image, (50,-50) becomes pixel (250,100) before that mapping.
        /// </summary>
        private Point PointFromImage(Cyotek.Windows.Forms.ImageBox imageBox, int x, int y)
        {
            Size imagesize = imageBox.Image.Size;
            var p = new Point(x + imagesize.Width/2, y + imagesize.Height/2);
            return imageBox.GetOffsetPoint(p);
        }

        private void spriteView_ImageBoxPaint(object sender, PaintEventArgs e)
        {
            var imageBox = sender as Cyotek.Windows.Forms.ImageBox;
            // Nothing is drawn when the sender is not an ImageBox or holds no image.
            if (imageBox?.Image == null)
                return;

            var g = e.Graphics;

            // During a drag the aim follows the cached point; otherwise it sits at the saved
            // offset.
            var ptSrc = _aimMoveAllowed ? _cachedPoint : editor.EditableParamsCopy.SpriteCenterOffset;
            var pt = PointFromImage(imageBox, ptSrc);
            // The aim is shifted by half its scaled size so its center lands on the point.
            pt.X -= LogicalToDeviceUnits(aim3Img.Width / 2);
            pt.Y -= LogicalToDeviceUnits(aim3Img.Height / 2);
            g.DrawImage(aim3Img, pt);
        }


        private void offsetXY_ValueChanged(object sender, EventArgs e)
        {
            // Skipped while dragging, because the boxes are then being driven from the cache.
            if (_aimMoveAllowed)
                return;

            CenterOffsetValueChanged?.Invoke(this, e);
            // The boxes are rewritten from EditableParamsCopy, so they end up showing whatever the
            // listeners stored.
            UpdateOffsetView();
        }

        private void drawBordersAndAimCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the frame and point overlay only requests a new preview.
            editor.DoPreviewIfAllowed();
        }

        private void spritesTable_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // update preview only if we don't update preview manually later
            if (spritesTable.Columns[e.ColumnIndex].Name != subGroupColumnName)
            {
                editor.DoPreviewIfAllowed();
            }
        }

        private void spritesTable_SelectionChanged(object sender, EventArgs e)
        {
            // remove blue selection
            spritesTable.ClearSelection();
        }

        private void spritesTable_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // one click checkbox editing mode
            if (spritesTable.CurrentCell is DataGridViewCheckBoxCell currentCheckBoxCell)
            {
                // Counted from the bound items, which still hold the committed values, so the
                // pending click is not included yet.
                var visibilityCount = editor.LinkedMethods.Count(methodInfo => methodInfo.Visible);
                // EditingCellFormattedValue holds the pending checkbox state, so false here means
                // the click is trying to uncheck the box.
                if (visibilityCount == 1 && currentCheckBoxCell.OwningColumn.Name == visibilityColumnName
                    && !(bool) currentCheckBoxCell.EditingCellFormattedValue)
                {
                    // There is only one visible sticker, can't make it invisible.
                    spritesTable.CancelEdit();
                }
                else if (currentCheckBoxCell.OwningColumn.Name == subGroupColumnName)
                {
                    // if checkbox editing canceled or checkbox not changed
                    if (!(bool) currentCheckBoxCell.EditingCellFormattedValue)
                    {
                        // Can't deselect sticker position, there should be at least one selected.
                        spritesTable.CancelEdit();
                    }
                    else if (spritesTable.IsCurrentCellDirty)
                    {
                        // The row's position is copied into the editor first. If the editor
                        // refuses, the edit is cancelled and the old subgroup stays checked.
                        if (editor.CopyPositionFromItem(editor.LinkedMethods[currentCheckBoxCell.RowIndex].originalMethod))
                        {
                            // All rows sharing the clicked row's diffIndex become checked and the
                            // rest unchecked. For diffIndex values [0,0,1], clicking the third row
                            // leaves only that row checked. Rows are matched to LinkedMethods by
                            // row index.
                            var currentDiffIndex = editor.LinkedMethods[currentCheckBoxCell.RowIndex].diffIndex;
                            foreach (DataGridViewRow row in spritesTable.Rows)
                            {
                                var cell = row.Cells[currentCheckBoxCell.ColumnIndex];
                                if (editor.LinkedMethods[cell.RowIndex].diffIndex == currentDiffIndex)
                                    cell.Value = true;
                                else cell.Value = false;
                            }

                            spritesTable.CommitEdit(DataGridViewDataErrorContexts.Commit);
                            spritesTable.EndEdit();
                        }
                        else
                        {
                            spritesTable.CancelEdit();
                        }
                    }
                }
                else
                {
                    // Other checkbox columns commit on the first click instead of waiting for the
                    // cell to lose focus.
                    spritesTable.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    spritesTable.EndEdit();
                    // The visibility change has been committed by now, so the redrawn composite
                    // includes the toggled sticker.
                    if (currentCheckBoxCell.OwningColumn.Name == visibilityColumnName)
                        UpdateSpritesView();
                }
                
                // Repaints the checkbox states that were changed from code.
                spritesTable.Refresh();
            }
        }

        private void UpdateSpritesView()
        {
            // Sprites of the visible linked stickers, in list order.
            var selectedStickers = editor.LinkedMethods.Where(x => x.Visible).Select<SpriteEditor.MethodDisplayInfo, TemplateSpriteInfo>(x => x.method.Sprite);
            var firstSticker = selectedStickers.FirstOrDefault();
            if (firstSticker != null && firstSticker.group != null)
            {
                var oldImage = spriteView.ImageBox.Image;
                // The stickers are composited into the group's bounds with ImageSharp and
                // converted to a bitmap. The ImageSharp image is disposed by the using block, and
                // the previous bitmap is disposed only after the new one is in place.
                using (SixLabors.ImageSharp.Image newImg = ImageExporter.MakeImage(selectedStickers, firstSticker.group.Bounds))
                {
                    spriteView.ImageBox.Image = newImg.ToBitmap();
                    ImageUtils.DisposeImage(oldImage);
                }
            }
        }

        private void titledPanel1_ClipEvent(object sender, TitledPanel.ClipEventArgs e)
        {
            // A pinned panel stops the hover timer so it stays open; unpinning turns hover show
            // and hide back on.
            visibilityPanelTimer.Enabled = !e.Checked;
        }

        private void titledPanel1_CloseEvent(object sender, EventArgs e)
        {
            // Closing hides the panel immediately and resets the hover state, without changing the
            // timer.
            visibilityPanel.HidePanel();
            visibilityPanelState = VisibilityPanelState.Hidden;
        }

        private void visibilityPanelTimer_Tick(object sender, EventArgs e)
        {
            // Showing and hiding each need two consecutive ticks. Hovering the button moves Hidden
            // to BeforeShow, then to Shown on the next tick. Leaving both button and panel moves
            // Shown to BeforeHide, then to Hidden. Returning during BeforeHide cancels the hide.
            if (visibilityPanelButton.ClientRectangle.Contains(visibilityPanelButton.PointToClient(MousePosition)))
            {
                if (visibilityPanelState == VisibilityPanelState.Hidden)
                {
                    // BeforeShow is kept while the pointer is elsewhere, so the next tick over the
                    // button shows the panel at once.
                    visibilityPanelState = VisibilityPanelState.BeforeShow;
                    // display only when visibilityPanel is hide
                }
                else if (visibilityPanelState == VisibilityPanelState.BeforeShow)
                {
                    visibilityPanel.ShowPanel();
                    visibilityPanelState = VisibilityPanelState.Shown;
                }
                else if (visibilityPanelState == VisibilityPanelState.BeforeHide)
                {
                    visibilityPanelState = VisibilityPanelState.Shown;
                }
            }
            else if (visibilityPanel.ClientRectangle.Contains(visibilityPanel.PointToClient(MousePosition)))
            {
                if (visibilityPanelState == VisibilityPanelState.BeforeHide)
                    visibilityPanelState = VisibilityPanelState.Shown;
            }
            else
            {
                if (visibilityPanelState == VisibilityPanelState.Shown)
                {
                    visibilityPanelState = VisibilityPanelState.BeforeHide;
                    // hide only when visibilityPanel is shown
                }
                else if (visibilityPanelState == VisibilityPanelState.BeforeHide)
                {
                    visibilityPanel.HidePanel();
                    visibilityPanelState = VisibilityPanelState.Hidden;
                }
            }
        }

        /// <summary>
        /// Hover states used by visibilityPanelTimer_Tick.
        /// </summary>
        private enum VisibilityPanelState
        {
            Shown,
            Hidden,
            BeforeShow,
            BeforeHide
        }

        private void tableLayoutPanel1_Resize(object sender, EventArgs e)
        {
            // Resize can arrive from InitializeComponent before the constructor assigns
            // imageViews.
            if (imageViews == null)
                return;
            Size size = tableLayoutPanel1.Size;
            // Thresholds are in logical units. The grid has 3 columns from 1000 wide, 2 from 600,
            // otherwise 1, and 2 rows from 600 high, otherwise 1. For example, 800×700 at 100%
            // gives 2×2 with weights 0.5, so four previews show.
            int numColumns = 3;
            if (size.Width < this.LogicalToDeviceUnits(600))
            {
                numColumns = 1;
            }
            else if (size.Width < this.LogicalToDeviceUnits(1000))
            {
                numColumns = 2;
            }
            int numRows = 2;
            if (size.Height < this.LogicalToDeviceUnits(600))
            {
                numRows = 1;
            }
            float weightColumns = 1f / (float) numColumns;
            float weightRows = 1f / (float) numRows;
            int i;
            for (i = 0; i < numColumns; i++)
            {
                tableLayoutPanel1.ColumnStyles[i].Width = weightColumns;
            }
            // Columns and rows past the chosen count get zero size.
            while (i < tableLayoutPanel1.ColumnCount)
            {
                tableLayoutPanel1.ColumnStyles[i++].Width = 0f;
            }
            for (i = 0; i < numRows; i++)
            {
                tableLayoutPanel1.RowStyles[i].Height = weightRows;
            }
            while (i < tableLayoutPanel1.RowCount)
            {
                tableLayoutPanel1.RowStyles[i++].Height = 0f;
            }
            int visiblePreviews = imageViews.Count(x => x.Visible);
            foreach (Control c in imageViews)
            {
                // A view is visible only when its grid cell falls inside the active columns and
                // rows.
                c.Visible = (tableLayoutPanel1.GetColumn(c) < numColumns && tableLayoutPanel1.GetRow(c) < numRows);
            }
            // A preview is requested only when more views became visible, so newly shown views get
            // images. Shrinking the grid requests nothing.
            if (imageViews.Count(x => x.Visible) > visiblePreviews && loaded)
            {
                editor.DoPreviewIfAllowed();
            }
        }

        private void ShowHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            editor.ShowHelpInBrowser();
        }

        private void warningLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the position conflict help link taken from the resources.
            SysLib.SystemUtils.OpenHyperlink(StringResources.SpriteFormPositionConflictHelpLink);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The sprite image was already nulled on FormClosed in a normal close, so this
                // only matters when the form is disposed without closing.
                ImageUtils.DisposeImage(spriteView.ImageBox.Image);
                messageBoxImpl?.Dispose();
                components?.Dispose();
                editor?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region UI items handling

        private void SpriteEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Value still holds the parameters the form was opened with, since FormClosed replaces
            // it only afterwards. The cast requires them to be EditableParams.
            var editableCopyBeforeCloseAttempt = (EditableParams) Value;

            // The prompt appears only for a user close, such as the title bar button, that did not
            // come from OK or Cancel, and only when the working copy differs. Answering No keeps
            // the form open; any other answer lets it close.
            if (e.CloseReason == CloseReason.UserClosing && !closedByButtons &&
                !editableCopyBeforeCloseAttempt.Equals(editor.EditableParamsCopy))
            {
                var res = UnsavedChangesDialog.Show(this);
                e.Cancel = res == DialogResult.No;
            }
            else
            {
                e.Cancel = false;
            }
        }

        public void FillCopyFromMenu(MenuDescriptor menuDescriptor)
        {
            var menu = CopyParamsDropDownButton;
            // Builds the Copy From drop-down items from the descriptor tree.
            MenuDescriptorWinFormsHelper.BuildMenuFromDataTree(menuDescriptor, menu);
        }

        public void FillAdditionalLayersMenu(MenuDescriptor menuDescriptor)
        {
            var menu = moreLayersToolStripMenuItem;
            // Builds the additional layers menu from the descriptor tree in the same way.
            MenuDescriptorWinFormsHelper.BuildMenuFromDataTree(menuDescriptor, menu);
        }

        #endregion

        #region IFormWithValue<SpriteEditorForm> Members

        /// <summary>
        /// The object that owns the property being edited, as given by the type descriptor context.
        /// </summary>
        public object ContextInstance => Context.Instance;

        public void InvokeIfRequired(Action action)
        {
            // From another thread the action is queued with BeginInvoke and the caller does not
            // wait; on the UI thread it runs immediately.
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        #endregion

        #region IStickerPositionEditorUI Members

        public bool AutoPreviewAllowed
        {
            // Setting this raises the checkbox's CheckedChanged and, once Load has attached the
            // handler, AutoPreviewAllowedChanged.
            get { return autoPreviewCheckBox.Checked; }
            set { autoPreviewCheckBox.Checked = value; }
        }

        public event EventHandler AutoPreviewAllowedChanged;

        private void autoPreviewCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            AutoPreviewAllowedChanged?.Invoke(this, EventArgs.Empty);
        }

        public bool PreviewButtonVisible
        {
            get { return previewButton.Visible; }
            set { previewButton.Visible = value; }
        }

        public bool IsPreviewVisible(int index)
        {
            // Valid indexes are 0 to 5; anything else throws from the array access.
            return imageViews[index].Visible;
        }

        public void SetPreview(int index, string imagePath, string imageText = null)
        {
            // A blank path leaves the current image in place. A null text leaves the caption
            // unchanged, while an empty string clears it.
            if(!string.IsNullOrWhiteSpace(imagePath))
                _updateImageBox(imageViews[index].ImageBox, imagePath);
            if(imageText!=null)
                imageViews[index].ImageBox.Text = imageText;
        }

        public void FitPreview(int index)
        {
            imageViews[index].ImageBox.ZoomToFit();
        }

        #region Disable/Enable events

        /// <summary>
        /// Holds the PositionChanged subscribers while events are suppressed; null means no
        /// suppression is active.
        /// </summary>
        private EventHandler<PositionChangedEventArgs> PositionChangedBackup;

        private void DisableEvents()
        {   
            // A second call would overwrite the saved subscribers, so it throws. When
            // PositionChanged has no subscribers, the backup stays null and this check cannot
            // detect nesting.
            if (PositionChangedBackup != null)
                throw new InvalidOperationException("Nested DisableEvents not supported");
            PositionChangedBackup = this.PositionChanged;
            this.PositionChanged = null;
        }
        private void EnableEvents()
        {
            // Throws when handlers exist but nothing was saved. Restoring replaces any handler
            // added while events were disabled.
            if (PositionChangedBackup == null && this.PositionChanged != null)
                throw new InvalidOperationException("Can't enable, no DisableEvents call was performed before.");
            this.PositionChanged = this.PositionChangedBackup;
            PositionChangedBackup = null;
        }
        #endregion
        public void ProgressStep()
        {
            this.processingProgressBar.PerformStep();
        }

        public List<SpriteLib.PositionPoint> GetWeighedPosition()
        {
            // The position, weighted position and rotation calls all come from the control of the
            // current PositionMode.
            return CurrentSpriteControl.GetWeighedPosition();
        }

        public StickerPosition GetPosition()
        {
            return CurrentSpriteControl.GetPosition();
        }

        public Tuple<SpriteLib.FacePoint, SpriteLib.FacePoint> GetRotation()
        {
            return CurrentSpriteControl.GetRotation();
        }

        public int ProcessingProgressBarValue
        {
            get { return this.processingProgressBar.Value; }
            set { this.processingProgressBar.Value = value; }
        }

        public bool ProcessingProgressBarVisible
        {
            set { this.processingProgressBar.Visible = value; }
        }

        public bool CancelProgressButtonVisible
        {
            set { this.cancelProgressButton.Visible = value; }
        }

        public bool CancelProgressButtonEnabled
        {
            set { this.cancelProgressButton.Enabled = value; }
        }
        private void SpriteSettings_PositionChanged(object sender, PositionChangedEventArgs e)
        {
            // Forwards a position control's change with the form as sender. The forward is a no-op
            // while DisableEvents is active.
            PositionChanged?.Invoke(this, e);
        }

        public event EventHandler<PositionChangedEventArgs> PositionChanged;

        public event EventHandler PreviewButtonClick;

        private void previewButton_Click(object sender, EventArgs e)
        {
            PreviewButtonClick?.Invoke(this, e);
        }

        public event EventHandler CancelProgressClick;

        private void cancelProgressButton_Click(object sender, EventArgs e)
        {
            CancelProgressClick?.Invoke(this, e);
        }

        private void SetPosition(List<SpriteLib.FacePoint> selectedPoints, Point aimPosition)
        {
            // The size base and rotation are passed as null, so only points and aim position are
            // set.
            CurrentSpriteControl.SetPosition(selectedPoints, aimPosition,null,null);
        }

        public void SetPosition(List<SpriteLib.PositionPoint> selectedPoints, Point aimPosition)
        {
            // Only each point's facePoint is kept; the weights are dropped.
            SetPosition(selectedPoints.Select(x => x.facePoint).ToList(), aimPosition);
        }

        public void ResetPosition()
        {
            CurrentSpriteControl.ResetPosition();
        }

        public bool DrawBordersAndAimCheckboxChecked
        {
            get { return drawBordersAndAimCheckbox.Checked; }
            set { drawBordersAndAimCheckbox.Checked = value; }
        }



        public void UpdateSettingsFromEditableParams(EditableParams editableParams)
        {
            // Suppresses only PositionChanged. The face feature and size updates below still raise
            // their own handlers, so a preview request and SizeValueChanged can still occur.
            this.DisableEvents();
            // Set before the try. A mode change runs HandlePositionModeChange, whose
            // PositionChanged is suppressed here and which resets the object filter fields on the
            // editor's working copy.
            PositionMode = editableParams.PositionMode;
            try
            {
                // The offset boxes are refreshed from the editor's working copy, not from the
                // editableParams argument.
                UpdateOffsetView();
                faceFeatures.SelectedValue = editableParams.Size.Feature;
                faceSizeValue.Value = editableParams.Size.Value;
                CurrentSpriteControl.SetPosition(editableParams.Position,editableParams.InnerRectPoint,editableParams.Size.SizeBase,editableParams.Rotation
                                                 );
            }
            finally
            {
                this.EnableEvents();
            }
        }

        public string FaceFeaturesSelectedItem
        {
            // The cast throws InvalidCastException when the selected item is neither null nor a
            // string.
            get { return (string)faceFeatures.SelectedItem; }
            set { faceFeatures.SelectedItem = value; }
        }

        public event EventHandler SizeValueChanged;

        private void sizeValue_ValueChanged(object sender, EventArgs e)
        {
            // Size edits are ignored during an aim drag, matching the offset handler.
            if (_aimMoveAllowed)
                return;
            SizeValueChanged?.Invoke(this, e);
        }

        public decimal SizeValue
        {
            get { return faceSizeValue.Value; }
            set { faceSizeValue.Value = value; }
        }

        public event EventHandler CenterOffsetValueChanged;
        public (decimal X, decimal Y) CenterOffset
        {
            // The values are as displayed, so Y is the negated image offset. Setting the tuple
            // assigns both boxes, and each can fire ValueChanged.
            get => (offsetX.Value, offsetY.Value);
            set => (offsetX.Value, offsetY.Value) = value;
        }

        private void toolStripFacePosition_CheckedChanged(object sender, EventArgs e)
        {
            // All four mode menu items share this handler. Only an item becoming checked switches
            // the mode; unchecking is ignored.
            var mapping = new Dictionary<ToolStripMenuItem, PositionModeEnum>
            {
                {toolStripFacePosition, PositionModeEnum.Face},
                {toolStripSkeletonPosition, PositionModeEnum.Skeleton},
                {toolStripAnimalFacePosition, PositionModeEnum.AnimalFace},
                {toolStripTattooPosition, PositionModeEnum.Tattoo}
            };

            var menuItem = (ToolStripMenuItem) sender;
            if (menuItem.Checked)
                this.PositionMode = mapping[menuItem];
        }

        private void HandlePositionModeChange(PositionModeEnum newMode)
        {
            // The editor gets the new mode first, because FaceFeatures is read back from it
            // further down.
            editor.PositionMode = newMode;

            ObjectFilterToolStripMenuItem.Enabled = false;
            facePositionControl.Visible = false;
            facePositionControl.Enabled = false;
            skeletonPositionControl.Visible = false;
            skeletonPositionControl.Enabled = false;
            animalFacePositionControl.Visible = false;
            animalFacePositionControl.Enabled = false;
            tattooFacePositionControl.Visible = false;
            tattooFacePositionControl.Enabled = false;
            // Every mode change resets the object filter fields on the working copy: ObjectIndex
            // -1, AnimalType Auto and FailOnDetectionErrors true.
            editor.EditableParamsCopy.ObjectIndex = -1;
            editor.EditableParamsCopy.AnimalType = AnimalTypes.Auto;
            editor.EditableParamsCopy.FailOnDetectionErrors = true;

            string DisplayMember;
            switch (newMode)
            {
                case PositionModeEnum.Face:
                    toolStripFacePosition.Checked = true;
                    facePositionControl.Visible = true;
                    facePositionControl.Enabled = true;
                    DisplayMember = nameof(FaceFeatureDescription.FaceCaption);

                    lblFaceSizePercentsOf.Text = StringResources.SpriteFormLabelPercentFrom;
                    lblFaceFeatureSize.Text = StringResources.SpriteFormLabelFaceFeatureSize;
                    break;
                case PositionModeEnum.Skeleton:
                    toolStripSkeletonPosition.Checked = true;

                    // object filter is here
                    ObjectFilterToolStripMenuItem.Enabled = true;

                    skeletonPositionControl.Visible = true;
                    skeletonPositionControl.Enabled = true;
                    DisplayMember = nameof(SkeletonSizeDescription.SkeletonCaption);

                    // Every mode except Face shows the size as a plain percent with the skeleton
                    // size label.
                    lblFaceSizePercentsOf.Text = "%";
                    lblFaceFeatureSize.Text = StringResources.SpriteFormLabelSkeletonSize;
                    break;
                case PositionModeEnum.AnimalFace:
                    toolStripAnimalFacePosition.Checked = true;

                    // object filter is here
                    ObjectFilterToolStripMenuItem.Enabled = true;
                    DisplayMember = nameof(SkeletonSizeDescription.SkeletonCaption);

                    lblFaceSizePercentsOf.Text = "%";
                    lblFaceFeatureSize.Text = StringResources.SpriteFormLabelSkeletonSize;

                    animalFacePositionControl.Visible = true;
                    animalFacePositionControl.Enabled = true;
                    break;
                case PositionModeEnum.Tattoo:
                    toolStripTattooPosition.Checked = true;
                    DisplayMember = nameof(SkeletonSizeDescription.SkeletonCaption);

                    lblFaceSizePercentsOf.Text = "%";
                    lblFaceFeatureSize.Text = StringResources.SpriteFormLabelSkeletonSize;

                    tattooFacePositionControl.Visible = true;
                    tattooFacePositionControl.Enabled = true;
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(newMode), "unknown position mode");
            }

            // The list is rebound after the editor's mode changed. Once loaded, a resulting
            // selection change may write a feature into the working parameters.
            faceFeatures.DataSource = editor.FaceFeatures;
            faceFeatures.DisplayMember = DisplayMember;


            // Label texts change with the mode, so the left panel widths are recalculated.
            AdjustLeftPanelSize();
            // PositionChangedEventArgs(false) asks listeners to recalculate for the new control.
            // It is suppressed inside UpdateSettingsFromEditableParams.
            PositionChanged?.Invoke(this, new PositionChangedEventArgs(false)); // force recalculation
        }

        public SpriteSize GetSize()
        {
            // Base points come from the active control; feature, mode and value come from the
            // form. The decimal-to-uint cast drops the fraction (12.7 becomes 12) and throws
            // OverflowException for negative values.
            var basePoints = CurrentSpriteControl.GetSize();
            return new SpriteSize()
            {
                Feature = (FaceFeature) faceFeatures.SelectedValue,
                PositionMode = PositionMode,
                SizeBase = basePoints,
                Value = (uint) SizeValue
            };
        }
        #endregion

        private void ObjectFilterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The filter dialog works directly on the editor. OK raises PositionChanged so
            // listeners recalculate; any other result changes nothing here.
            using (var form = new ObjectsFilterForm(editor))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                    PositionChanged?.Invoke(this, new PositionChangedEventArgs(false));
            }
        }

        /// <summary>
        /// Created in the constructor, with this form as owner; Show and Dispose go through it.
        /// </summary>
        private MessageBoxProviderImpl messageBoxImpl;

        public UserResponse Show(string text, string caption = null, UserResponseOption buttons = UserResponseOption.Default,
            MessageType icon = MessageType.Default, MessageDefaultButton defaultButton = MessageDefaultButton.Default,
            string helpFilePath = null)
        {
            // Passes all arguments through unchanged to the shared implementation.
            return messageBoxImpl.Show(text, caption, buttons, icon, defaultButton, helpFilePath);
        }
    }
}
