/*
 * Dialog that gathers the settings for a new project: template type, a new PSD or existing open
 * documents, orientations, subsizes, auto-resize minimum, transparency and animation. The
 * constructor builds the controls, replaces their texts with resource strings, fills the document
 * grid from the helper and binds it. The event handlers keep dependent controls in step, using the
 * shared subsizes set and a flag that records whether the user touched auto-resize. On OK the
 * helper validates the dialog content and supplies a path; only on success are the options read
 * into ProjectOptions and the form closed with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Core;
using PhotoTestTool2.Project;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using SystemDialogs;

namespace PhotoTestTool2.Project;

public class NewProjectDlg : GATrackedForm
{
    /// <summary>
    /// Set when the user changes the auto-resize checkbox or its value; while set, a project type
    /// change no longer overwrites the checkbox, and choosing filter or sticker clears it again.
    /// </summary>
    private bool isAutoResizeChangedByUser;
    /// <summary>
    /// Rows bound to docList; refilled by UpdateDocumentsList and handed to the helper, which picks
    /// the selected documents from it.
    /// </summary>
    private readonly BindingList<DisplayedDocInfo> documents = [];
    /// <summary>
    /// Subsizes chosen in this dialog: replaced by the editor, seeded with defaults when enabled
    /// while empty, and passed to the helper on OK.
    /// </summary>
    private readonly ISet<int> subsizes = new HashSet<int>();
    private readonly NewProjectDlgHelper helper;

    public ProjectCreationOptions ProjectOptions { get; set; }

    public NewProjectDlg(TestTool tool)
    {
        helper = new(tool, new UserInteractionProviderWinForms(this));
        InitializeComponent();
        LocalizeComponent();

        // Runs after InitializeComponent because it may switch to the new-document radio when no
        // documents are found.
        UpdateDocumentsList();

        docList.DataSource = documents;

        ProjectDlgCommons.AddAutoresizeValidation(autoResize, errorProvider1);
    }

    private void LocalizeComponent()
    {
        newDocRadio.Text = StringResources.ProjectDlgNewPSD;
        selectDocRadio.Text = StringResources.ProjectDlgExistingPSD;
        unvRadio.Text = StringResources.ProjectDlgUniversalOrientation;
        selectOrientationRadio.Text = StringResources.ProjectDlgSelectedOrientations;
        vrtCheck.Text = StringResources.ProjectDlgOrientationVertical;
        hrzCheck.Text = StringResources.ProjectDlgOrientationHorizontal;
        sqrCheck.Text = StringResources.ProjectDlgOrientationSquare;
        strCheck.Text = StringResources.ProjectDlgOrientationStories;
        newDocGroupBox.Text = StringResources.ProjectDlgAvailableOrientations;
        multipleDocCheck.Text = StringResources.ProjectDlgSeparateDocuments;
        mainGroupBox.Text = StringResources.ProjectDlgPSDDocument;
        projectTypeBox.Text = StringResources.ProjectDlgTemplateType;
        figureRadio.Text = StringResources.ProjectTypeFigure;
        stickerRadio.Text = StringResources.ProjectTypeSticker;
        faceRadio.Text = StringResources.ProjectTypeFace;
        frameRadio.Text = StringResources.ProjectTypeFrame;
        filterRadio.Text = StringResources.ProjectTypeFilter;
        projectOkButton.Text = StringResources.ProjectDlgChoosePathAndCreate;
        projectCancelButton.Text = StringResources.ButtonCancel;
        useAutoResize.Text = StringResources.ProjectDlgAvoidScalingMinSize;
        okButtonToolTip.SetToolTip(useAutoResize, StringResources.EditProjectDlg_LocalizeComponent_UseAutoresizeTooltipText);
        settingsGroupBox.Text = StringResources.ProjectDlgAdditionalSettings;
        useAnimation.Text = StringResources.ProjectDlgUseAnimation;
        editSubsizesButton.Text = StringResources.ProjectDlgEditSubsizes;
        useSubsizes.Text = StringResources.ProjectDlgUseSubsizes;
        chkTransparency.Text = StringResources.ProjectDlgTransparencySupportText;
        tabPage1.Text = StringResources.ProjectDlgGeneral;
        tabPage2.Text = StringResources.ProjectDlgAdvanced;

        Text = StringResources.NewProjectDlgTitle;
        okButtonToolTip.SetToolTip(projectOkButton, StringResources.ProjectDlgChooseFilePath);
    }
        

    /// <summary>
    /// Places each button 10 px to the right of its auto-sized checkbox, so the localized texts
    /// cannot overlap them; for example, with the designer size, useSubsizes at X 9 and width 175
    /// puts the edit button at X 194.
    /// </summary>
    private void NewProjectDlg_Load(object sender, EventArgs e)
    {
        Point loc = editSubsizesButton.Location;
        int x = useSubsizes.Location.X + useSubsizes.Size.Width + 10;
        editSubsizesButton.Location = new Point(x, loc.Y);

        loc = autoResize.Location;
        x = useAutoResize.Location.X + useAutoResize.Size.Width + 10;
        autoResize.Location = new Point(x, loc.Y);
    }

    /// <summary>
    /// Path and subsizes come from the helper's OK result, not from the fields. Existing documents
    /// are copied only in existing-document mode, and separate documents are never requested for
    /// Universal orientation.
    /// </summary>
    private ProjectCreationOptions ReadProjectOptions(string projectPath, ISet<int> subsizes)
    {
        ProjectCreationOptions options = new ProjectCreationOptions();
        options.Path = projectPath;
        options.Type = GetSelectedType();
        options.Orientations = GetSelectedOrientations();
        options.MultipleNewDocuments = options.Orientations != TemplateOrientation.Universal && multipleDocCheck.Checked;
        options.ExistingDocuments.Clear();
        if (!newDocRadio.Checked)
            foreach(var (k, v) in helper.GetSelectedDocuments(documents))
                options.ExistingDocuments.Add(k, v);

        options.Subsizes.Clear();
        options.Subsizes.UnionWith(subsizes);
        // An empty set turns subsizes off even when the checkbox is ticked.
        options.SubsizesEnabled = useSubsizes.Checked && subsizes.Count > 0;

        // Always stored; the control limits it to 200..10000 in steps of 100, so the cast keeps
        // the value whole.
        options.AutoResizeMinValue = (int)autoResize.Value;
        // The Enabled check keeps auto-resize off for sticker and filter types, where the checkbox
        // is disabled.
        options.AutoResizeEnabled = useAutoResize.Checked && useAutoResize.Enabled;

        options.Transparency = chkTransparency.Checked;
        options.UseAnimation = useAnimation.Checked;

        return options;
    }

    /// <summary>
    /// The finally block resumes layout and applies the empty-list fallback even if reading the
    /// documents throws.
    /// </summary>
    private void UpdateDocumentsList()
    {
        docList.SuspendLayout();
        try
        {
            documents.Clear();
            helper.GetDocumentsList()
                .ForEach(x => documents.Add(x));
        }
        finally
        {
            docList.ResumeLayout();

            // With no documents to choose, only the new-PSD option is left selectable.
            if (documents.Count == 0)
            {
                newDocRadio.Checked = true;
                selectDocRadio.Enabled = false;
            }
        }
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
        DialogResult = DialogResult.Cancel;
        Close();
    }

    /// <summary>
    /// When the helper reports failure the dialog stays open and ProjectOptions is left as it was.
    /// </summary>
    private void buttonOk_Click(object sender, EventArgs e)
    {
        var dc = new NewProjectDlgHelper.DialogContent
        {
            UseNewPSD = newDocRadio.Checked,
            Documents = documents,
            UseSubsizes = useSubsizes.Checked,
            Subsizes = subsizes
        };

        var okStatus = helper.OkButtonAction(dc);
        if (okStatus.Success)
        {
            DialogResult = DialogResult.OK;
            ProjectOptions = ReadProjectOptions(okStatus.Path, okStatus.Subsizes);
            Close();
        }
    }

    /// <summary>
    /// Throws if no radio in projectTypeBox is checked; the designer starts with frameRadio
    /// checked.
    /// </summary>
    private ProjectType GetSelectedType()
    {
        var selectedRadio = projectTypeBox.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);

        return selectedRadio switch
        {
            _ when selectedRadio == faceRadio => ProjectType.Face,
            _ when selectedRadio == frameRadio => ProjectType.Frame,
            _ when selectedRadio == figureRadio => ProjectType.Figure,
            _ when selectedRadio == filterRadio => ProjectType.Filter,
            _ when selectedRadio == stickerRadio => ProjectType.Sticker,
            _ => throw new Exception("Exception in getSelectedType")
        };
    }

    /// <summary>
    /// Universal ignores the checkboxes; otherwise the checked boxes are OR-ed, e.g. vertical and
    /// square give Vertical | Square. NONE would need all four unchecked, which
    /// OnOrientationCheckBoxChanged turns into Universal.
    /// </summary>
    private TemplateOrientation GetSelectedOrientations()
    {
        if (unvRadio.Checked)
            return TemplateOrientation.Universal;

        TemplateOrientation result = TemplateOrientation.NONE;
        if (vrtCheck.Checked)
            result |= TemplateOrientation.Vertical;
        if (hrzCheck.Checked)
            result |= TemplateOrientation.Horizontal;
        if (sqrCheck.Checked)
            result |= TemplateOrientation.Square;
        if (strCheck.Checked)
            result |= TemplateOrientation.Strip;

        return result;
    }

    /// <summary>
    /// Wired to both document radios; clearing the grid selection in new-document mode keeps a
    /// stale row from looking chosen.
    /// </summary>
    private void OnDocRadioChanged(object sender, EventArgs e)
    {
        var useNewDoc = newDocRadio.Checked;
        newDocGroupBox.Enabled = useNewDoc;
        docList.Enabled = !useNewDoc;
        if (useNewDoc)
            docList.ClearSelection();
    }

    private void OnOrientationRadioChanged(object sender, EventArgs e)
    {
        bool unvRadioChecked = unvRadio.Checked;
        vrtCheck.Enabled = !unvRadioChecked;
        hrzCheck.Enabled = !unvRadioChecked;
        sqrCheck.Enabled = !unvRadioChecked;
        strCheck.Enabled = !unvRadioChecked;
        multipleDocCheck.Enabled = !unvRadioChecked;

        // Unchecking the last box switches to Universal, so returning to selected orientations
        // finds all four unchecked; they are then all re-checked, along with separate documents.
        if (!unvRadioChecked && !vrtCheck.Checked && !hrzCheck.Checked && !sqrCheck.Checked && !strCheck.Checked)
        {
            vrtCheck.Checked = true;
            hrzCheck.Checked = true;
            sqrCheck.Checked = true;
            strCheck.Checked = true;
            multipleDocCheck.Checked = true;
        }
    }

    /// <summary>
    /// Leaving no orientation checked falls back to Universal, which also disables the checkboxes
    /// through OnOrientationRadioChanged.
    /// </summary>
    private void OnOrientationCheckBoxChanged(object sender, EventArgs e)
    {
        if (!vrtCheck.Checked && !hrzCheck.Checked && !sqrCheck.Checked && !strCheck.Checked)
            unvRadio.Checked = true;
    }

    /// <summary>
    /// Reads the state of all type radios rather than the sender, so the result is the same
    /// whichever radio raised the event. Unless the user set auto-resize, Face turns it on and the
    /// other types turn it off.
    /// </summary>
    private void OnProjectTypeChanged(object sender, EventArgs e)
    {
        if (!isAutoResizeChangedByUser)
            useAutoResize.Checked = faceRadio.Checked;

        // Sticker and filter always force auto-resize off and forget the user's choice.
        if (filterRadio.Checked || stickerRadio.Checked)
        {
            useAutoResize.Checked = false;
            isAutoResizeChangedByUser = false;
        }

        useAutoResize.Enabled = !stickerRadio.Checked && !filterRadio.Checked;
        // The value box is usable only when the checkbox is both enabled and ticked.
        autoResize.Enabled = useAutoResize.Enabled && useAutoResize.Checked;
    }

    /// <summary>
    /// The editor starts from the current set; on OK its result replaces the set, and on any other
    /// result the set is kept.
    /// </summary>
    private void editSubsizesButton_Click(object sender, EventArgs e)
    {
        SubsizesEditor dlg = new SubsizesEditor(subsizes);
        var result = dlg.ShowDialog(this);
        if (result == DialogResult.OK)
        {
            subsizes.Clear();
            subsizes.UnionWith(dlg.Subsizes);
            // Unticking the checkbox also disables the edit button through
            // useSubsizes_CheckedChanged.
            if (subsizes.Count == 0)
                useSubsizes.Checked = false;
        }
    }

    private void useSubsizes_CheckedChanged(object sender, EventArgs e)
    {
        editSubsizesButton.Enabled = useSubsizes.Checked;
        // Defaults are seeded only when the set is empty and the helper returns a largest
        // dimension from the documents; unticking keeps the set, so ticking again restores earlier
        // values.
        if (subsizes.Count == 0 && useSubsizes.Checked && helper.TryGetMinMaxDimOfSelectedDocs(documents, selectDocRadio.Checked, out int maxDim))
        {
            var defaults = SubsizesEditorHelper.MakeDefaults(maxDim);
            subsizes.UnionWith(defaults);
        }
    }

    private void useAutoResize_CheckedChanged(object sender, EventArgs e)
    {
        // Focus separates a user click from the programmatic changes made by OnProjectTypeChanged.
        if (useAutoResize.Focused)
            isAutoResizeChangedByUser = true;

        autoResize.Enabled = useAutoResize.Checked;
    }

    private void autoResize_ValueChanged(object sender, EventArgs e)
    {
        isAutoResizeChangedByUser = true;
    }

    private void multipleDocCheck_CheckedChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Disposes the container that owns the tooltip and the error provider.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewProjectDlg));
            this.newDocRadio = new System.Windows.Forms.RadioButton();
            this.selectDocRadio = new System.Windows.Forms.RadioButton();
            this.unvRadio = new System.Windows.Forms.RadioButton();
            this.selectOrientationRadio = new System.Windows.Forms.RadioButton();
            this.vrtCheck = new System.Windows.Forms.CheckBox();
            this.hrzCheck = new System.Windows.Forms.CheckBox();
            this.sqrCheck = new System.Windows.Forms.CheckBox();
            this.newDocGroupBox = new System.Windows.Forms.GroupBox();
            this.strCheck = new System.Windows.Forms.CheckBox();
            this.multipleDocCheck = new System.Windows.Forms.CheckBox();
            this.mainGroupBox = new System.Windows.Forms.GroupBox();
            this.docList = new PhotoTestTool2.Project.PsdDataGridView();
            this.projectTypeBox = new System.Windows.Forms.GroupBox();
            this.filterRadio = new System.Windows.Forms.RadioButton();
            this.figureRadio = new System.Windows.Forms.RadioButton();
            this.stickerRadio = new System.Windows.Forms.RadioButton();
            this.faceRadio = new System.Windows.Forms.RadioButton();
            this.frameRadio = new System.Windows.Forms.RadioButton();
            this.projectOkButton = new System.Windows.Forms.Button();
            this.projectCancelButton = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.okButtonToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.useAutoResize = new System.Windows.Forms.CheckBox();
            this.settingsGroupBox = new System.Windows.Forms.GroupBox();
            this.chkTransparency = new System.Windows.Forms.CheckBox();
            this.useAnimation = new System.Windows.Forms.CheckBox();
            this.autoResize = new System.Windows.Forms.NumericUpDown();
            this.editSubsizesButton = new System.Windows.Forms.Button();
            this.useSubsizes = new System.Windows.Forms.CheckBox();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.newDocGroupBox.SuspendLayout();
            this.mainGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.docList)).BeginInit();
            this.projectTypeBox.SuspendLayout();
            this.settingsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoResize)).BeginInit();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // newDocRadio
            // 
            this.newDocRadio.AutoSize = true;
            this.newDocRadio.Location = new System.Drawing.Point(7, 22);
            this.newDocRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.newDocRadio.Name = "newDocRadio";
            this.newDocRadio.Size = new System.Drawing.Size(142, 19);
            this.newDocRadio.TabIndex = 0;
            this.newDocRadio.Text = "Новый PSD документ";
            this.newDocRadio.UseVisualStyleBackColor = true;
            this.newDocRadio.CheckedChanged += new System.EventHandler(this.OnDocRadioChanged);
            // 
            // selectDocRadio
            // 
            this.selectDocRadio.AutoSize = true;
            this.selectDocRadio.Checked = true;
            this.selectDocRadio.Location = new System.Drawing.Point(7, 264);
            this.selectDocRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.selectDocRadio.Name = "selectDocRadio";
            this.selectDocRadio.Size = new System.Drawing.Size(532, 19);
            this.selectDocRadio.TabIndex = 1;
            this.selectDocRadio.TabStop = true;
            this.selectDocRadio.Text = "Выбрать существующий документ (документ должен быть открыт в Photoshop и сохранен" +
    ")";
            this.selectDocRadio.UseVisualStyleBackColor = true;
            this.selectDocRadio.CheckedChanged += new System.EventHandler(this.OnDocRadioChanged);
            // 
            // unvRadio
            // 
            this.unvRadio.AutoSize = true;
            this.unvRadio.Checked = true;
            this.unvRadio.Location = new System.Drawing.Point(7, 22);
            this.unvRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.unvRadio.Name = "unvRadio";
            this.unvRadio.Size = new System.Drawing.Size(177, 19);
            this.unvRadio.TabIndex = 2;
            this.unvRadio.TabStop = true;
            this.unvRadio.Text = "Универсальная ориентация";
            this.unvRadio.UseVisualStyleBackColor = true;
            this.unvRadio.CheckedChanged += new System.EventHandler(this.OnOrientationRadioChanged);
            // 
            // selectOrientationRadio
            // 
            this.selectOrientationRadio.AutoSize = true;
            this.selectOrientationRadio.Location = new System.Drawing.Point(7, 48);
            this.selectOrientationRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.selectOrientationRadio.Name = "selectOrientationRadio";
            this.selectOrientationRadio.Size = new System.Drawing.Size(137, 19);
            this.selectOrientationRadio.TabIndex = 3;
            this.selectOrientationRadio.Text = "Selected Orientations";
            this.selectOrientationRadio.UseVisualStyleBackColor = true;
            this.selectOrientationRadio.CheckedChanged += new System.EventHandler(this.OnOrientationRadioChanged);
            // 
            // vrtCheck
            // 
            this.vrtCheck.AutoSize = true;
            this.vrtCheck.Checked = true;
            this.vrtCheck.Enabled = false;
            this.vrtCheck.Location = new System.Drawing.Point(26, 75);
            this.vrtCheck.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.vrtCheck.Name = "vrtCheck";
            this.vrtCheck.Size = new System.Drawing.Size(83, 19);
            this.vrtCheck.TabIndex = 5;
            this.vrtCheck.Text = "Вертикаль";
            this.vrtCheck.UseVisualStyleBackColor = true;
            this.vrtCheck.CheckedChanged += new System.EventHandler(this.OnOrientationCheckBoxChanged);
            // 
            // hrzCheck
            // 
            this.hrzCheck.AutoSize = true;
            this.hrzCheck.Checked = true;
            this.hrzCheck.Enabled = false;
            this.hrzCheck.Location = new System.Drawing.Point(26, 102);
            this.hrzCheck.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.hrzCheck.Name = "hrzCheck";
            this.hrzCheck.Size = new System.Drawing.Size(96, 19);
            this.hrzCheck.TabIndex = 6;
            this.hrzCheck.Text = "Горизонталь";
            this.hrzCheck.UseVisualStyleBackColor = true;
            this.hrzCheck.CheckedChanged += new System.EventHandler(this.OnOrientationCheckBoxChanged);
            // 
            // sqrCheck
            // 
            this.sqrCheck.AutoSize = true;
            this.sqrCheck.Checked = true;
            this.sqrCheck.Enabled = false;
            this.sqrCheck.Location = new System.Drawing.Point(26, 128);
            this.sqrCheck.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.sqrCheck.Name = "sqrCheck";
            this.sqrCheck.Size = new System.Drawing.Size(69, 19);
            this.sqrCheck.TabIndex = 7;
            this.sqrCheck.Text = "Квадрат";
            this.sqrCheck.UseVisualStyleBackColor = true;
            this.sqrCheck.CheckedChanged += new System.EventHandler(this.OnOrientationCheckBoxChanged);
            // 
            // newDocGroupBox
            // 
            this.newDocGroupBox.CausesValidation = false;
            this.newDocGroupBox.Controls.Add(this.strCheck);
            this.newDocGroupBox.Controls.Add(this.multipleDocCheck);
            this.newDocGroupBox.Controls.Add(this.unvRadio);
            this.newDocGroupBox.Controls.Add(this.selectOrientationRadio);
            this.newDocGroupBox.Controls.Add(this.sqrCheck);
            this.newDocGroupBox.Controls.Add(this.vrtCheck);
            this.newDocGroupBox.Controls.Add(this.hrzCheck);
            this.newDocGroupBox.Enabled = false;
            this.newDocGroupBox.Location = new System.Drawing.Point(19, 48);
            this.newDocGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.newDocGroupBox.Name = "newDocGroupBox";
            this.newDocGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.newDocGroupBox.Size = new System.Drawing.Size(660, 210);
            this.newDocGroupBox.TabIndex = 9;
            this.newDocGroupBox.TabStop = false;
            this.newDocGroupBox.Text = "Available Orientations";
            // 
            // strCheck
            // 
            this.strCheck.AutoSize = true;
            this.strCheck.Checked = true;
            this.strCheck.Enabled = false;
            this.strCheck.Location = new System.Drawing.Point(26, 153);
            this.strCheck.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.strCheck.Name = "strCheck";
            this.strCheck.Size = new System.Drawing.Size(66, 19);
            this.strCheck.TabIndex = 9;
            this.strCheck.Text = "Сторис";
            this.strCheck.UseVisualStyleBackColor = true;
            this.strCheck.CheckedChanged += new System.EventHandler(this.OnOrientationCheckBoxChanged);
            // 
            // multipleDocCheck
            // 
            this.multipleDocCheck.AutoSize = true;
            this.multipleDocCheck.Checked = true;
            this.multipleDocCheck.Enabled = false;
            this.multipleDocCheck.Location = new System.Drawing.Point(8, 178);
            this.multipleDocCheck.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.multipleDocCheck.Name = "multipleDocCheck";
            this.multipleDocCheck.Size = new System.Drawing.Size(322, 19);
            this.multipleDocCheck.TabIndex = 8;
            this.multipleDocCheck.Text = "Создать отдельный документ для каждой ориентации";
            this.multipleDocCheck.UseVisualStyleBackColor = true;
            this.multipleDocCheck.CheckedChanged += new System.EventHandler(this.multipleDocCheck_CheckedChanged);
            // 
            // mainGroupBox
            // 
            this.mainGroupBox.Controls.Add(this.docList);
            this.mainGroupBox.Controls.Add(this.newDocRadio);
            this.mainGroupBox.Controls.Add(this.newDocGroupBox);
            this.mainGroupBox.Controls.Add(this.selectDocRadio);
            this.mainGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainGroupBox.Location = new System.Drawing.Point(4, 60);
            this.mainGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.mainGroupBox.Name = "mainGroupBox";
            this.mainGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.mainGroupBox.Size = new System.Drawing.Size(697, 537);
            this.mainGroupBox.TabIndex = 10;
            this.mainGroupBox.TabStop = false;
            this.mainGroupBox.Text = "PSD Document";
            // 
            // docList
            // 
            this.docList.AllowUserToAddRows = false;
            this.docList.AllowUserToDeleteRows = false;
            this.docList.AllowUserToResizeRows = false;
            this.docList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.docList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.docList.Location = new System.Drawing.Point(19, 291);
            this.docList.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.docList.MultiSelect = false;
            this.docList.Name = "docList";
            this.docList.RowHeadersVisible = false;
            this.docList.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.docList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.docList.Size = new System.Drawing.Size(660, 240);
            this.docList.TabIndex = 12;
            // 
            // projectTypeBox
            // 
            this.projectTypeBox.Controls.Add(this.filterRadio);
            this.projectTypeBox.Controls.Add(this.figureRadio);
            this.projectTypeBox.Controls.Add(this.stickerRadio);
            this.projectTypeBox.Controls.Add(this.faceRadio);
            this.projectTypeBox.Controls.Add(this.frameRadio);
            this.projectTypeBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.projectTypeBox.Location = new System.Drawing.Point(4, 3);
            this.projectTypeBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.projectTypeBox.Name = "projectTypeBox";
            this.projectTypeBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.projectTypeBox.Size = new System.Drawing.Size(697, 57);
            this.projectTypeBox.TabIndex = 14;
            this.projectTypeBox.TabStop = false;
            this.projectTypeBox.Text = "Template type";
            // 
            // filterRadio
            // 
            this.filterRadio.AutoSize = true;
            this.filterRadio.Location = new System.Drawing.Point(309, 22);
            this.filterRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.filterRadio.Name = "filterRadio";
            this.filterRadio.Size = new System.Drawing.Size(51, 19);
            this.filterRadio.TabIndex = 4;
            this.filterRadio.TabStop = true;
            this.filterRadio.Text = "Filter";
            this.filterRadio.UseVisualStyleBackColor = true;
            // 
            // figureRadio
            // 
            this.figureRadio.AutoSize = true;
            this.figureRadio.Location = new System.Drawing.Point(227, 22);
            this.figureRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.figureRadio.Name = "figureRadio";
            this.figureRadio.Size = new System.Drawing.Size(58, 19);
            this.figureRadio.TabIndex = 3;
            this.figureRadio.TabStop = true;
            this.figureRadio.Text = "Figure";
            this.figureRadio.UseVisualStyleBackColor = true;
            this.figureRadio.CheckedChanged += new System.EventHandler(this.OnProjectTypeChanged);
            // 
            // stickerRadio
            // 
            this.stickerRadio.AutoSize = true;
            this.stickerRadio.Location = new System.Drawing.Point(148, 22);
            this.stickerRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.stickerRadio.Name = "stickerRadio";
            this.stickerRadio.Size = new System.Drawing.Size(60, 19);
            this.stickerRadio.TabIndex = 2;
            this.stickerRadio.Text = "Sticker";
            this.stickerRadio.UseVisualStyleBackColor = true;
            this.stickerRadio.CheckedChanged += new System.EventHandler(this.OnProjectTypeChanged);
            // 
            // faceRadio
            // 
            this.faceRadio.AutoSize = true;
            this.faceRadio.Location = new System.Drawing.Point(82, 22);
            this.faceRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.faceRadio.Name = "faceRadio";
            this.faceRadio.Size = new System.Drawing.Size(49, 19);
            this.faceRadio.TabIndex = 1;
            this.faceRadio.Text = "Face";
            this.faceRadio.UseVisualStyleBackColor = true;
            this.faceRadio.CheckedChanged += new System.EventHandler(this.OnProjectTypeChanged);
            // 
            // frameRadio
            // 
            this.frameRadio.AutoSize = true;
            this.frameRadio.Checked = true;
            this.frameRadio.Location = new System.Drawing.Point(7, 22);
            this.frameRadio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.frameRadio.Name = "frameRadio";
            this.frameRadio.Size = new System.Drawing.Size(58, 19);
            this.frameRadio.TabIndex = 0;
            this.frameRadio.TabStop = true;
            this.frameRadio.Text = "Frame";
            this.frameRadio.UseVisualStyleBackColor = true;
            this.frameRadio.CheckedChanged += new System.EventHandler(this.OnProjectTypeChanged);
            // 
            // projectOkButton
            // 
            this.projectOkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.projectOkButton.Location = new System.Drawing.Point(326, 6);
            this.projectOkButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.projectOkButton.Name = "projectOkButton";
            this.projectOkButton.Size = new System.Drawing.Size(294, 27);
            this.projectOkButton.TabIndex = 11;
            this.projectOkButton.Text = "Select destination path and create project";
            this.okButtonToolTip.SetToolTip(this.projectOkButton, "Выберите путь к файлу");
            this.projectOkButton.UseVisualStyleBackColor = true;
            this.projectOkButton.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // projectCancelButton
            // 
            this.projectCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.projectCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.projectCancelButton.Location = new System.Drawing.Point(621, 6);
            this.projectCancelButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.projectCancelButton.Name = "projectCancelButton";
            this.projectCancelButton.Size = new System.Drawing.Size(88, 27);
            this.projectCancelButton.TabIndex = 10;
            this.projectCancelButton.Text = "Cancel";
            this.projectCancelButton.UseVisualStyleBackColor = true;
            this.projectCancelButton.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.DefaultExt = "pttp2";
            this.saveFileDialog.Filter = "Photo Test Tool Projects | *.pttp2";
            this.saveFileDialog.RestoreDirectory = true;
            // 
            // okButtonToolTip
            // 
            this.okButtonToolTip.AutoPopDelay = 15000;
            this.okButtonToolTip.InitialDelay = 500;
            this.okButtonToolTip.ReshowDelay = 100;
            // 
            // useAutoResize
            // 
            this.useAutoResize.AutoSize = true;
            this.useAutoResize.Location = new System.Drawing.Point(9, 51);
            this.useAutoResize.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.useAutoResize.Name = "useAutoResize";
            this.useAutoResize.Size = new System.Drawing.Size(404, 19);
            this.useAutoResize.TabIndex = 2;
            this.useAutoResize.Text = "Избегать увеличения фотографии. Минимальный размер шаблона:";
            this.useAutoResize.UseVisualStyleBackColor = true;
            this.useAutoResize.CheckedChanged += new System.EventHandler(this.useAutoResize_CheckedChanged);
            // 
            // settingsGroupBox
            // 
            this.settingsGroupBox.Controls.Add(this.chkTransparency);
            this.settingsGroupBox.Controls.Add(this.useAnimation);
            this.settingsGroupBox.Controls.Add(this.autoResize);
            this.settingsGroupBox.Controls.Add(this.useAutoResize);
            this.settingsGroupBox.Controls.Add(this.editSubsizesButton);
            this.settingsGroupBox.Controls.Add(this.useSubsizes);
            this.settingsGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.settingsGroupBox.Location = new System.Drawing.Point(4, 3);
            this.settingsGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.settingsGroupBox.Name = "settingsGroupBox";
            this.settingsGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.settingsGroupBox.Size = new System.Drawing.Size(697, 131);
            this.settingsGroupBox.TabIndex = 16;
            this.settingsGroupBox.TabStop = false;
            this.settingsGroupBox.Text = "Дополнительные настройки";
            // 
            // chkTransparency
            // 
            this.chkTransparency.AutoSize = true;
            this.chkTransparency.Location = new System.Drawing.Point(9, 76);
            this.chkTransparency.Name = "chkTransparency";
            this.chkTransparency.Size = new System.Drawing.Size(221, 19);
            this.chkTransparency.TabIndex = 5;
            this.chkTransparency.Text = "Прозрачность (экспериментально)";
            this.chkTransparency.UseVisualStyleBackColor = true;
            // 
            // useAnimation
            // 
            this.useAnimation.AutoSize = true;
            this.useAnimation.Location = new System.Drawing.Point(9, 101);
            this.useAnimation.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.useAnimation.Name = "useAnimation";
            this.useAnimation.Size = new System.Drawing.Size(165, 19);
            this.useAnimation.TabIndex = 4;
            this.useAnimation.Text = "Использовать анимацию";
            this.useAnimation.UseVisualStyleBackColor = true;
            // 
            // autoResize
            // 
            this.autoResize.Enabled = false;
            this.autoResize.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.autoResize.Location = new System.Drawing.Point(440, 48);
            this.autoResize.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.autoResize.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.autoResize.Minimum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.autoResize.Name = "autoResize";
            this.autoResize.Size = new System.Drawing.Size(88, 23);
            this.autoResize.TabIndex = 3;
            this.autoResize.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.autoResize.ValueChanged += new System.EventHandler(this.autoResize_ValueChanged);
            // 
            // editSubsizesButton
            // 
            this.editSubsizesButton.Enabled = false;
            this.editSubsizesButton.Location = new System.Drawing.Point(205, 21);
            this.editSubsizesButton.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.editSubsizesButton.Name = "editSubsizesButton";
            this.editSubsizesButton.Size = new System.Drawing.Size(88, 27);
            this.editSubsizesButton.TabIndex = 1;
            this.editSubsizesButton.Text = "Настроить";
            this.editSubsizesButton.UseVisualStyleBackColor = true;
            this.editSubsizesButton.Click += new System.EventHandler(this.editSubsizesButton_Click);
            // 
            // useSubsizes
            // 
            this.useSubsizes.AutoSize = true;
            this.useSubsizes.Location = new System.Drawing.Point(9, 24);
            this.useSubsizes.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.useSubsizes.Name = "useSubsizes";
            this.useSubsizes.Size = new System.Drawing.Size(175, 19);
            this.useSubsizes.TabIndex = 0;
            this.useSubsizes.Text = "Использовать подразмеры";
            this.useSubsizes.UseVisualStyleBackColor = true;
            this.useSubsizes.CheckedChanged += new System.EventHandler(this.useSubsizes_CheckedChanged);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Controls.Add(this.tabPage2);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(4, 3);
            this.tabControl.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(713, 651);
            this.tabControl.TabIndex = 17;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.mainGroupBox);
            this.tabPage1.Controls.Add(this.projectTypeBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPage1.Size = new System.Drawing.Size(705, 623);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Основное";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.settingsGroupBox);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tabPage2.Size = new System.Drawing.Size(705, 623);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Дополнительно";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tabControl, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 118F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(721, 699);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.projectOkButton);
            this.panel1.Controls.Add(this.projectCancelButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(4, 660);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(713, 112);
            this.panel1.TabIndex = 18;
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // NewProjectDlg
            // 
            this.AcceptButton = this.projectOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.projectCancelButton;
            this.ClientSize = new System.Drawing.Size(721, 699);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.GoogleAnalyticsScreenName = "NewProject";
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.Name = "NewProjectDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Новый проект";
            this.Load += new System.EventHandler(this.NewProjectDlg_Load);
            this.newDocGroupBox.ResumeLayout(false);
            this.newDocGroupBox.PerformLayout();
            this.mainGroupBox.ResumeLayout(false);
            this.mainGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.docList)).EndInit();
            this.projectTypeBox.ResumeLayout(false);
            this.projectTypeBox.PerformLayout();
            this.settingsGroupBox.ResumeLayout(false);
            this.settingsGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoResize)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);

    }
    #endregion

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.RadioButton newDocRadio;
    private System.Windows.Forms.RadioButton selectDocRadio;
    private System.Windows.Forms.RadioButton unvRadio;
    private System.Windows.Forms.RadioButton selectOrientationRadio;
    private System.Windows.Forms.CheckBox vrtCheck;
    private System.Windows.Forms.CheckBox hrzCheck;
    private System.Windows.Forms.CheckBox sqrCheck;
    private System.Windows.Forms.GroupBox newDocGroupBox;
    private System.Windows.Forms.GroupBox mainGroupBox;
    private System.Windows.Forms.Button projectOkButton;
    private System.Windows.Forms.Button projectCancelButton;
    private PsdDataGridView docList;
    private System.Windows.Forms.GroupBox projectTypeBox;
    private System.Windows.Forms.RadioButton stickerRadio;
    private System.Windows.Forms.RadioButton faceRadio;
    private System.Windows.Forms.RadioButton frameRadio;
    private System.Windows.Forms.SaveFileDialog saveFileDialog;
    private System.Windows.Forms.ToolTip okButtonToolTip;
    private System.Windows.Forms.CheckBox multipleDocCheck;
    private System.Windows.Forms.GroupBox settingsGroupBox;
    private System.Windows.Forms.Button editSubsizesButton;
    private System.Windows.Forms.CheckBox useSubsizes;
    private System.Windows.Forms.CheckBox useAutoResize;
    /// <summary>
    /// Minimum template size for auto-resize, read as an int by ReadProjectOptions.
    /// </summary>
    private System.Windows.Forms.NumericUpDown autoResize;
    private System.Windows.Forms.RadioButton figureRadio;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.CheckBox useAnimation;
    private System.Windows.Forms.ErrorProvider errorProvider1;
    private System.Windows.Forms.RadioButton filterRadio;
    private System.Windows.Forms.CheckBox strCheck;
    private System.Windows.Forms.CheckBox chkTransparency;
}
