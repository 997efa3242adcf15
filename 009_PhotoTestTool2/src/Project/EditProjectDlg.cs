/*
 * Shows a project's settings for editing and hands every choice to EditProjectDlgHelper when Save
 * is pressed. The constructor copies the project's values into the controls, fills the PSD list
 * from the helper and builds the detector-version grid, whose per-row version objects are what the
 * property grid edits. Subsize edits go into a private copy of the project's set, which is passed
 * to the helper only at Save together with the subsizes' enabled state at open time. The dialog
 * passes itself to the helper's constructor and implements IEditProjectUI, so the helper can show
 * prompts through AskToDisableAnimation and AskUserForFrameIndexToKeep; the helper writes
 * ShouldUpdateTemplate and TemplateIsInvalid during Save for the caller to read afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SystemDialogs;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.Properties;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.TemplateExport;
using CoreUI;

namespace PhotoTestTool2.Project
{
    public partial class EditProjectDlg : CoreUI.GoogleAnalytics.GATrackedForm, IEditProjectUI
    {
        private readonly Ptt2Project project;
        private readonly BindingList<DisplayedDocInfo> documents;
        private readonly BindingList<DetectorVersionDisplayInfo> detectorVersionDataSource;
        /// <summary>
        /// Working copy of the project's subsizes; SubsizesEditor and the default generation change
        /// only this set, which is handed to OkHandler at Save.
        /// </summary>
        private readonly ISet<int> subsizes;
        /// <summary>
        /// Captured before any control changes so OkHandler can compare the original enabled state
        /// with the final checkbox.
        /// </summary>
        private readonly bool subsizesWereEnabled;
        private readonly EditProjectDlgHelper helper;
        /// <summary>
        /// Assigned in InitDetectorsVersionsDataGrid; the selection and dirty-state handlers locate
        /// the version cell through its Index.
        /// </summary>
        private DataGridViewComboBoxColumn versionValueColumn;
        /// <summary>
        /// Set by reference inside helper.OkHandler, together with templateIsInvalid, and exposed
        /// through the read-only properties below.
        /// </summary>
        private bool shouldUpdateTemplate;
        private bool templateIsInvalid;

        public EditProjectDlg(TestTool tool, Ptt2Project project, TemplateInfo template)
        {
            this.project = project;
            this.documents = new BindingList<DisplayedDocInfo>();
            this.detectorVersionDataSource = new BindingList<DetectorVersionDisplayInfo>();
            this.subsizes = new HashSet<int>(project.Subsizes);
            this.subsizesWereEnabled = project.Subsizes.Enabled;
            // The helper must exist before UpdateDocumentsList and InitDetectorsVersionsDataGrid,
            // which read documents and detector versions from it.
            this.helper = new EditProjectDlgHelper(tool, project, template, this);

            InitializeComponent();
            // Runs after InitializeComponent so the resource strings replace the designer's texts.
            LocalizeComponent();
            // Checking a type radio raises CheckedChanged, so OnProjectTypeChanged sets the
            // auto-resize controls' enabled state here; the checkbox value itself is assigned from
            // the project below.
            SetProjectType();
            this.useAnimation.Checked = project.IsAnimated;
            this.chkTransparency.Checked = project.SupportsTransparency;
            this.useAutoResize.Checked = project.AutoResizeEnabled;
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its designer
            // range of 200 to 10000.
            this.autoResize.Value = project.AutoResizeMinSize;
            this.useGlobalPalette.Checked = project.UseGlobalPalette;
            this.usePaletteForEachFrame.Checked = !project.UseGlobalPalette;
            this.symmetricCycling.Checked = project.GlobalPaletteCycledAnimation;
            // The project stores a 0-based frame index while the control shows it 1-based: index 0
            // is shown as 1, and buttonOk_Click subtracts 1 again. The designer sets no range, so
            // the control's default 0 to 100 applies and larger values throw.
            this.globalPaletteFrameNumber.Value = project.GlobalPaletteFrameIndex + 1;
            // If the stored result type is neither Gif nor Mp4, both radios end up unchecked and
            // GetAnimationResultType throws at Save.
            this.radioGif.Checked = project.AnimationResultType == AnimationResultType.Gif;
            this.radioMp4.Checked = project.AnimationResultType == AnimationResultType.Mp4;
            // Raises useSubsizes_CheckedChanged while documents is still empty, since the list is
            // filled on the next line.
            this.useSubsizes.Checked = this.subsizesWereEnabled;
            UpdateDocumentsList();
            this.docList.DataSource = this.documents;
            InitDetectorsVersionsDataGrid();
        }

        private void InitDetectorsVersionsDataGrid()
        {
            // Turned off so only the two columns built here appear, not one per public property of
            // the row type.
            dataGridDetectorsVersions.AutoGenerateColumns = false;
            var detectorNameColumn = new DataGridViewTextBoxColumn()
            {
                HeaderText = StringResources.ProjectDlgNameColumn,
                ReadOnly = true,
                DataPropertyName = nameof(DetectorVersionDisplayInfo.Text),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells
            };
            // Each item is a VersionInfo shown by its Text; Self as value member makes the cell
            // value the object itself, bound to the row's Version.
            versionValueColumn = new DataGridViewComboBoxColumn()
            {
                HeaderText = StringResources.EditProjectDlgDetectorVersionColumn,
                DataPropertyName = nameof(DetectorVersionDisplayInfo.Version),
                DisplayMember = nameof(DetectorVersionDisplayInfo.VersionInfo.Text),
                ValueMember = nameof(DetectorVersionDisplayInfo.VersionInfo.Self),
                AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader,
                DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox,
                FlatStyle = FlatStyle.Flat
            };
            versionValueColumn.HeaderCell.Style.WrapMode = DataGridViewTriState.False;
            // One row per helper.DetectorsVersions entry; the key fetches the project's current
            // settings for that detector and the value is passed along.
            helper.DetectorsVersions.Select(x => new DetectorVersionDisplayInfo(project.GetDetectorSettings(x.Key), x.Value))
                .ToList().ForEach(x => detectorVersionDataSource.Add(x));
            dataGridDetectorsVersions.Columns.AddRange(detectorNameColumn, versionValueColumn);
            // Each detector has its own list of versions, so the combo items are set per cell.
            // Rows exist only after binding, and the handler is attached before DataSource is
            // assigned so it also runs for the first binding.
            dataGridDetectorsVersions.DataBindingComplete += (sender, e) =>
            {
                foreach (DataGridViewRow row in dataGridDetectorsVersions.Rows)
                {
                    var info = (DetectorVersionDisplayInfo)row.DataBoundItem;
                    ((DataGridViewComboBoxCell)row.Cells[versionValueColumn.Index]).DataSource = info.AvailableVersions;
                }
            };
            dataGridDetectorsVersions.DataSource = detectorVersionDataSource;
            // Clicking the read-only name cell moves the selection to the version cell of the same
            // row, so the selection never rests on a name.
            dataGridDetectorsVersions.SelectionChanged += (sender, e) =>
            {
                var sl = dataGridDetectorsVersions.SelectedCells;
                if (sl.Count > 0)
                {
                    var c = sl[0];
                    if (c.ColumnIndex == detectorNameColumn.Index)
                    {
                        dataGridDetectorsVersions.ClearSelection();
                        c.OwningRow.Cells[versionValueColumn.Index].Selected = true;
                    }
                }
            };
        }
        private void LocalizeComponent()
        {
            this.docsGroupBox.Text = StringResources.EditProjectDlgPSDDocuments;
            this.buttonCancel.Text = StringResources.ButtonCancel;
            this.buttonOk.Text = StringResources.EditProjectDlgButtonSave;
            this.projectTypeBox.Text = StringResources.ProjectDlgTemplateType;
            this.figureRadio.Text = StringResources.ProjectTypeFigure;
            this.stickerRadio.Text = StringResources.ProjectTypeSticker;
            this.faceRadio.Text = StringResources.ProjectTypeFace;
            this.frameRadio.Text = StringResources.ProjectTypeFrame;
            this.filterRadio.Text = StringResources.ProjectTypeFilter;
            this.settingsGroupBox.Text = StringResources.ProjectDlgAdditionalSettings;
            this.animationGroupBox.Text = StringResources.ProjectDlgAnimationSettings;
            this.chkTransparency.Text = StringResources.ProjectDlgTransparencySupportText;
            this.useAnimation.Text = StringResources.ProjectDlgUseAnimation;
            this.symmetricCycling.Text = StringResources.ProjectDlgAnimationLoop;
            this.globalPaletteFrameNumberLabel.Text = StringResources.ProjectDlgPaletteFrameNumber;
            this.useGlobalPalette.Text = StringResources.ProjectDlgUseGlobalPalette;
            this.usePaletteForEachFrame.Text = StringResources.ProjectDlgUsePaletteForEachFrame;
            this.useAutoResize.Text = StringResources.ProjectDlgAvoidScalingMinSize;
            this.toolTip1.SetToolTip(this.useAutoResize, StringResources.EditProjectDlg_LocalizeComponent_UseAutoresizeTooltipText);
            this.editSubsizesButton.Text = StringResources.ProjectDlgEditSubsizes;
            this.useSubsizes.Text = StringResources.ProjectDlgUseSubsizes;
            this.btnPreprocessEditor.Text = StringResources.EditProjectDlg_LocalizeComponent_EditPreprocessRulesButtonTitle;
            this.tabPageGeneral.Text = StringResources.ProjectDlgGeneral;
            this.tabPageAdvanced.Text = StringResources.ProjectDlgAdvanced;
            this.tabPageDetectorVersions.Text = StringResources.ProjectDlgDetectorVersoins;
            this.groupBoxDetectorsVersions.Text = StringResources.ProjectDlgDetectorVersoins;
            this.Text = StringResources.EditProjectDlgTitle;
            this.grpAnimationResults.Text = StringResources.ProjectDlgAnimationResultType;
        }

        /// <summary>
        /// Places each input 10 pixels right of its auto-sized, localized label; for example,
        /// useSubsizes at X 7 with width 175 moves the button to X 192.
        /// </summary>
        private void EditProjectDlg_Load(object sender, EventArgs e)
        {
            // Adjust UI element positions
            var pos = editSubsizesButton.Location;
            int x = useSubsizes.Location.X + useSubsizes.Size.Width + 10;
            editSubsizesButton.Location = new Point(x, pos.Y);

            pos = autoResize.Location;
            x = useAutoResize.Location.X + useAutoResize.Size.Width + 10;
            autoResize.Location = new Point(x, pos.Y);

            pos = globalPaletteFrameNumber.Location;
            x = globalPaletteFrameNumberLabel.Location.X + globalPaletteFrameNumberLabel.Width + 10;
            globalPaletteFrameNumber.Location = new Point(x, pos.Y);

        }

        /// <summary>
        /// An unknown project type throws, which aborts the dialog's construction.
        /// </summary>
        private void SetProjectType()
        {
            RadioButton typeRadio;
            switch (project.Type)
            {
            case ProjectType.Frame:
                typeRadio = frameRadio;
                break;
            case ProjectType.Face:
                typeRadio = faceRadio;
                break;
            case ProjectType.Sticker:
                typeRadio = stickerRadio;
                break;
            case ProjectType.Figure:
                typeRadio = figureRadio;
                break;
            case ProjectType.Filter:
                typeRadio = filterRadio;
                break;
            default:
                throw new Exception("Unexpected project type");
            }

            typeRadio.Checked = true;
        }

        private void UpdateDocumentsList()
        {
            // Layout is suspended while the list is cleared and refilled; finally resumes it even
            // if the helper throws.
            this.docList.SuspendLayout();
            try
            {
                this.documents.Clear();
                this.helper.GetDocumentsList().ForEach(x => this.documents.Add(x));
            }
            finally
            {
                this.docList.ResumeLayout();
            }
        }

        private List<DetectorSettings> GetSelectedDetectorsVersion()
        {
            // Builds fresh DetectorSettings per row from the chosen version, taking
            // AdditionalSettings from the object the property grid edits.
            return this.detectorVersionDataSource.Select(x => new DetectorSettings(x.MaskKind, x.Version.Version)
            {
                AdditionalSettings = x.Version.AdditionalSettings.GetSettings()
            }).ToList();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private bool TryGetMinMaxDimOfSelectedDocs(out int minDim)
        {
            return this.helper.TryGetMinMaxDimOfSelectedDocs(this.documents, out minDim);
        }

        public bool ShouldUpdateTemplate { get { return this.shouldUpdateTemplate; } }
        public bool TemplateIsInvalid { get { return this.templateIsInvalid; } }

        /// <summary>
        /// Collects all control states and lets the helper validate and apply them; it may prompt
        /// through the IEditProjectUI methods. The frame number goes back to 0-based, so a
        /// displayed 3 becomes index 2.
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            (bool success, UserResponse? response) = this.helper.OkHandler(
                useGlobalPalette: useGlobalPalette.Checked,
                globalPaletteCycledAnimation: symmetricCycling.Checked,
                globalPaletteFrameIndex: (int)globalPaletteFrameNumber.Value - 1,
                resultType: GetAnimationResultType(),
                useAnimation: useAnimation.Checked,
                projectType: GetSelectedType(),
                documents: this.documents,
                supportsTransparency: chkTransparency.Checked,
                useSubsizesChecked: useSubsizes.Checked,
                subsizes: this.subsizes,
                subsizesWereEnabled: this.subsizesWereEnabled,
                autoResizeEnabled: useAutoResize.Checked,
                autoResizeDimensions: (int)autoResize.Value,
                detectorsVersion: GetSelectedDetectorsVersion(),
                shouldUpdateTemplate: ref this.shouldUpdateTemplate,
                templateIsInvalid: ref this.templateIsInvalid);

            // On failure the dialog stays open with the current edits. On success response must
            // hold a value, because Value on an empty nullable throws.
            if (success)
            {
                this.DialogResult = response.Value.ToDialogResult();
                this.Close();
            }
        }

        private ProjectType GetSelectedType()
        {
            // Takes the first checked radio in the group; if none is checked, the final else
            // throws.
            var btn = this.projectTypeBox.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
            ProjectType res;
            if (btn == this.faceRadio)
                res = ProjectType.Face;
            else if (btn == this.frameRadio)
                res = ProjectType.Frame;
            else if (btn == this.figureRadio)
                res = ProjectType.Figure;
            else if (btn == this.filterRadio)
                res = ProjectType.Filter;
            else if (btn == this.stickerRadio)
                res = ProjectType.Sticker;
            else
                throw new Exception("Exception in getSelectedType");
            return res;
        }

        private AnimationResultType GetAnimationResultType()
        {
            var btn = this.grpAnimationResults.Controls.OfType<RadioButton>().FirstOrDefault(x => x.Checked);
            // Same lookup for the result group; with neither radio checked it throws, naming the
            // control or "<no button>".
            AnimationResultType result = btn == this.radioMp4
                ? AnimationResultType.Mp4
                : (btn == this.radioGif
                    ? AnimationResultType.Gif
                    : throw new ArgumentOutOfRangeException("Unknown result radiobutton selected " + (btn?.Name ?? "<no button>")));
            return result;
        }

        private void editSubsizesButton_Click(object sender, EventArgs e)
        {
            // The editor starts from the working set; Cancel leaves the set untouched.
            using (var ses = new SubsizesEditor(this.subsizes))
            {
                if (ses.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    // The set's contents are replaced rather than the set itself, because the
                    // field is readonly.
                    this.subsizes.Clear();
                    this.subsizes.UnionWith(ses.Subsizes); ;
                    // An emptied set unchecks the option, which also disables the edit button
                    // through useSubsizes_CheckedChanged.
                    if (this.subsizes.Count == 0) this.useSubsizes.Checked = false;
                    return;
                }
            }
        }

        private void useSubsizes_CheckedChanged(object sender, EventArgs e)
        {
            this.editSubsizesButton.Enabled = this.useSubsizes.Checked;
            // Defaults are seeded only when the option is checked, the set is empty and a minimum
            // dimension is obtained from the documents; an existing set is kept, and unchecking
            // does not clear it.
            if (this.subsizes.Count == 0 && this.useSubsizes.Checked && TryGetMinMaxDimOfSelectedDocs(out var minDim))
            {
                var sizes = SubsizesEditorHelper.MakeDefaults(minDim);
                this.subsizes.UnionWith(sizes);
            }
        }

        private void OnProjectTypeChanged(object sender, EventArgs e)
        {
            // Runs for both the radio being unchecked and the one being checked, so it fires twice
            // per switch with the same final outcome.
            if (this.filterRadio.Checked || this.stickerRadio.Checked)
                this.useAutoResize.Checked = false;
            this.useAutoResize.Enabled = !this.stickerRadio.Checked && !this.filterRadio.Checked;
            // The size field is editable only while its checkbox is both enabled and checked.
            this.autoResize.Enabled = this.useAutoResize.Enabled && this.useAutoResize.Checked;
        }

        private void useAutoResize_CheckedChanged(object sender, EventArgs e)
        {
            this.autoResize.Enabled = this.useAutoResize.Checked;
        }

        private void useAnimation_CheckedChanged(object sender, EventArgs e)
        {
            // Animation settings can be edited only while animation is on.
            this.animationGroupBox.Enabled = this.useAnimation.Checked;
            this.useAutoResize.Enabled = project.Type != ProjectType.Sticker && project.Type != ProjectType.Filter;
        }

        private void btnPreprocessEditor_Click(object sender, EventArgs e)
        {
            using (var editor = new CoreUI.PreprocessRulesEditor(this.helper.Preprocess))
            {
                // The rules are replaced only on OK with a non-null value.
                if (editor.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && editor.Value != null)
                {
                    this.helper.Preprocess = editor.Value;
                }
            }
        }

        private void UpdateAdditionalSettingsSelection()
        {
            // A row index maps straight into detectorVersionDataSource; with no current row the
            // property grid is cleared.
            int? index = dataGridDetectorsVersions.CurrentRow?.Index;
            pgAdditionalSettings.SelectedObject = index is int i ? this.detectorVersionDataSource[i].Version.AdditionalSettings : null;
        }

        private void dataGridDetectorsVersions_SelectionChanged(object sender, EventArgs e)
        {
            UpdateAdditionalSettingsSelection();
        }

        /// <summary>
        /// A combo choice is committed at once, so the row's Version updates and the property grid
        /// switches to that version's settings without leaving the cell.
        /// </summary>
        private void dataGridDetectorsVersions_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            var cell = dataGridDetectorsVersions.CurrentCell;
            if (cell.ColumnIndex == versionValueColumn.Index
                && this.dataGridDetectorsVersions.IsCurrentCellDirty
                && cell.IsInEditMode)
            {
                dataGridDetectorsVersions.CommitEdit(DataGridViewDataErrorContexts.Commit);
                UpdateAdditionalSettingsSelection();
            }
        }
        /// <summary>
        /// Converts the form's DialogResult into the UI-neutral response the helper expects.
        /// </summary>
        UserResponse IEditProjectUI.ShowDialog() => this.ShowDialog(this.Owner).ToUserResponse();

        /// <summary>
        /// Returns true only for the proceed command link; Cancel, the do-not-proceed link or
        /// closing the dialog all yield false.
        /// </summary>
        public bool AskToDisableAnimation()
        {
            TaskDialogCommandLinkButton disableAnimationButton = new TaskDialogCommandLinkButton(
                StringResources.MainFormDisableAnimationDlgProceedAnywayText,
                StringResources.MainFormDisableAnimationDlgProceedAnywayIText,
                true,
                true);
            TaskDialogCommandLinkButton cancelAnimationButton = new TaskDialogCommandLinkButton(
               StringResources.MainFormDisableAnimationDlgDoNotProceedText,
               null,
               true,
               true);
            TaskDialogPage page = new TaskDialogPage()
            {
                AllowCancel = true,
                Buttons = [TaskDialogButton.Cancel, disableAnimationButton, cancelAnimationButton],
                Heading = StringResources.MainFormDisableAnimationDlgIText,
                Text = StringResources.MainFormDisableAnimationDlgText,
                Caption = StringResources.MBTitleWarning,
                Icon = TaskDialogIcon.Warning
            };
            TaskDialogButton result = TaskDialog.ShowDialog(this.Owner, page, TaskDialogStartupLocation.CenterOwner);
            return result == disableAnimationButton;

        }

        /// <summary>
        /// The prompt limits input to 1 through framesCount and the answer returns 0-based:
        /// entering 3 gives 2, and a cancelled prompt gives null.
        /// </summary>
        public int? AskUserForFrameIndexToKeep(int framesCount)
        {
            int? mbResult = Prompt.ShowDialog(this.Owner, StringResources.FrameNumber, StringResources.FrameNumberDialogCaption, 1, framesCount);

            return
                mbResult.HasValue
                ? mbResult.Value - 1
                : null;
        }

    }
}
