/*
 * Edits a list of preprocessing rules in a modal dialog. The constructor wraps each rule of a
 * PreProcess in an InImageModel held in a BindingList. The list box and every detail control on
 * the right bind through one BindingSource, so the detail panel shows and edits whichever rule the
 * list box makes current. Add, Remove and the up/down buttons change that BindingList directly,
 * and any list change after construction counts as an unsaved change. OK builds a new PreProcess
 * in Value from the rules in list order; other ways of closing ask first when there are changes.
 */
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.Xml;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Versioning;
using System.Windows.Forms;

namespace CoreUI;

#pragma warning disable CA1001 // Типы, владеющие полями, допускающими удаление, должны быть удаляемыми
/// <summary>
/// Also serves as the rules collection for its own items: every InImageModel it creates gets
/// RulesContainer set to this form, which exposes the whole list through RulesCollection.
/// </summary>
public class PreprocessRulesEditor : GoogleAnalytics.GATrackedForm, InImageModel.IPreprocessRulesCollection
#pragma warning restore CA1001 // Типы, владеющие полями, допускающими удаление, должны быть удаляемыми
{
    /// <summary>
    /// Not per rule: it is bound two-way to the lacking-images combo in InitBindings and copied
    /// into the new PreProcess on OK.
    /// </summary>
    public LackingImageRandomizationMode LackingImagesMode { get; set; }

    /// <summary>
    /// Stays null unless OK passes validation, so callers should read it only after a DialogResult
    /// of OK.
    /// </summary>
    public PreProcess Value { get; private set; }

    /// <summary>
    /// Set by Model_ListChanged, but only once isCreated is true; read by OnFormClosing to decide
    /// whether to ask about unsaved changes.
    /// </summary>
    private bool hasChanges;
    /// <summary>
    /// Stays false while the constructor fills the list, so loading the initial rules does not
    /// count as an edit.
    /// </summary>
    private bool isCreated;
    /// <summary>
    /// Tells OnFormClosing that OK or Cancel started the close, so the unsaved-changes prompt is
    /// skipped; it is reset after every closing pass.
    /// </summary>
    private bool isButtonClicked;

    private IContainer components;
    private SplitContainer splitContainer1;
    private ListBox listBox1;
    private Button btnCancel;
    private Panel panelUpDown;
    private Button btnDown;
    private Button btnUp;
    private Button btnOk;
    private GroupBox groupSource;
    private TextBox txtLoadUrl;
    private TextBox txtLoadSrc;
    private NumericUpDown updownCopyOrder;
    private CheckBox chkUseOriginal;
    private RadioButton radioSrcLoadUrl;
    private RadioButton radioSrcLoadSrc;
    private RadioButton radioSrcCopy;
    private RadioButton radioSrcNone;
    private NumericUpDown updownOrder;
    private Label lblOrder;
    private NumericUpDown updownSwapOrder;
    private CheckBox chkSwap;
    private ErrorProvider errorProvider1;
    private Panel panelAddRemove;
    private Button btnRemove;
    private Button btnAdd;
    private BindingSource itemsBindingSource;
    private FlowLayoutPanel flowPanelOrder;
    private Panel panelRandomize;
    private Label lblLackingImageRandomizationMode;
    private GroupBox groupSize;
    private CheckBox chkAlign;
    private GroupBox grpCropMargins;
    private NumericUpDown updownCropRight;
    private NumericUpDown updownCropBotttom;
    private Label lblCropMarginRight;
    private Label lblCropMarginBottom;
    private NumericUpDown updownCropLeft;
    private NumericUpDown updownCropTop;
    private Label lblCropMarginLeft;
    private Label lblCropMarginTop;
    private ControlLibraryWindows.AutoSizeComboBox cboMaskType;
    private RadioButton radioSizeByMask;
    private GroupBox grpMaxSize;
    private CheckBox chkMaxHeight;
    private NumericUpDown updownMaxHeight;
    private CheckBox chkMaxWidth;
    private NumericUpDown updownMaxWidth;
    private CheckBox chkMaxSize;
    private GroupBox grpMinSize;
    private CheckBox chkMinHeight;
    private NumericUpDown updownMinHeight;
    private CheckBox chkMinWidth;
    private NumericUpDown updownMinWidth;
    private CheckBox chkMinSize;
    private ControlLibraryWindows.AutoSizeComboBox cboLayout;
    private Label lblLayout;
    private NumericUpDown updownHeightExact;
    private Label lblWidthExact;
    private Label lblHeightExact;
    private NumericUpDown updownWidthExact;
    private RadioButton radioSizeRestrictions;
    private RadioButton radioSizeExact;
    private RadioButton radioSizeNone;
    private ControlLibraryWindows.AutoSizeComboBox cboLackingImageRandomizationMode;

    /// <summary>
    /// The working copy of the rules that the editor changes; the PreProcess passed to the
    /// constructor is only read from.
    /// </summary>
    private readonly BindingList<InImageModel> model = [];
    /// <summary>
    /// The call order matters: the crop limits are widened before any binding can push rule values
    /// into those boxes, and the list handler is attached before the rules are added, so the detail
    /// panel gets enabled as soon as the first rule arrives.
    /// </summary>
    public PreprocessRulesEditor(PreProcess preProcess)
    {
        InitializeComponent();
        LocalizeComponent();
        AdjustWindowSizeToScreen();
        SetCropMinMaxValues();
        splitContainer1.Panel2.Enabled = false;

        // The binding source listens to the list first, so its current rule is in place when the
        // handler below enables the panel (Mono's bindings read it then).
        itemsBindingSource.DataSource = model;

        model.ListChanged += Model_ListChanged;
        // Each rule is wrapped in a new InImageModel that points back at this form; with an empty
        // rule list the detail panel stays disabled.
        preProcess.Rules.ForEach(x => model.Add(new InImageModel(x) { RulesContainer = this }));
        LackingImagesMode = preProcess.LackingImagesStrategy;

        InitBindings();

        // From here on, every ListChanged event sets hasChanges.
        isCreated = true;
    }

    private void LocalizeComponent()
    {
        Text = StringResources.PreprocessRulesEditor_Title;

        btnAdd.Text = StringResources.FormButtonAdd;
        btnRemove.Text = StringResources.FormButtonDelete;


        lblLackingImageRandomizationMode.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_RandomizeInputPhotos;
        lblOrder.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Index;

        groupSource.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Photo_source;
        radioSrcNone.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Use_current_input_photo;
        radioSrcCopy.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Copy_photo_by_index_;
        radioSrcLoadSrc.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Load_from_shared_resources_;
        radioSrcLoadUrl.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Load_from_URL_;

        chkUseOriginal.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Extract_original_photo_from_meta;
        chkSwap.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Swap_photo_with_another_by_index_;

        groupSize.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Photo_size;

        radioSizeNone.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Do_not_change_size;
        radioSizeExact.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Set_exact_size;
        lblWidthExact.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Width;
        lblHeightExact.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Height_;
        lblLayout.Text = StringResources.TemplateLayerUserImageLayout;
        radioSizeRestrictions.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Set_size_restrictions;

        chkMinSize.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Minimum_size;
        chkMinWidth.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Width;
        chkMinHeight.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Height_;

        chkMaxSize.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Maximum_size;
        chkMaxWidth.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Width;
        chkMaxHeight.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_Height_;

        radioSizeByMask.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_CropToMask;
        chkAlign.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_CropAlign;

        grpCropMargins.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_GroupCropMarginsText;
        lblCropMarginTop.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_CropMarginTop;
        lblCropMarginBottom.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_CropMarginBottom;
        lblCropMarginLeft.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_CropMarginLeft;
        lblCropMarginRight.Text = StringResources.PreprocessRulesEditor_LocalizeComponent_CropMarginRight;

        btnOk.Text = StringResources.FormButtonOK;
        btnCancel.Text = StringResources.ButtonCancel;
    }

    /// <summary>
    /// уменьшает размер формы по высоте, если она может выйти за пределы экрана
    /// </summary>
    private void AdjustWindowSizeToScreen()
    {
        // Uses the working area of the screen the form is on, which leaves out areas such as the
        // taskbar.
        int screenHeight = Screen.FromControl(this).WorkingArea.Height;

        if (Height > screenHeight)
        {
            // Only the height is reduced; the width and a smaller height are left as designed.
            Height = screenHeight;
        }
    }

    /// <summary>
    /// устанавливает минимальные и максимальные значения для
    /// настроек обрезки по размеру маски
    /// </summary>
    private void SetCropMinMaxValues()
    {
        // A NumericUpDown rejects values outside Minimum..Maximum, and the designer defaults are
        // 0..100, so these limits must be set before InitBindings binds rule values to them.
        // Margins may then go down to -99 and up to int.MaxValue.
        NumericUpDown[] updowns = [updownCropTop, updownCropBotttom, updownCropLeft, updownCropRight];
        foreach (var updown in updowns)
        {
            updown.Minimum = -99;
            updown.Maximum = int.MaxValue;
        }
    }

    /// <summary>
    /// Each combo gets its DataSource before anything binds its SelectedValue, so the bound value
    /// can be matched against the Value member of its items. Every other control goes through
    /// AddBinding, so it follows the BindingSource's current rule.
    /// </summary>
    private void InitBindings()
    {
        //Источник элементов выпадающего списка "Способ вписывания фото"
        cboLayout.DataSource = Enum.GetValues<ImageLayouts>().Select(x => new InImageModel.ImageLayoutItem(x)).ToArray();
        cboLayout.DisplayMember = "FriendlyName";
        cboLayout.ValueMember = "Value";

        //Источник элементов выпадающего списка "Кадрировать по размеру маски"
        cboMaskType.DataSource = InImageModel.SizeCropToMaskKinds.Select(x => new InImageModel.SizeCropMaskItem(x)).ToArray();
        cboMaskType.DisplayMember = "FriendlyName";
        cboMaskType.ValueMember = "Value";

        cboLackingImageRandomizationMode.DataSource = Enum.GetValues<LackingImageRandomizationMode>()
            .Select(x => new LackingImageRandomizationModeItem(x)).ToArray();
        cboLackingImageRandomizationMode.DisplayMember = "FriendlyName";
        cboLackingImageRandomizationMode.ValueMember = "Value";
        // This one control binds to the form itself rather than to itemsBindingSource, so it keeps
        // one setting for the whole rule set.
        cboLackingImageRandomizationMode.DataBindings.Add("SelectedValue", this, nameof(LackingImagesMode), true, DataSourceUpdateMode.OnPropertyChanged);

        // Giving the list box the same BindingSource is what links its selection to the current
        // item behind every detail binding below.
        listBox1.DataSource = itemsBindingSource;
        AddBinding(updownOrder, "Value", nameof(InImageModel.Order));
        AddBinding(radioSrcNone, "Checked", nameof(InImageModel.SrcNoneChecked));
        AddBinding(radioSrcCopy, "Checked", nameof(InImageModel.SrcCopyChecked));
        AddBinding(radioSrcLoadSrc, "Checked", nameof(InImageModel.SrcLoadSrcChecked));
        AddBinding(radioSrcLoadUrl, "Checked", nameof(InImageModel.SrcLoadUrlChecked));

        // Both load options share a single enabled flag from the rule, so they switch on and off
        // together.
        AddBinding(radioSrcLoadSrc, "Enabled", nameof(InImageModel.SrcLoadCheckboxesEnabled));
        AddBinding(radioSrcLoadUrl, "Enabled", nameof(InImageModel.SrcLoadCheckboxesEnabled));

        AddBinding(updownCopyOrder, "Value", nameof(InImageModel.CopyOrderValue));
        AddBinding(updownCopyOrder, "Enabled", nameof(InImageModel.CopyOrderValueEnabled));
        AddBinding(txtLoadSrc, "Text", nameof(InImageModel.SrcLoadResPath));
        AddBinding(txtLoadSrc, "Enabled", nameof(InImageModel.SrcLoadResPathEnabled));
        AddBinding(txtLoadUrl, "Text", nameof(InImageModel.SrcLoadUrl));
        AddBinding(txtLoadUrl, "Enabled", nameof(InImageModel.SrcLoadUrlEnabled));
        AddBinding(chkUseOriginal, "Checked", nameof(InImageModel.UseMetaOriginalUrl));
        AddBinding(chkUseOriginal, "Enabled", nameof(InImageModel.UseMetaOriginalUrlEnabled));

        AddBinding(chkSwap, "Checked", nameof(InImageModel.SwapOrderChecked));
        AddBinding(updownSwapOrder, "Value", nameof(InImageModel.SwapOrder));
        // The swap index box is enabled by the same flag that turns swapping on, which it only reads (Mono
        // disables the box while a message box is open).
        AddBinding(updownSwapOrder, "Enabled", nameof(InImageModel.SwapOrderChecked), updateMode: DataSourceUpdateMode.Never);

        // The four size modes are separate boolean properties on the rule, one per radio button,
        // so the model decides how they exclude each other.
        AddBinding(radioSizeNone, "Checked", nameof(InImageModel.SizeNoneChecked));
        AddBinding(radioSizeExact, "Checked", nameof(InImageModel.SizeExactChecked));
        AddBinding(radioSizeRestrictions, "Checked", nameof(InImageModel.SizeRestrictedChecked));
        AddBinding(radioSizeByMask, "Checked", nameof(InImageModel.SizeCropToMaskChecked));

        AddBinding(updownWidthExact, "Value", nameof(InImageModel.SizeWidthExact));
        AddBinding(updownHeightExact, "Value", nameof(InImageModel.SizeHeightExact));
        AddBinding(cboLayout, "SelectedValue", nameof(InImageModel.SizeLayout));
        // The exact width, height and layout controls can be used only while exact size is chosen.
        AddBinding(updownWidthExact, "Enabled", nameof(InImageModel.SizeExactChecked));
        AddBinding(updownHeightExact, "Enabled", nameof(InImageModel.SizeExactChecked));
        AddBinding(cboLayout, "Enabled", nameof(InImageModel.SizeExactChecked));

        AddBinding(chkMinSize, "Checked", nameof(InImageModel.SizeMinChecked));
        // Minimum and maximum size use a chain of enabled flags: the group check box follows the
        // restrictions mode, the width and height check boxes follow their own flags, and each
        // value box has a flag of its own.
        AddBinding(chkMinSize, "Enabled", nameof(InImageModel.SizeRestrictedChecked));
        AddBinding(chkMinWidth, "Checked", nameof(InImageModel.SizeMinWidthChecked));
        AddBinding(chkMinWidth, "Enabled", nameof(InImageModel.SizeMinWidthHeightEnabled));
        AddBinding(updownMinWidth, "Value", nameof(InImageModel.SizeMinWidthValue));
        AddBinding(updownMinWidth, "Enabled", nameof(InImageModel.SizeMinWidthValueEnabled));
        AddBinding(chkMinHeight, "Checked", nameof(InImageModel.SizeMinHeightChecked));
        AddBinding(chkMinHeight, "Enabled", nameof(InImageModel.SizeMinWidthHeightEnabled));
        AddBinding(updownMinHeight, "Value", nameof(InImageModel.SizeMinHeightValue));
        AddBinding(updownMinHeight, "Enabled", nameof(InImageModel.SizeMinHeightValueEnabled));

        AddBinding(chkMaxSize, "Checked", nameof(InImageModel.SizeMaxChecked));
        AddBinding(chkMaxSize, "Enabled", nameof(InImageModel.SizeRestrictedChecked));
        AddBinding(chkMaxWidth, "Checked", nameof(InImageModel.SizeMaxWidthChecked));
        AddBinding(chkMaxWidth, "Enabled", nameof(InImageModel.SizeMaxWidthHeightEnabled));
        AddBinding(updownMaxWidth, "Value", nameof(InImageModel.SizeMaxWidthValue));
        AddBinding(updownMaxWidth, "Enabled", nameof(InImageModel.SizeMaxWidthValueEnabled));
        AddBinding(chkMaxHeight, "Checked", nameof(InImageModel.SizeMaxHeightChecked));
        AddBinding(chkMaxHeight, "Enabled", nameof(InImageModel.SizeMaxWidthHeightEnabled));
        AddBinding(updownMaxHeight, "Value", nameof(InImageModel.SizeMaxHeightValue));
        AddBinding(updownMaxHeight, "Enabled", nameof(InImageModel.SizeMaxHeightValueEnabled));

        AddBinding(cboMaskType, "SelectedValue", nameof(InImageModel.SizeCropMaskKind));
        AddBinding(updownCropTop, "Value", nameof(InImageModel.SizeCropMarginTopValue));
        AddBinding(updownCropBotttom, "Value", nameof(InImageModel.SizeCropMarginBottomValue));
        AddBinding(updownCropLeft, "Value", nameof(InImageModel.SizeCropMarginLeftValue));
        AddBinding(updownCropRight, "Value", nameof(InImageModel.SizeCropMarginRightValue));
        AddBinding(chkAlign, "Checked", nameof(InImageModel.SizeCropAlignValue));
        // All crop details share one enabled flag, except alignment, which has a separate one.
        AddBinding(cboMaskType, "Enabled", nameof(InImageModel.SizeCropDetailsEnabled));
        AddBinding(updownCropTop, "Enabled", nameof(InImageModel.SizeCropDetailsEnabled));
        AddBinding(updownCropBotttom, "Enabled", nameof(InImageModel.SizeCropDetailsEnabled));
        AddBinding(updownCropLeft, "Enabled", nameof(InImageModel.SizeCropDetailsEnabled));
        AddBinding(updownCropRight, "Enabled", nameof(InImageModel.SizeCropDetailsEnabled));
        AddBinding(chkAlign, "Enabled", nameof(InImageModel.SizeCropAlignEnabled));
    }

    /// <summary>
    /// Returns the live BindingList, not a copy, so enumerating it while rules are added or removed
    /// is not allowed.
    /// </summary>
    public IEnumerable<InImageModel> RulesCollection => model;

    private void Form1_Load(object sender, EventArgs e)
    {
        // Replaces the "Up"/"Dn" designer captions with arrow characters.
        btnUp.Text = "⬆";
        btnDown.Text = "⬇";
    }

    private void btnAdd_Click(object sender, EventArgs e)
    {
        // The next order number is worked out from this form's current rules, which are passed in
        // as the collection.
        int order = InImageModel.GetNextOrder(this);
        model.Add(new InImageModel()
        {
            RulesContainer = this,
            Order = order
        });

        // The selection is cleared first because the list box allows multi-select; selecting the
        // new last item then leaves it as the only selection and the rule shown on the right.
        listBox1.SelectedItems.Clear();
        listBox1.SelectedItem = model.Last();
    }

    private void btnRemove_Click(object sender, EventArgs e)
    {
        // The selection is copied into a list before any removal, because each Remove changes the
        // list box selection that is being read.
        listBox1.SelectedItems.Cast<InImageModel>().ToList().ForEach(x => model.Remove(x));
    }

    /// <summary>
    /// Renumbered the items.
    /// </summary>
    /// <param name="oldIndices"></param>
    /// <param name="newIndices"></param>
    /// <example>The following code results in a display of A, C, D, B, E in a ListBox.
    /// ["A", "B", "C", "D", "E"]
    /// moveItem([1], [3]);
    /// </example>
    private void MoveItem(IReadOnlyCollection<int> oldIndices, IReadOnlyCollection<int> newIndices)
    {
        // oldIndices must be in ascending order and match newIndices one to one. Removing in
        // reverse keeps the indices not yet removed valid. Inserting in forward order lands each
        // item at its new index: in the example, removing index 1 gives A, C, D, E, and inserting
        // B at index 3 gives A, C, D, B, E.
        if (!oldIndices.Any()) return;

        List<InImageModel> selectedItems = oldIndices
           .Select(oldIndex => model[oldIndex])
           .ToList();

        foreach (int oldIndex in oldIndices.Reverse())
        {
            model.RemoveAt(oldIndex);
        }

        for (int i = 0; i < oldIndices.Count; i++)
        {
            int newIndex = newIndices.ElementAt(i);
            model.Insert(newIndex, selectedItems.ElementAt(i));
        }
    }

    /// <summary>
    /// Перемещает выделенные элементы списка вверх или вниз
    /// </summary>
    /// <param name="up">Если истина, то элементы поднимаются, если ложь, то опускаются</param>
    private void MoveSelectedItems(bool up)
    {
        // Each pass moves every selected item one place. Items already in a block against the edge
        // they are moving toward are dropped from the move, so the other selected items can still
        // move past the gaps.
        if(listBox1.SelectedItems.Count == 0) { return; }

        var selectionIndices = listBox1.SelectedIndices.Cast<int>().ToList();
        if(up)
        {
            //Удаляем индексы тех элементов, что предыдущие соседи тоже входят в выборку
            selectionIndices.RemoveAll(index => selectionIndices.IndexOf(index) == index);
        }
        else
        {
            //Удаляем индексы тех элементов, что последующие соседи тоже входят в выборку
            selectionIndices.RemoveAll(index => selectionIndices.Count - selectionIndices.IndexOf(index) == listBox1.Items.Count - index);
        }

        //Получаем индексы новых элементов
        var newIndices = selectionIndices.Select(selectionIndex => selectionIndex + (up ? -1 : 1)).ToList();

        // Each removal and insertion raises ListChanged, so a move counts as an unsaved change.
        MoveItem(selectionIndices, newIndices);

        //Устанавливаем выделение
        if(newIndices.Count > 0)
        {
            // If nothing could move, this block is skipped and the old selection is kept.
            listBox1.SelectedIndices.Clear();
            newIndices.ForEach(i => listBox1.SelectedIndices.Add(i));
        }
    }

    private void Model_ListChanged(object sender, ListChangedEventArgs e)
    {
        // The detail controls bind to the current rule, so they stay disabled while the list is
        // empty.
        splitContainer1.Panel2.Enabled = model.Count > 0;

        if (isCreated) hasChanges = true;
    }

    private void btnUp_Click(object sender, EventArgs e) => MoveSelectedItems(true);
    private void btnDown_Click(object sender, EventArgs e) => MoveSelectedItems(false);

    private void btnCancel_Click(object sender, EventArgs e)
    {
        // Setting the flag makes this close skip the unsaved-changes prompt, so Cancel discards
        // edits without asking.
        isButtonClicked = true;
        Close();
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        // Only the first rule with errors is reported, by its Order and Error text, and the dialog
        // stays open. Value is not touched.
        InImageModel? invalidItem = model.FirstOrDefault(x => x.HasErrors);
        if (invalidItem != null)
        {
            _ = MessageBox.Show(string.Format(StringResources.PreprocessRulesEditor_btnOk_Click_Invalid_object_msg_fmt, invalidItem.Order, invalidItem.Error));
            return;
        }

        Value = new PreProcess() { LackingImagesStrategy = LackingImagesMode };
        // The rules are written in list order, so moving them with the up/down buttons changes
        // their order in the result.
        Value.Rules.AddRange(model.Select(x => x.GetInImage()));
        // Set first: Mono raises the closing events as soon as a modal form's DialogResult is set.
        isButtonClicked = true;
        DialogResult = DialogResult.OK;
        Close();
    }

    private void PreprocessRulesEditor_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Detaches the rules from this form once the window has closed; Dispose does the same for
        // a form that is disposed without closing.
        UnsubscribeModel();
    }

    private void UnsubscribeModel()
    {
        // Clears the back-reference that the constructor and btnAdd_Click set on each rule.
        foreach (var item in model)
        {
            item.RulesContainer = null;
        }
    }

    private void PreprocessRulesEditor_HelpButtonClicked(object sender, CancelEventArgs e)
    {
        // The Help button in the title bar opens a fixed help link from the string resources
        // instead of the standard help cursor.
        SysLib.SystemUtils.OpenHyperlink(StringResources.MutiPhotoFormCommonsShowPreprocessWarningHelpMsgUrl);
    }

    /// <summary>
    /// Besides disposing the designer components, this detaches the rules, since each one still
    /// points at the form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            UnsubscribeModel();
            components?.Dispose();
        }
        base.Dispose(disposing);
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Closing by Escape, the title bar or the OK path before validation leaves isButtonClicked
        // false, so edits bring up the prompt; an answer of No cancels the close.
        if (hasChanges && !isButtonClicked)
        {
            DialogResult? res = UnsavedChangesDialog.Show(this);
            if (res == DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        // The flag covers a single closing pass, so a close that is cancelled or repeated later
        // does not reuse it.
        if (isButtonClicked)
            isButtonClicked = false;

        base.OnFormClosing(e);
    }

    protected override bool ProcessDialogKey(Keys keyData)
    {
        // Masking with KeyCode ignores modifier keys, so Shift+Esc and the like also close.
        // Returning true marks the key as handled, and the close then goes through the
        // unsaved-changes check.
        if ((keyData & Keys.KeyCode) == Keys.Escape)
        {
            Close();
            return true;
        }
        return base.ProcessDialogKey(keyData);
    }

    /// <summary>
    /// Designer layout: the list with its add, remove, move and lacking-images controls sits on the
    /// left, and the source and size groups on the right. errorProvider1 takes its data from
    /// itemsBindingSource. The button, Help, Load and FormClosed handlers are attached here.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        splitContainer1 = new SplitContainer();
        listBox1 = new ListBox();
        panelAddRemove = new Panel();
        btnRemove = new Button();
        btnAdd = new Button();
        panelUpDown = new Panel();
        btnDown = new Button();
        btnUp = new Button();
        panelRandomize = new Panel();
        lblLackingImageRandomizationMode = new Label();
        groupSize = new GroupBox();
        chkAlign = new CheckBox();
        grpCropMargins = new GroupBox();
        updownCropRight = new NumericUpDown();
        updownCropBotttom = new NumericUpDown();
        lblCropMarginRight = new Label();
        lblCropMarginBottom = new Label();
        updownCropLeft = new NumericUpDown();
        updownCropTop = new NumericUpDown();
        lblCropMarginLeft = new Label();
        lblCropMarginTop = new Label();
        cboMaskType = new ControlLibraryWindows.AutoSizeComboBox();
        radioSizeByMask = new RadioButton();
        grpMaxSize = new GroupBox();
        chkMaxHeight = new CheckBox();
        updownMaxHeight = new NumericUpDown();
        chkMaxWidth = new CheckBox();
        updownMaxWidth = new NumericUpDown();
        chkMaxSize = new CheckBox();
        grpMinSize = new GroupBox();
        chkMinHeight = new CheckBox();
        updownMinHeight = new NumericUpDown();
        chkMinWidth = new CheckBox();
        updownMinWidth = new NumericUpDown();
        chkMinSize = new CheckBox();
        cboLayout = new ControlLibraryWindows.AutoSizeComboBox();
        lblLayout = new Label();
        updownHeightExact = new NumericUpDown();
        lblWidthExact = new Label();
        lblHeightExact = new Label();
        updownWidthExact = new NumericUpDown();
        radioSizeRestrictions = new RadioButton();
        radioSizeExact = new RadioButton();
        radioSizeNone = new RadioButton();
        groupSource = new GroupBox();
        updownSwapOrder = new NumericUpDown();
        chkSwap = new CheckBox();
        txtLoadUrl = new TextBox();
        txtLoadSrc = new TextBox();
        updownCopyOrder = new NumericUpDown();
        chkUseOriginal = new CheckBox();
        radioSrcLoadUrl = new RadioButton();
        radioSrcLoadSrc = new RadioButton();
        radioSrcCopy = new RadioButton();
        radioSrcNone = new RadioButton();
        flowPanelOrder = new FlowLayoutPanel();
        lblOrder = new Label();
        updownOrder = new NumericUpDown();
        itemsBindingSource = new BindingSource(components);
        btnCancel = new Button();
        btnOk = new Button();
        errorProvider1 = new ErrorProvider(components);
        cboLackingImageRandomizationMode = new ControlLibraryWindows.AutoSizeComboBox();
        ((ISupportInitialize)splitContainer1).BeginInit();
        splitContainer1.Panel1.SuspendLayout();
        splitContainer1.Panel2.SuspendLayout();
        splitContainer1.SuspendLayout();
        panelAddRemove.SuspendLayout();
        panelUpDown.SuspendLayout();
        panelRandomize.SuspendLayout();
        groupSize.SuspendLayout();
        grpCropMargins.SuspendLayout();
        ((ISupportInitialize)updownCropRight).BeginInit();
        ((ISupportInitialize)updownCropBotttom).BeginInit();
        ((ISupportInitialize)updownCropLeft).BeginInit();
        ((ISupportInitialize)updownCropTop).BeginInit();
        grpMaxSize.SuspendLayout();
        ((ISupportInitialize)updownMaxHeight).BeginInit();
        ((ISupportInitialize)updownMaxWidth).BeginInit();
        grpMinSize.SuspendLayout();
        ((ISupportInitialize)updownMinHeight).BeginInit();
        ((ISupportInitialize)updownMinWidth).BeginInit();
        ((ISupportInitialize)updownHeightExact).BeginInit();
        ((ISupportInitialize)updownWidthExact).BeginInit();
        groupSource.SuspendLayout();
        ((ISupportInitialize)updownSwapOrder).BeginInit();
        ((ISupportInitialize)updownCopyOrder).BeginInit();
        flowPanelOrder.SuspendLayout();
        ((ISupportInitialize)updownOrder).BeginInit();
        ((ISupportInitialize)itemsBindingSource).BeginInit();
        ((ISupportInitialize)errorProvider1).BeginInit();
        SuspendLayout();
        // 
        // splitContainer1
        // 
        splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        splitContainer1.Location = new System.Drawing.Point(0, 0);
        splitContainer1.Margin = new Padding(4, 3, 4, 3);
        splitContainer1.Name = "splitContainer1";
        // 
        // splitContainer1.Panel1
        // 
        splitContainer1.Panel1.Controls.Add(listBox1);
        splitContainer1.Panel1.Controls.Add(panelAddRemove);
        splitContainer1.Panel1.Controls.Add(panelUpDown);
        splitContainer1.Panel1.Controls.Add(panelRandomize);
        // 
        // splitContainer1.Panel2
        // 
        splitContainer1.Panel2.AutoScroll = true;
        splitContainer1.Panel2.Controls.Add(groupSize);
        splitContainer1.Panel2.Controls.Add(groupSource);
        splitContainer1.Panel2.Controls.Add(flowPanelOrder);
        splitContainer1.Panel2.Padding = new Padding(5, 0, 5, 0);
        splitContainer1.Size = new System.Drawing.Size(820, 719);
        splitContainer1.SplitterDistance = 269;
        splitContainer1.SplitterWidth = 5;
        splitContainer1.TabIndex = 0;
        // 
        // listBox1
        // 
        listBox1.Dock = DockStyle.Fill;
        listBox1.FormattingEnabled = true;
        listBox1.HorizontalScrollbar = true;
        listBox1.ItemHeight = 15;
        listBox1.Location = new System.Drawing.Point(0, 0);
        listBox1.Margin = new Padding(4, 3, 4, 3);
        listBox1.Name = "listBox1";
        listBox1.SelectionMode = SelectionMode.MultiExtended;
        listBox1.Size = new System.Drawing.Size(226, 629);
        listBox1.TabIndex = 0;
        // 
        // panelAddRemove
        // 
        panelAddRemove.Controls.Add(btnRemove);
        panelAddRemove.Controls.Add(btnAdd);
        panelAddRemove.Dock = DockStyle.Bottom;
        panelAddRemove.Location = new System.Drawing.Point(0, 629);
        panelAddRemove.Margin = new Padding(4, 3, 4, 3);
        panelAddRemove.Name = "panelAddRemove";
        panelAddRemove.Size = new System.Drawing.Size(226, 40);
        panelAddRemove.TabIndex = 2;
        // 
        // btnRemove
        // 
        btnRemove.Location = new System.Drawing.Point(110, 10);
        btnRemove.Margin = new Padding(4, 3, 4, 3);
        btnRemove.Name = "btnRemove";
        btnRemove.Size = new System.Drawing.Size(88, 27);
        btnRemove.TabIndex = 2;
        btnRemove.Text = "Удалить";
        btnRemove.UseVisualStyleBackColor = true;
        btnRemove.Click += btnRemove_Click;
        // 
        // btnAdd
        // 
        btnAdd.Location = new System.Drawing.Point(15, 10);
        btnAdd.Margin = new Padding(4, 3, 4, 3);
        btnAdd.Name = "btnAdd";
        btnAdd.Size = new System.Drawing.Size(88, 27);
        btnAdd.TabIndex = 1;
        btnAdd.Text = "Добавить";
        btnAdd.UseVisualStyleBackColor = true;
        btnAdd.Click += btnAdd_Click;
        // 
        // panelUpDown
        // 
        panelUpDown.Controls.Add(btnDown);
        panelUpDown.Controls.Add(btnUp);
        panelUpDown.Dock = DockStyle.Right;
        panelUpDown.Location = new System.Drawing.Point(226, 0);
        panelUpDown.Margin = new Padding(4, 3, 4, 3);
        panelUpDown.Name = "panelUpDown";
        panelUpDown.Size = new System.Drawing.Size(43, 669);
        panelUpDown.TabIndex = 1;
        // 
        // btnDown
        // 
        btnDown.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        btnDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        btnDown.Location = new System.Drawing.Point(7, 309);
        btnDown.Margin = new Padding(4, 3, 4, 3);
        btnDown.Name = "btnDown";
        btnDown.Size = new System.Drawing.Size(33, 95);
        btnDown.TabIndex = 4;
        btnDown.Text = "Dn";
        btnDown.UseVisualStyleBackColor = true;
        btnDown.Click += btnDown_Click;
        // 
        // btnUp
        // 
        btnUp.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        btnUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        btnUp.Location = new System.Drawing.Point(7, 206);
        btnUp.Margin = new Padding(4, 3, 4, 3);
        btnUp.Name = "btnUp";
        btnUp.Size = new System.Drawing.Size(33, 95);
        btnUp.TabIndex = 3;
        btnUp.Text = "Up";
        btnUp.UseVisualStyleBackColor = true;
        btnUp.Click += btnUp_Click;
        // 
        // panelRandomize
        // 
        panelRandomize.Controls.Add(cboLackingImageRandomizationMode);
        panelRandomize.Controls.Add(lblLackingImageRandomizationMode);
        panelRandomize.Dock = DockStyle.Bottom;
        panelRandomize.Location = new System.Drawing.Point(0, 669);
        panelRandomize.Name = "panelRandomize";
        panelRandomize.Padding = new Padding(15, 5, 0, 0);
        panelRandomize.Size = new System.Drawing.Size(269, 50);
        panelRandomize.TabIndex = 3;
        // 
        // lblLackingImageRandomizationMode
        // 
        lblLackingImageRandomizationMode.Dock = DockStyle.Top;
        lblLackingImageRandomizationMode.Location = new System.Drawing.Point(15, 5);
        lblLackingImageRandomizationMode.Name = "lblLackingImageRandomizationMode";
        lblLackingImageRandomizationMode.Size = new System.Drawing.Size(254, 19);
        lblLackingImageRandomizationMode.TabIndex = 2;
        lblLackingImageRandomizationMode.Text = "Дополнить недостающие фото:";
        // 
        // groupSize
        // 
        groupSize.Controls.Add(chkAlign);
        groupSize.Controls.Add(grpCropMargins);
        groupSize.Controls.Add(cboMaskType);
        groupSize.Controls.Add(radioSizeByMask);
        groupSize.Controls.Add(grpMaxSize);
        groupSize.Controls.Add(grpMinSize);
        groupSize.Controls.Add(cboLayout);
        groupSize.Controls.Add(lblLayout);
        groupSize.Controls.Add(updownHeightExact);
        groupSize.Controls.Add(lblWidthExact);
        groupSize.Controls.Add(lblHeightExact);
        groupSize.Controls.Add(updownWidthExact);
        groupSize.Controls.Add(radioSizeRestrictions);
        groupSize.Controls.Add(radioSizeExact);
        groupSize.Controls.Add(radioSizeNone);
        groupSize.Dock = DockStyle.Top;
        groupSize.Location = new System.Drawing.Point(5, 254);
        groupSize.Margin = new Padding(4, 3, 4, 3);
        groupSize.Name = "groupSize";
        groupSize.Padding = new Padding(4, 3, 4, 3);
        groupSize.Size = new System.Drawing.Size(536, 435);
        groupSize.TabIndex = 6;
        groupSize.TabStop = false;
        groupSize.Text = "Размеры фото";
        // 
        // chkAlign
        // 
        chkAlign.AutoSize = true;
        chkAlign.Location = new System.Drawing.Point(338, 308);
        chkAlign.Margin = new Padding(4, 3, 4, 3);
        chkAlign.Name = "chkAlign";
        chkAlign.Size = new System.Drawing.Size(144, 19);
        chkAlign.TabIndex = 24;
        chkAlign.Text = "Выровнять по глазам";
        chkAlign.UseVisualStyleBackColor = true;
        // 
        // grpCropMargins
        // 
        grpCropMargins.Controls.Add(updownCropRight);
        grpCropMargins.Controls.Add(updownCropBotttom);
        grpCropMargins.Controls.Add(lblCropMarginRight);
        grpCropMargins.Controls.Add(lblCropMarginBottom);
        grpCropMargins.Controls.Add(updownCropLeft);
        grpCropMargins.Controls.Add(updownCropTop);
        grpCropMargins.Controls.Add(lblCropMarginLeft);
        grpCropMargins.Controls.Add(lblCropMarginTop);
        grpCropMargins.Location = new System.Drawing.Point(30, 333);
        grpCropMargins.Margin = new Padding(4, 3, 4, 3);
        grpCropMargins.Name = "grpCropMargins";
        grpCropMargins.Padding = new Padding(4, 3, 4, 3);
        grpCropMargins.Size = new System.Drawing.Size(482, 95);
        grpCropMargins.TabIndex = 25;
        grpCropMargins.TabStop = false;
        grpCropMargins.Text = "Поля, % от размеров маски";
        // 
        // updownCropRight
        // 
        updownCropRight.Location = new System.Drawing.Point(307, 50);
        updownCropRight.Margin = new Padding(4, 3, 4, 3);
        updownCropRight.Name = "updownCropRight";
        updownCropRight.Size = new System.Drawing.Size(71, 23);
        updownCropRight.TabIndex = 3;
        // 
        // updownCropBotttom
        // 
        updownCropBotttom.Location = new System.Drawing.Point(307, 23);
        updownCropBotttom.Margin = new Padding(4, 3, 4, 3);
        updownCropBotttom.Name = "updownCropBotttom";
        updownCropBotttom.Size = new System.Drawing.Size(71, 23);
        updownCropBotttom.TabIndex = 1;
        // 
        // lblCropMarginRight
        // 
        lblCropMarginRight.AutoSize = true;
        lblCropMarginRight.Location = new System.Drawing.Point(212, 52);
        lblCropMarginRight.Margin = new Padding(4, 0, 4, 0);
        lblCropMarginRight.Name = "lblCropMarginRight";
        lblCropMarginRight.Size = new System.Drawing.Size(48, 15);
        lblCropMarginRight.TabIndex = 2;
        lblCropMarginRight.Text = "Правое";
        // 
        // lblCropMarginBottom
        // 
        lblCropMarginBottom.AutoSize = true;
        lblCropMarginBottom.Location = new System.Drawing.Point(212, 25);
        lblCropMarginBottom.Margin = new Padding(4, 0, 4, 0);
        lblCropMarginBottom.Name = "lblCropMarginBottom";
        lblCropMarginBottom.Size = new System.Drawing.Size(51, 15);
        lblCropMarginBottom.TabIndex = 2;
        lblCropMarginBottom.Text = "Нижнее";
        // 
        // updownCropLeft
        // 
        updownCropLeft.Location = new System.Drawing.Point(104, 48);
        updownCropLeft.Margin = new Padding(4, 3, 4, 3);
        updownCropLeft.Name = "updownCropLeft";
        updownCropLeft.Size = new System.Drawing.Size(71, 23);
        updownCropLeft.TabIndex = 2;
        // 
        // updownCropTop
        // 
        updownCropTop.Location = new System.Drawing.Point(104, 21);
        updownCropTop.Margin = new Padding(4, 3, 4, 3);
        updownCropTop.Name = "updownCropTop";
        updownCropTop.Size = new System.Drawing.Size(71, 23);
        updownCropTop.TabIndex = 0;
        // 
        // lblCropMarginLeft
        // 
        lblCropMarginLeft.AutoSize = true;
        lblCropMarginLeft.Location = new System.Drawing.Point(9, 50);
        lblCropMarginLeft.Margin = new Padding(4, 0, 4, 0);
        lblCropMarginLeft.Name = "lblCropMarginLeft";
        lblCropMarginLeft.Size = new System.Drawing.Size(40, 15);
        lblCropMarginLeft.TabIndex = 0;
        lblCropMarginLeft.Text = "Левое";
        // 
        // lblCropMarginTop
        // 
        lblCropMarginTop.AutoSize = true;
        lblCropMarginTop.Location = new System.Drawing.Point(9, 23);
        lblCropMarginTop.Margin = new Padding(4, 0, 4, 0);
        lblCropMarginTop.Name = "lblCropMarginTop";
        lblCropMarginTop.Size = new System.Drawing.Size(52, 15);
        lblCropMarginTop.TabIndex = 0;
        lblCropMarginTop.Text = "Верхнее";
        // 
        // cboMaskType
        // 
        cboMaskType.DropDownStyle = ComboBoxStyle.DropDownList;
        cboMaskType.FormattingEnabled = true;
        cboMaskType.Location = new System.Drawing.Point(218, 306);
        cboMaskType.Margin = new Padding(4, 3, 4, 3);
        cboMaskType.MaxDropDownWidth = int.MaxValue;
        cboMaskType.Name = "cboMaskType";
        cboMaskType.Size = new System.Drawing.Size(111, 23);
        cboMaskType.TabIndex = 23;
        // 
        // radioSizeByMask
        // 
        radioSizeByMask.AutoSize = true;
        radioSizeByMask.Location = new System.Drawing.Point(9, 307);
        radioSizeByMask.Margin = new Padding(4, 3, 4, 3);
        radioSizeByMask.Name = "radioSizeByMask";
        radioSizeByMask.Size = new System.Drawing.Size(148, 19);
        radioSizeByMask.TabIndex = 22;
        radioSizeByMask.Text = "Кадрировать по маске";
        radioSizeByMask.UseVisualStyleBackColor = true;
        // 
        // grpMaxSize
        // 
        grpMaxSize.Controls.Add(chkMaxHeight);
        grpMaxSize.Controls.Add(updownMaxHeight);
        grpMaxSize.Controls.Add(chkMaxWidth);
        grpMaxSize.Controls.Add(updownMaxWidth);
        grpMaxSize.Controls.Add(chkMaxSize);
        grpMaxSize.Location = new System.Drawing.Point(31, 241);
        grpMaxSize.Margin = new Padding(4, 3, 4, 3);
        grpMaxSize.Name = "grpMaxSize";
        grpMaxSize.Padding = new Padding(4, 3, 4, 3);
        grpMaxSize.Size = new System.Drawing.Size(482, 59);
        grpMaxSize.TabIndex = 9;
        grpMaxSize.TabStop = false;
        // 
        // chkMaxHeight
        // 
        chkMaxHeight.AutoSize = true;
        chkMaxHeight.Location = new System.Drawing.Point(221, 25);
        chkMaxHeight.Margin = new Padding(4, 3, 4, 3);
        chkMaxHeight.Name = "chkMaxHeight";
        chkMaxHeight.Size = new System.Drawing.Size(69, 19);
        chkMaxHeight.TabIndex = 2;
        chkMaxHeight.Text = "Высота:";
        chkMaxHeight.UseVisualStyleBackColor = true;
        // 
        // updownMaxHeight
        // 
        updownMaxHeight.Location = new System.Drawing.Point(306, 24);
        updownMaxHeight.Margin = new Padding(4, 3, 4, 3);
        updownMaxHeight.Maximum = new decimal([10000, 0, 0, 0]);
        updownMaxHeight.Minimum = new decimal([1, 0, 0, 0]);
        updownMaxHeight.Name = "updownMaxHeight";
        updownMaxHeight.Size = new System.Drawing.Size(71, 23);
        updownMaxHeight.TabIndex = 3;
        updownMaxHeight.Value = new decimal([1000, 0, 0, 0]);
        // 
        // chkMaxWidth
        // 
        chkMaxWidth.AutoSize = true;
        chkMaxWidth.Location = new System.Drawing.Point(19, 25);
        chkMaxWidth.Margin = new Padding(4, 3, 4, 3);
        chkMaxWidth.Name = "chkMaxWidth";
        chkMaxWidth.Size = new System.Drawing.Size(74, 19);
        chkMaxWidth.TabIndex = 0;
        chkMaxWidth.Text = "Ширина:";
        chkMaxWidth.UseVisualStyleBackColor = true;
        // 
        // updownMaxWidth
        // 
        updownMaxWidth.Location = new System.Drawing.Point(103, 24);
        updownMaxWidth.Margin = new Padding(4, 3, 4, 3);
        updownMaxWidth.Maximum = new decimal([10000, 0, 0, 0]);
        updownMaxWidth.Minimum = new decimal([1, 0, 0, 0]);
        updownMaxWidth.Name = "updownMaxWidth";
        updownMaxWidth.Size = new System.Drawing.Size(71, 23);
        updownMaxWidth.TabIndex = 1;
        updownMaxWidth.Value = new decimal([1000, 0, 0, 0]);
        // 
        // chkMaxSize
        // 
        chkMaxSize.AutoSize = true;
        chkMaxSize.Location = new System.Drawing.Point(8, -1);
        chkMaxSize.Margin = new Padding(4, 3, 4, 3);
        chkMaxSize.Name = "chkMaxSize";
        chkMaxSize.Size = new System.Drawing.Size(156, 19);
        chkMaxSize.TabIndex = 8;
        chkMaxSize.Text = "Максимальный размер";
        chkMaxSize.UseVisualStyleBackColor = true;
        // 
        // grpMinSize
        // 
        grpMinSize.Controls.Add(chkMinHeight);
        grpMinSize.Controls.Add(updownMinHeight);
        grpMinSize.Controls.Add(chkMinWidth);
        grpMinSize.Controls.Add(updownMinWidth);
        grpMinSize.Controls.Add(chkMinSize);
        grpMinSize.Location = new System.Drawing.Point(30, 175);
        grpMinSize.Margin = new Padding(4, 3, 4, 3);
        grpMinSize.Name = "grpMinSize";
        grpMinSize.Padding = new Padding(4, 3, 4, 3);
        grpMinSize.Size = new System.Drawing.Size(482, 59);
        grpMinSize.TabIndex = 7;
        grpMinSize.TabStop = false;
        // 
        // chkMinHeight
        // 
        chkMinHeight.AutoSize = true;
        chkMinHeight.Location = new System.Drawing.Point(223, 28);
        chkMinHeight.Margin = new Padding(4, 3, 4, 3);
        chkMinHeight.Name = "chkMinHeight";
        chkMinHeight.Size = new System.Drawing.Size(69, 19);
        chkMinHeight.TabIndex = 2;
        chkMinHeight.Text = "Высота:";
        chkMinHeight.UseVisualStyleBackColor = true;
        // 
        // updownMinHeight
        // 
        updownMinHeight.Location = new System.Drawing.Point(307, 27);
        updownMinHeight.Margin = new Padding(4, 3, 4, 3);
        updownMinHeight.Maximum = new decimal([10000, 0, 0, 0]);
        updownMinHeight.Minimum = new decimal([1, 0, 0, 0]);
        updownMinHeight.Name = "updownMinHeight";
        updownMinHeight.Size = new System.Drawing.Size(71, 23);
        updownMinHeight.TabIndex = 3;
        updownMinHeight.Value = new decimal([500, 0, 0, 0]);
        // 
        // chkMinWidth
        // 
        chkMinWidth.AutoSize = true;
        chkMinWidth.Location = new System.Drawing.Point(20, 27);
        chkMinWidth.Margin = new Padding(4, 3, 4, 3);
        chkMinWidth.Name = "chkMinWidth";
        chkMinWidth.Size = new System.Drawing.Size(74, 19);
        chkMinWidth.TabIndex = 0;
        chkMinWidth.Text = "Ширина:";
        chkMinWidth.UseVisualStyleBackColor = true;
        // 
        // updownMinWidth
        // 
        updownMinWidth.Location = new System.Drawing.Point(104, 25);
        updownMinWidth.Margin = new Padding(4, 3, 4, 3);
        updownMinWidth.Maximum = new decimal([10000, 0, 0, 0]);
        updownMinWidth.Minimum = new decimal([1, 0, 0, 0]);
        updownMinWidth.Name = "updownMinWidth";
        updownMinWidth.Size = new System.Drawing.Size(71, 23);
        updownMinWidth.TabIndex = 1;
        updownMinWidth.Value = new decimal([500, 0, 0, 0]);
        // 
        // chkMinSize
        // 
        chkMinSize.AutoSize = true;
        chkMinSize.Location = new System.Drawing.Point(8, 0);
        chkMinSize.Margin = new Padding(4, 3, 4, 3);
        chkMinSize.Name = "chkMinSize";
        chkMinSize.Size = new System.Drawing.Size(152, 19);
        chkMinSize.TabIndex = 6;
        chkMinSize.Text = "Минимальный размер";
        chkMinSize.UseVisualStyleBackColor = true;
        // 
        // cboLayout
        // 
        cboLayout.DropDownStyle = ComboBoxStyle.DropDownList;
        cboLayout.FormattingEnabled = true;
        cboLayout.IntegralHeight = false;
        cboLayout.Items.AddRange(new object[] { "по меньшей стороне", "по большей стороне с кадрированием", "растянуть" });
        cboLayout.Location = new System.Drawing.Point(218, 127);
        cboLayout.Margin = new Padding(4, 3, 4, 3);
        cboLayout.MaxDropDownWidth = int.MaxValue;
        cboLayout.Name = "cboLayout";
        cboLayout.Size = new System.Drawing.Size(168, 23);
        cboLayout.TabIndex = 4;
        // 
        // lblLayout
        // 
        lblLayout.AutoSize = true;
        lblLayout.Location = new System.Drawing.Point(28, 130);
        lblLayout.Margin = new Padding(4, 0, 4, 0);
        lblLayout.Name = "lblLayout";
        lblLayout.Size = new System.Drawing.Size(122, 15);
        lblLayout.TabIndex = 21;
        lblLayout.Text = "Способ вписывания:";
        // 
        // updownHeightExact
        // 
        updownHeightExact.Location = new System.Drawing.Point(218, 98);
        updownHeightExact.Margin = new Padding(4, 3, 4, 3);
        updownHeightExact.Maximum = new decimal([10000, 0, 0, 0]);
        updownHeightExact.Minimum = new decimal([1, 0, 0, 0]);
        updownHeightExact.Name = "updownHeightExact";
        updownHeightExact.Size = new System.Drawing.Size(71, 23);
        updownHeightExact.TabIndex = 3;
        updownHeightExact.Value = new decimal([1000, 0, 0, 0]);
        // 
        // lblWidthExact
        // 
        lblWidthExact.AutoSize = true;
        lblWidthExact.Location = new System.Drawing.Point(28, 73);
        lblWidthExact.Margin = new Padding(4, 0, 4, 0);
        lblWidthExact.Name = "lblWidthExact";
        lblWidthExact.Size = new System.Drawing.Size(58, 15);
        lblWidthExact.TabIndex = 10;
        lblWidthExact.Text = "Ширина: ";
        // 
        // lblHeightExact
        // 
        lblHeightExact.AutoSize = true;
        lblHeightExact.Location = new System.Drawing.Point(29, 100);
        lblHeightExact.Margin = new Padding(4, 0, 4, 0);
        lblHeightExact.Name = "lblHeightExact";
        lblHeightExact.Size = new System.Drawing.Size(53, 15);
        lblHeightExact.TabIndex = 10;
        lblHeightExact.Text = "Высота: ";
        // 
        // updownWidthExact
        // 
        updownWidthExact.Location = new System.Drawing.Point(218, 70);
        updownWidthExact.Margin = new Padding(4, 3, 4, 3);
        updownWidthExact.Maximum = new decimal([10000, 0, 0, 0]);
        updownWidthExact.Minimum = new decimal([1, 0, 0, 0]);
        updownWidthExact.Name = "updownWidthExact";
        updownWidthExact.Size = new System.Drawing.Size(71, 23);
        updownWidthExact.TabIndex = 2;
        updownWidthExact.Value = new decimal([1000, 0, 0, 0]);
        // 
        // radioSizeRestrictions
        // 
        radioSizeRestrictions.AutoSize = true;
        radioSizeRestrictions.Location = new System.Drawing.Point(9, 149);
        radioSizeRestrictions.Margin = new Padding(4, 3, 4, 3);
        radioSizeRestrictions.Name = "radioSizeRestrictions";
        radioSizeRestrictions.Size = new System.Drawing.Size(136, 19);
        radioSizeRestrictions.TabIndex = 5;
        radioSizeRestrictions.Text = "Задать ограничения";
        radioSizeRestrictions.UseVisualStyleBackColor = true;
        // 
        // radioSizeExact
        // 
        radioSizeExact.AutoSize = true;
        radioSizeExact.Location = new System.Drawing.Point(9, 50);
        radioSizeExact.Margin = new Padding(4, 3, 4, 3);
        radioSizeExact.Name = "radioSizeExact";
        radioSizeExact.Size = new System.Drawing.Size(152, 19);
        radioSizeExact.TabIndex = 1;
        radioSizeExact.TabStop = true;
        radioSizeExact.Text = "Задать точный размер.";
        radioSizeExact.UseVisualStyleBackColor = true;
        // 
        // radioSizeNone
        // 
        radioSizeNone.AutoSize = true;
        radioSizeNone.Checked = true;
        radioSizeNone.Location = new System.Drawing.Point(9, 23);
        radioSizeNone.Margin = new Padding(4, 3, 4, 3);
        radioSizeNone.Name = "radioSizeNone";
        radioSizeNone.Size = new System.Drawing.Size(134, 19);
        radioSizeNone.TabIndex = 0;
        radioSizeNone.TabStop = true;
        radioSizeNone.Text = "Не менять размеры";
        radioSizeNone.UseVisualStyleBackColor = true;
        // 
        // groupSource
        // 
        groupSource.Controls.Add(updownSwapOrder);
        groupSource.Controls.Add(chkSwap);
        groupSource.Controls.Add(txtLoadUrl);
        groupSource.Controls.Add(txtLoadSrc);
        groupSource.Controls.Add(updownCopyOrder);
        groupSource.Controls.Add(chkUseOriginal);
        groupSource.Controls.Add(radioSrcLoadUrl);
        groupSource.Controls.Add(radioSrcLoadSrc);
        groupSource.Controls.Add(radioSrcCopy);
        groupSource.Controls.Add(radioSrcNone);
        groupSource.Dock = DockStyle.Top;
        groupSource.Location = new System.Drawing.Point(5, 29);
        groupSource.Margin = new Padding(4, 3, 4, 3);
        groupSource.Name = "groupSource";
        groupSource.Padding = new Padding(4, 3, 4, 3);
        groupSource.Size = new System.Drawing.Size(536, 225);
        groupSource.TabIndex = 2;
        groupSource.TabStop = false;
        groupSource.Text = "Источник фото";
        // 
        // updownSwapOrder
        // 
        updownSwapOrder.Location = new System.Drawing.Point(219, 181);
        updownSwapOrder.Margin = new Padding(4, 3, 4, 3);
        updownSwapOrder.Maximum = new decimal([999, 0, 0, 0]);
        updownSwapOrder.Name = "updownSwapOrder";
        updownSwapOrder.Size = new System.Drawing.Size(70, 23);
        updownSwapOrder.TabIndex = 10;
        // 
        // chkSwap
        // 
        chkSwap.AutoSize = true;
        chkSwap.Location = new System.Drawing.Point(8, 182);
        chkSwap.Margin = new Padding(4, 3, 4, 3);
        chkSwap.Name = "chkSwap";
        chkSwap.Size = new System.Drawing.Size(176, 19);
        chkSwap.TabIndex = 9;
        chkSwap.Text = "Обменять фото по индексу";
        chkSwap.UseVisualStyleBackColor = true;
        // 
        // txtLoadUrl
        // 
        txtLoadUrl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        txtLoadUrl.Location = new System.Drawing.Point(219, 102);
        txtLoadUrl.Margin = new Padding(4, 3, 4, 3);
        txtLoadUrl.Name = "txtLoadUrl";
        txtLoadUrl.Size = new System.Drawing.Size(258, 23);
        txtLoadUrl.TabIndex = 7;
        // 
        // txtLoadSrc
        // 
        txtLoadSrc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        txtLoadSrc.Location = new System.Drawing.Point(219, 75);
        txtLoadSrc.Margin = new Padding(4, 3, 4, 3);
        txtLoadSrc.Name = "txtLoadSrc";
        txtLoadSrc.Size = new System.Drawing.Size(258, 23);
        txtLoadSrc.TabIndex = 5;
        // 
        // updownCopyOrder
        // 
        updownCopyOrder.Location = new System.Drawing.Point(219, 50);
        updownCopyOrder.Margin = new Padding(4, 3, 4, 3);
        updownCopyOrder.Maximum = new decimal([999, 0, 0, 0]);
        updownCopyOrder.Name = "updownCopyOrder";
        updownCopyOrder.Size = new System.Drawing.Size(70, 23);
        updownCopyOrder.TabIndex = 2;
        // 
        // chkUseOriginal
        // 
        chkUseOriginal.AutoSize = true;
        chkUseOriginal.Location = new System.Drawing.Point(8, 143);
        chkUseOriginal.Margin = new Padding(4, 3, 4, 3);
        chkUseOriginal.Name = "chkUseOriginal";
        chkUseOriginal.Size = new System.Drawing.Size(128, 19);
        chkUseOriginal.TabIndex = 8;
        chkUseOriginal.Text = "Извлечь оригинал";
        chkUseOriginal.UseVisualStyleBackColor = true;
        // 
        // radioSrcLoadUrl
        // 
        radioSrcLoadUrl.AutoSize = true;
        radioSrcLoadUrl.Location = new System.Drawing.Point(8, 103);
        radioSrcLoadUrl.Margin = new Padding(4, 3, 4, 3);
        radioSrcLoadUrl.Name = "radioSrcLoadUrl";
        radioSrcLoadUrl.Size = new System.Drawing.Size(120, 19);
        radioSrcLoadUrl.TabIndex = 6;
        radioSrcLoadUrl.TabStop = true;
        radioSrcLoadUrl.Text = "Загрузить по URL";
        radioSrcLoadUrl.UseVisualStyleBackColor = true;
        // 
        // radioSrcLoadSrc
        // 
        radioSrcLoadSrc.AutoSize = true;
        radioSrcLoadSrc.Location = new System.Drawing.Point(8, 76);
        radioSrcLoadSrc.Margin = new Padding(4, 3, 4, 3);
        radioSrcLoadSrc.Name = "radioSrcLoadSrc";
        radioSrcLoadSrc.Size = new System.Drawing.Size(189, 19);
        radioSrcLoadSrc.TabIndex = 4;
        radioSrcLoadSrc.TabStop = true;
        radioSrcLoadSrc.Text = "Загрузить из общих ресурсов";
        radioSrcLoadSrc.UseVisualStyleBackColor = true;
        // 
        // radioSrcCopy
        // 
        radioSrcCopy.AutoSize = true;
        radioSrcCopy.Location = new System.Drawing.Point(8, 50);
        radioSrcCopy.Margin = new Padding(4, 3, 4, 3);
        radioSrcCopy.Name = "radioSrcCopy";
        radioSrcCopy.Size = new System.Drawing.Size(187, 19);
        radioSrcCopy.TabIndex = 1;
        radioSrcCopy.TabStop = true;
        radioSrcCopy.Text = "Копировать фото с индексом";
        radioSrcCopy.UseVisualStyleBackColor = true;
        // 
        // radioSrcNone
        // 
        radioSrcNone.AutoSize = true;
        radioSrcNone.Checked = true;
        radioSrcNone.Location = new System.Drawing.Point(8, 23);
        radioSrcNone.Margin = new Padding(4, 3, 4, 3);
        radioSrcNone.Name = "radioSrcNone";
        radioSrcNone.Size = new System.Drawing.Size(188, 19);
        radioSrcNone.TabIndex = 0;
        radioSrcNone.TabStop = true;
        radioSrcNone.Text = "Использовать исходное фото";
        radioSrcNone.UseVisualStyleBackColor = true;
        // 
        // flowPanelOrder
        // 
        flowPanelOrder.AutoSize = true;
        flowPanelOrder.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        flowPanelOrder.Controls.Add(lblOrder);
        flowPanelOrder.Controls.Add(updownOrder);
        flowPanelOrder.Dock = DockStyle.Top;
        flowPanelOrder.Location = new System.Drawing.Point(5, 0);
        flowPanelOrder.Name = "flowPanelOrder";
        flowPanelOrder.Size = new System.Drawing.Size(536, 29);
        flowPanelOrder.TabIndex = 5;
        // 
        // lblOrder
        // 
        lblOrder.AutoSize = true;
        lblOrder.Dock = DockStyle.Left;
        lblOrder.Location = new System.Drawing.Point(4, 0);
        lblOrder.Margin = new Padding(4, 0, 4, 0);
        lblOrder.Name = "lblOrder";
        lblOrder.Size = new System.Drawing.Size(50, 29);
        lblOrder.TabIndex = 0;
        lblOrder.Text = "Индекс:";
        lblOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // updownOrder
        // 
        updownOrder.AutoSize = false;
        updownOrder.Dock = DockStyle.Left;
        updownOrder.Location = new System.Drawing.Point(62, 3);
        updownOrder.Margin = new Padding(4, 3, 4, 3);
        updownOrder.Maximum = new decimal([999, 0, 0, 0]);
        updownOrder.Name = "updownOrder";
        updownOrder.Size = new System.Drawing.Size(41, 23);
        updownOrder.TabIndex = 0;
        // 
        // btnCancel
        // 
        btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnCancel.Location = new System.Drawing.Point(719, 726);
        btnCancel.Margin = new Padding(4, 3, 4, 3);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new System.Drawing.Size(88, 27);
        btnCancel.TabIndex = 2;
        btnCancel.Text = "Отмена";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += btnCancel_Click;
        // 
        // btnOk
        // 
        btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnOk.Location = new System.Drawing.Point(624, 726);
        btnOk.Margin = new Padding(4, 3, 4, 3);
        btnOk.Name = "btnOk";
        btnOk.Size = new System.Drawing.Size(88, 27);
        btnOk.TabIndex = 1;
        btnOk.Text = "OK";
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += btnOk_Click;
        // 
        // errorProvider1
        // 
        errorProvider1.ContainerControl = this;
        errorProvider1.DataSource = itemsBindingSource;
        // 
        // cboLackingImageRandomizationMode
        // 
        cboLackingImageRandomizationMode.Dock = DockStyle.Bottom;
        cboLackingImageRandomizationMode.DropDownStyle = ComboBoxStyle.DropDownList;
        cboLackingImageRandomizationMode.FormattingEnabled = true;
        cboLackingImageRandomizationMode.Location = new System.Drawing.Point(15, 27);
        cboLackingImageRandomizationMode.MaxDropDownWidth = int.MaxValue;
        cboLackingImageRandomizationMode.Name = "cboLackingImageRandomizationMode";
        cboLackingImageRandomizationMode.Size = new System.Drawing.Size(254, 23);
        cboLackingImageRandomizationMode.TabIndex = 4;
        // 
        // PreprocessRulesEditor
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        AutoValidate = AutoValidate.EnableAllowFocusChange;
        ClientSize = new System.Drawing.Size(820, 766);
        Controls.Add(btnOk);
        Controls.Add(btnCancel);
        Controls.Add(splitContainer1);
        HelpButton = true;
        Margin = new Padding(4, 3, 4, 3);
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(836, 679);
        Name = "PreprocessRulesEditor";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "l";
        HelpButtonClicked += PreprocessRulesEditor_HelpButtonClicked;
        FormClosed += PreprocessRulesEditor_FormClosed;
        Load += Form1_Load;
        splitContainer1.Panel1.ResumeLayout(false);
        splitContainer1.Panel2.ResumeLayout(false);
        splitContainer1.Panel2.PerformLayout();
        ((ISupportInitialize)splitContainer1).EndInit();
        splitContainer1.ResumeLayout(false);
        panelAddRemove.ResumeLayout(false);
        panelUpDown.ResumeLayout(false);
        panelRandomize.ResumeLayout(false);
        groupSize.ResumeLayout(false);
        groupSize.PerformLayout();
        grpCropMargins.ResumeLayout(false);
        grpCropMargins.PerformLayout();
        ((ISupportInitialize)updownCropRight).EndInit();
        ((ISupportInitialize)updownCropBotttom).EndInit();
        ((ISupportInitialize)updownCropLeft).EndInit();
        ((ISupportInitialize)updownCropTop).EndInit();
        grpMaxSize.ResumeLayout(false);
        grpMaxSize.PerformLayout();
        ((ISupportInitialize)updownMaxHeight).EndInit();
        ((ISupportInitialize)updownMaxWidth).EndInit();
        grpMinSize.ResumeLayout(false);
        grpMinSize.PerformLayout();
        ((ISupportInitialize)updownMinHeight).EndInit();
        ((ISupportInitialize)updownMinWidth).EndInit();
        ((ISupportInitialize)updownHeightExact).EndInit();
        ((ISupportInitialize)updownWidthExact).EndInit();
        groupSource.ResumeLayout(false);
        groupSource.PerformLayout();
        ((ISupportInitialize)updownSwapOrder).EndInit();
        ((ISupportInitialize)updownCopyOrder).EndInit();
        flowPanelOrder.ResumeLayout(false);
        flowPanelOrder.PerformLayout();
        ((ISupportInitialize)updownOrder).EndInit();
        ((ISupportInitialize)itemsBindingSource).EndInit();
        ((ISupportInitialize)errorProvider1).EndInit();
        ResumeLayout(false);
        
    }

    /// <summary>
    /// Every per-rule binding goes to itemsBindingSource, so it follows the current rule. By
    /// default it formats values and writes back to the rule on each property change.
    /// </summary>
    private void AddBinding(Control ctrl, string controlProp, string srcProp, bool formattingEnabled = true,
        DataSourceUpdateMode updateMode = DataSourceUpdateMode.OnPropertyChanged) => 
        ctrl.DataBindings.Add(controlProp, itemsBindingSource, srcProp, formattingEnabled, updateMode);

    /// <summary>
    /// Wraps an enum value as an item for the lacking-images combo, which reads FriendlyName for
    /// display and Value for its SelectedValue.
    /// </summary>
    private class LackingImageRandomizationModeItem(LackingImageRandomizationMode value) : InImageModel.EnumDataSourceItem<LackingImageRandomizationMode>(value)
    {
    }

}
