/*
 * Runs the dialog for editing face-anchored position parameters, acting as the UI half of a
 * FaceEditor that the constructor creates with this form as its UI; the editor then drives
 * previews, progress and positions through the public members below. Two position controls share
 * the left panel, one per FacePositionMode, and only the one matching PositionMode is visible and
 * enabled, so position reads and writes go through CurrentFaceControl. Load wires the controls and
 * then calls editor.UIReady. FormClosed calls editor.UIClose, releases preview images and copies
 * editor.Value into Value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using CoreUI;
using ControlLibrary;
using ControlLibrary.Sprite;
using Cyotek.Windows.Forms;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.Images;
using PhotoTestTool2.Methods;
using PhotoTestTool2.PositionEditors;
using PhotoTestTool2.Properties;
using SpriteLib;
using SystemDialogs;
using PositionChangedEventArgs = ControlLibrary.Sprite.PositionChangedEventArgs;
using PhotoTestTool2.CustomUI.MenuDescriptor;
using static PhotoTestTool2.Methods.SQMethodFaceInsertion;
using IOLib;

namespace PhotoTestTool2.PositionEditors.FaceEditor
{
    public partial class FaceEditorForm : FormWithValue, IFacePositionEditorUI, IPositionEditorCommonUI, SystemDialogs.IMessageBoxProvider
    {
        /// <summary>
        /// Set at the end of load; until then a resize that reveals more previews does not ask the
        /// editor for a preview.
        /// </summary>
        private bool loaded;
        /// <summary>
        /// True when Ok or Cancel started the close, which lets FormClosing skip the
        /// unsaved-changes prompt.
        /// </summary>
        private bool closedByButtons;
        /// <summary>
        /// Preview slots addressed by index 0 to 5 in SetPreview, FitPreview and IsPreviewVisible;
        /// the order is row-major over the 3x2 grid, so index 3 is column 0, row 1.
        /// </summary>
        private CustomImageView[] imageViews;
        private readonly FaceEditor editor;
        /// <summary>
        /// Backing field for PositionMode; only the property setter changes it, so control
        /// visibility and menu checks stay in step with it.
        /// </summary>
        private FacePositionMode positionMode;
        private readonly MessageBoxProviderImpl messageBoxImpl;

        /// <summary>
        /// The editor is built last because it receives this form, and by then the controls,
        /// imageViews and messageBoxImpl already exist.
        /// </summary>
        public FaceEditorForm(Object value, ITypeDescriptorContext context, IServiceProvider provider)
            :base(value, context, provider)
        {
            loaded = false;
            InitializeComponent();
            LocalizeComponent();
            HandleHighDpi();
            imageViews = new CustomImageView[]{imageView1, imageView2, imageView3, imageView4, imageView5, imageView6};
            messageBoxImpl = new MessageBoxProviderImpl(this);
            editor = new FaceEditor(this, value, provider, true);
        }

        private void LocalizeComponent()
        {
            cancelButton.Text = StringResources.ButtonCancel;
            autoPreviewCheckBox.Text = StringResources.SpriteFormCheckAutoPreview;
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
            cancelProgressButton.Text = StringResources.ButtonCancel;
            previewButton.Text = StringResources.SpriteFormButtonProcess;
            label8.Text = StringResources.SpriteFormLabelResultsPreview;
            CopyParamsDropDownButton.Text = StringResources.SpriteFormMenuCopyFrom;
            helpToolStripMenuItem.Text = StringResources.SpriteFormMenuHelp;
            ShowHelpToolStripMenuItem.Text = StringResources.SpriteFormMenuOnlineHelp;
            this.Text = StringResources.FacePositionEditorTitle;
            moreLayersToolStripMenuItem.Text = StringResources.SpriteFormImportMenuItem;
            positionModeToolStripMenuItem.Text = StringResources.SpriteEditorForm_LocalizeComponent_PositioningByTheObject;
            mnuPositionModeFace.Text = StringResources.FaceEditorForm_LocalizeComponent_PositionMode_FacePoints;
            mnuPositionModeRefinedFace.Text = StringResources.FaceEditorForm_LocalizeComponent_PositinoMode_RefinedFacePoints;
        }

        private void HandleHighDpi()
        {
        }

        /// <summary>
        /// Disposes the old image before loading the new one so replaced previews do not keep their
        /// bitmaps. When called off the UI thread the work is queued with BeginInvoke, so the
        /// method may return before the image changes.
        /// </summary>
        private void _updateImageBox(ImageBox imageBox, string imagePath)
        {
            InvokeIfRequired(() =>
                             {
                                 ImageUtils.DisposeImage(imageBox.Image);
                                 imageBox.Image = ImageUtils.LocklessLoadImage(imagePath);
                             });
            
        }

        /// <summary>
        /// Both position controls get their data, localizer and validator before Initialize, and
        /// only then is the editor told the UI is ready.
        /// </summary>
        private void StickerEditorForm_Load(object sender, EventArgs e)
        {
            closedByButtons = false;
            SuspendLayout();
            spriteSettings.PredefinedPositions = editor.PredefinedPositions[FacePositionMode.Default];
            spriteSettings.DefaultPosition = editor.DefaultPosition[FacePositionMode.Default];
            spriteSettings.Localizer = PositionEditorCommons<EditableParams>.SpriteControlLocalizer;
            spriteSettings.PositionValidator = editor;
            spriteSettings.Initialize();

            refinedSpriteSettings.PredefinedPositions = editor.PredefinedPositions[FacePositionMode.Refined];
            refinedSpriteSettings.DefaultPosition = editor.DefaultPosition[FacePositionMode.Refined];
            refinedSpriteSettings.Localizer = PositionEditorCommons<EditableParams>.SpriteControlLocalizer;
            refinedSpriteSettings.PositionValidator = editor;
            refinedSpriteSettings.Initialize();
            ResumeLayout(true);
            
            editor.UIReady();
            // These handlers are attached after UIReady, so checkbox or position changes raised
            // during UIReady are not forwarded to the editor.
            autoPreviewCheckBox.CheckedChanged += autoPreviewCheckBox_CheckedChanged;
            spriteSettings.PositionChanged += SpriteSettings_PositionChanged;
            refinedSpriteSettings.PositionChanged += SpriteSettings_PositionChanged;

            WindowState = FormWindowState.Maximized;
            AdjustLeftPanelSize();
            loaded = true;
        }

        /// <summary>
        /// Converts 400 logical pixels to device pixels for the current DPI; at 144 DPI the
        /// splitter lands at 600 pixels.
        /// </summary>
        private void AdjustLeftPanelSize()
        {
            splitContainer1.SplitterDistance = LogicalToDeviceUnits(400);
        }

        /// <summary>
        /// The dialog stays open when editor.Save returns false.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            if (editor.Save())
            {
                closedByButtons = true;
                Close(DialogResult.OK);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            closedByButtons = true;
            Close(DialogResult.Cancel);
        }

        /// <summary>
        /// Runs after the form is already closed, so Value ends up holding whatever the editor
        /// reports after UIClose, whether the dialog ended with Ok or Cancel.
        /// </summary>
        private void SpriteEditorForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            editor.UIClose();

            foreach (CustomImageView imageView in imageViews)
            {
                ImageBox imageBox = imageView.ImageBox;
                ImageUtils.DisposeImage(imageBox.Image);
                imageBox.Image = null;
            }

            Value = editor.Value;
        }

        /// <summary>
        /// Shows one to three columns by width and one or two rows by height, and hides every view
        /// whose grid cell falls outside. Example: an 800x500 panel at 96 DPI gives 2 columns and 1
        /// row, so the column weights become 0.5, 0.5, 0, the row weights 1, 0, 0, and only
        /// imageView1 and imageView2 stay visible.
        /// </summary>
        private void tableLayoutPanel1_Resize(object sender, EventArgs e)
        {
            // Resize can fire while InitializeComponent lays out the table, which happens before
            // the constructor fills imageViews.
            if (imageViews == null)
                return;

            Size panelSize = tableLayoutPanel1.Size;

            int columnCount = 3;

            if (panelSize.Width < LogicalToDeviceUnits(600))
                columnCount = 1;
            else if (panelSize.Width < LogicalToDeviceUnits(1000))
                columnCount = 2;

            int rowCount = 2;

            if (panelSize.Height < LogicalToDeviceUnits(600))
                rowCount = 1;

            var columnSize = 1f / columnCount;
            var rowSize = 1f / rowCount;

            int i;
            for (i = 0; i < columnCount; i++)
                tableLayoutPanel1.ColumnStyles[i].Width = columnSize;

            // Leftover columns and rows get zero weight; this includes the third, 20-pixel
            // absolute row, which is also collapsed.
            for (; i < tableLayoutPanel1.ColumnCount; i++)
                tableLayoutPanel1.ColumnStyles[i].Width = 0;

            for (i = 0; i < rowCount; i++)
                tableLayoutPanel1.RowStyles[i].Height = rowSize;
            for (; i < tableLayoutPanel1.RowCount; i++)
                tableLayoutPanel1.RowStyles[i].Height = 0;

            int visibleImageBoxCount = imageViews.Count(x => x.Visible);

            foreach (CustomImageView imageView in imageViews)
            {
                imageView.Visible = tableLayoutPanel1.GetColumn(imageView) < columnCount &&
                                     tableLayoutPanel1.GetRow(imageView) < rowCount;
            }
            
            // A preview is requested only when the resize revealed more views than before, and
            // only once loading has finished.
            if (imageViews.Count(x => x.Visible) > visibleImageBoxCount && loaded)
            {
                editor.DoPreviewIfAllowed();
            }
        }

        private void ShowHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            editor.ShowHelpInBrowser();
        }

        /// <summary>
        /// Maps PositionMode to its control and throws for any other enum value.
        /// </summary>
        private SpriteFaceControl CurrentFaceControl
        {
            get
            {
                switch (PositionMode)
                {
                    case FacePositionMode.Default:
                        return spriteSettings;

                    case FacePositionMode.Refined:
                        return refinedSpriteSettings;

                    default:
                        throw new ArgumentOutOfRangeException($"Unknown face position mode {PositionMode}");

                }
            }
        }

        /// <summary>
        /// Shows and enables only the current mode's control, then syncs the radio menu. Setting
        /// Checked here fires MnuPositionMode_CheckedChanged again; unchecked items are ignored
        /// there, and the checked one assigns the same mode, which the PositionMode setter treats
        /// as a no-op. That stops the loop.
        /// </summary>
        private void HandlePositionModeChange()
        {
            spriteSettings.Visible = spriteSettings.Enabled = false;
            refinedSpriteSettings.Visible = refinedSpriteSettings.Enabled = false;
            var faceControl = CurrentFaceControl;
            faceControl.Enabled = faceControl.Visible = true;

            var items = new List<ToolStripMenuItem>()
                        {
                                mnuPositionModeFace,
                                mnuPositionModeRefinedFace
                        };

            ToolStripRadioButtonMenuItem selectedItem;
            switch (PositionMode)
            {
                case FacePositionMode.Default:
                    selectedItem = mnuPositionModeFace;
                    break;

                case FacePositionMode.Refined:
                    selectedItem = mnuPositionModeRefinedFace;
                    break;
                    
                default:
                    throw new ArgumentOutOfRangeException($"Unknown position mode {PositionMode}");
            }
            items.ForEach(x => x.Checked = false);
            selectedItem.Checked = true;

            // Raised with false so listeners learn that the active position source changed.
            PositionChanged?.Invoke(this, new PositionChangedEventArgs(false));
        }

        /// <summary>
        /// Reacts only to the item that became checked; an item that belongs to neither mode
        /// throws.
        /// </summary>
        private void MnuPositionMode_CheckedChanged(object sender, EventArgs e)
        {
            var change = (ToolStripMenuItem)sender;
            if (change.Checked)
            {
                FacePositionMode mode;
                if (change == mnuPositionModeFace)
                {
                    mode = FacePositionMode.Default;
                }
                else if (change == mnuPositionModeRefinedFace)
                {
                    mode = FacePositionMode.Refined;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Unknown menuitem " + change.Name);
                }
                PositionMode = mode;
            }
        }

        #region IStickerEditorFormInterface

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                messageBoxImpl?.Dispose();
                components?.Dispose();
                spriteSettings?.Dispose();
                refinedSpriteSettings?.Dispose();
                editor?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// When the user closes the window without using Ok or Cancel and Value no longer equals
        /// the editor's copy of the parameters, the user is asked first. Only a No answer cancels
        /// the close.
        /// </summary>
        private void SpriteEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            var changedParams = (EditableParams) Value;
            if (e.CloseReason == CloseReason.UserClosing && !closedByButtons &&
                !changedParams.Equals(editor.EditableParamsCopy))
            {
                DialogResult result = UnsavedChangesDialog.Show(this);
                if (result == DialogResult.No)
                {
                    e.Cancel = true;
                }
                else
                {
                    e.Cancel = false;
                }
            }
            else
            {
                e.Cancel = false;
            }
        }

        public void FillCopyFromMenu(MenuDescriptor menuDescriptor)
        {
            MenuDescriptorWinFormsHelper.BuildMenuFromDataTree(menuDescriptor, CopyParamsDropDownButton);
        }

        public void FillAdditionalLayersMenu(MenuDescriptor menuDescriptor)
        {
            MenuDescriptorWinFormsHelper.BuildMenuFromDataTree(menuDescriptor, moreLayersToolStripMenuItem);
        }

        public object ContextInstance
        {
            get
            {
                return Context.Instance;
            }
        }

        /// <summary>
        /// Runs the action synchronously on the UI thread; from another thread it is queued with
        /// BeginInvoke and this call does not wait for it.
        /// </summary>
        public void InvokeIfRequired(Action action)
        {
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        public bool AutoPreviewAllowed
        {
            get { return autoPreviewCheckBox.Checked; }
            set { autoPreviewCheckBox.Checked = value; }
        }

        /// <summary>
        /// Raised by the checkbox handler, which is attached only once load has finished.
        /// </summary>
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

        /// <summary>
        /// The editor can use this to skip work for previews that the current grid layout hides.
        /// </summary>
        public bool IsPreviewVisible(int index)
        {
            return imageViews[index].Visible;
        }

        /// <summary>
        /// A null, empty or whitespace path keeps the current image, and a null text keeps the
        /// current caption, so either one can be updated alone.
        /// </summary>
        public void SetPreview(int index, string imagePath, string imageText = null)
        {
            if (!string.IsNullOrWhiteSpace(imagePath))
            {
                _updateImageBox(imageViews[index].ImageBox, imagePath);
            }
            if (imageText != null)
            {
                imageViews[index].ImageBox.Text = imageText;
            }
        }

        public void FitPreview(int index)
        {
            imageViews[index].ImageBox.ZoomToFit();
        }

        /// <summary>
        /// The designer sets Maximum 150 and Step 25, so six steps from zero fill the bar; further
        /// steps stay at the maximum.
        /// </summary>
        public void ProgressStep()
        {
            processingProgressBar.PerformStep();
        }

        public List<PositionPoint> GetWeighedPosition()
        {
            return CurrentFaceControl.GetWeighedPosition();
        }


        public int ProcessingProgressBarValue
        {
            get
            {
                return processingProgressBar.Value;
            }
            set
            {
                processingProgressBar.Value = value;
            }
        }

        public bool ProcessingProgressBarVisible
        {
            set
            {
                processingProgressBar.Visible = value;
            }
        }

        public bool CancelProgressButtonVisible
        {
            set
            {
                cancelProgressButton.Visible = value;
            }
        }

        public bool CancelProgressButtonEnabled
        {
            set
            {
                cancelProgressButton.Enabled = value;
            }
        }

        private void SpriteSettings_PositionChanged(object sender, PositionChangedEventArgs e)
        {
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

        public StickerPosition GetPosition()
        {
            return CurrentFaceControl.GetPosition();
        }

        /// <summary>
        /// Only the facePoint of each PositionPoint goes to the control, and the last two arguments
        /// are passed as null.
        /// </summary>
        public void SetPosition(List<PositionPoint> selectedPoints, Point aimPosition)
        {
            CurrentFaceControl.SetPosition(selectedPoints.Select(x => x.facePoint).ToList(), aimPosition, null, null);
        }

        public void ResetPosition()
        {
            CurrentFaceControl.ResetPosition();
        }

        /// <summary>
        /// Assigning the current value does nothing; a real change swaps the visible control,
        /// updates the menu checks and raises PositionChanged.
        /// </summary>
        public FacePositionMode PositionMode
        {
            get { return positionMode; }
            set
            {
                if (PositionMode != value)
                {
                    positionMode = value;
                    HandlePositionModeChange();
                }
            }
        }

        /// <summary>
        /// Message boxes requested through IMessageBoxProvider are handled by messageBoxImpl, which
        /// is created with this form.
        /// </summary>
        public UserResponse Show(string text, string caption = null, UserResponseOption buttons = UserResponseOption.Ok, MessageType icon = MessageType.None, MessageDefaultButton defaultButton = MessageDefaultButton.Button1, string helpFilePath = null)
        {
            return messageBoxImpl.Show(text, caption, buttons, icon, defaultButton, helpFilePath);
        }
        #endregion
    }
}
