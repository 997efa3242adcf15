/*
 * Edits a DynamicMaskGeometry in a dialog whose grid lists mask sources, one Item per row, bound
 * by property name. The constructor builds a helper from the value. The helper supplies the sorted
 * sources, the copy menu, validation and the rules for the toolbar buttons, and it calls back
 * through IMaskEditorUI to refill the grid, create items and show warnings. Grid edits write
 * straight into the Item objects held in maskSources. OK gathers those items, the ignore-mask
 * check box and the position type into UI parameters; the helper builds and checks the result,
 * which is stored as Value. A row whose IsSelected is false has its mask cells made read-only and
 * painted blank.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.CustomUI.MaskDependencies;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.Xml;
using SystemDialogs;

namespace PhotoTestTool2;

public sealed partial class DynamicMaskUIEditorForm : FormWithValue, IFormWithValue<DynamicMaskUIEditorForm>,
    DynamicMaskEditor.IMaskEditorUI<DynamicMaskUIEditorForm.Item>
{
    /// <summary>
    /// Holds the editing rules; created in the constructor with this form as its UI, so its
    /// callbacks land in the explicit interface members below.
    /// </summary>
    private readonly DynamicMaskEditor.DynamicMaskEditorHelper<DynamicMaskUIEditorForm.Item> helper;
    /// <summary>
    /// The grid's data source. Row i of the grid is item i here, so moves, duplicates and removals
    /// edit this list and the grid follows through BindingList notifications.
    /// </summary>
    private readonly BindingList<Item> maskSources;
    /// <summary>
    /// Columns that turn read-only, and are painted blank, while a row's IsSelected is false.
    /// </summary>
    private readonly int[] columnsToDisableIndexes;
    private readonly ThumbnailCache cache;
    /// <summary>
    /// Cleared by mnuFaceParts_ItemClicked and read, then reset, by mnuFaceParts_Closing.
    /// </summary>
    private bool closeMenu = true;

    private DynamicMaskUIEditorForm(object value, ITypeDescriptorContext context, IServiceProvider provider)
        : base(value, context, provider)
    {
        this.InitializeComponent();
        this.LocalizeComponent();
        // Mono raises RowStateChanged before the row is among SelectedRows; SelectionChanged follows it.
        dataGridView1.SelectionChanged += (_, _) => UpdateToolbarState();
        // The value must be a DynamicMaskGeometry; InitUiByEditorType later casts it again to the
        // subtype that the helper's mode expects.
        var maskInfo = (DynamicMaskGeometry)value;
        helper = DynamicMaskEditor.DynamicMaskEditorHelper<Item>.Create(maskInfo, context, provider, this,
            new DynamicMaskEditor.ValidationActionsWinImpl(this));
        // The cache is required: a provider without a ThumbnailCache makes the constructor throw.
        cache = (ThumbnailCache)provider.GetService(typeof(ThumbnailCache)) ??
                throw new InvalidOperationException("Can't resolve ThumbnailCache");
        // The combo holds friendly-name strings, not enum values; CreateUiParameters parses the
        // selected string back with GetValueByFriendlyName.
        cboPositionType.DataSource =
            Enum.GetValues<DynamicPositionType>().Select(x => x.GetFriendlyName()).ToList();
        dataGridView1.AutoGenerateColumns = false;
        // String because Item.FilterType exposes the friendly name, so the cell value must match
        // one of the strings in this list.
        columnMaskType.ValueType = typeof(string);
        columnMaskType.DataSource =
            DynamicMaskKindEnumerator.Masks.Select(x => x.GetFriendlyName()).ToList();
        ColumnMaskBlendType.ValueType = typeof(string);
        ColumnMaskBlendType.DataSource =
            Enum.GetValues<DynamicMaskInfo.MaskBlendModeEnum>().Select(x => x.GetFriendlyName()).ToList();
        // One checkable entry per FaceSegments flag except zero; the Tag carries the flag that
        // StoreFaceParts ORs together, and every tick change saves at once.
        foreach (var segment in Enum.GetValues<FaceSegments>().Except(((FaceSegments)0L).EnumerableFromItem()))
        {
            var menuItem = new ToolStripMenuItem(segment.GetFriendlyName());
            menuItem.Tag = segment;
            menuItem.CheckOnClick = true;
            menuItem.CheckedChanged += (_, _) => StoreFaceParts();
            mnuFaceParts.Items.Add(menuItem);
        }

        // Indexes are read after InitializeComponent has added the columns to the grid.
        columnsToDisableIndexes = [
            columnMaskInvert.Index,
            columnMaskType.Index,
            columnMaskParts.Index,
            ColumnMaskBlendType.Index,
            columnMaskRequired.Index
        ];
        // Only the two modes get a suffix; any other mode throws here, before the rest of the
        // setup runs.
        GoogleAnalyticsScreenName += $"{helper.EditorMode switch
        {
            DynamicMaskEditor.EditorMode.MaskApply => "Mask",
            DynamicMaskEditor.EditorMode.DynamicPosition => "Position",
            _ => throw new ArgumentOutOfRangeException()
        }}";
        InitUiByEditorType(maskInfo);
        FillCopyMenu();
        // The list is filled here, but the grid is bound to it only in Form1_Load. isNatural false
        // means the helper's order differs from the natural one, so the warning label is shown.
        maskSources = new BindingList<Item>(helper.GetSortedMaskSources(out bool isNatural));
        lblCustomOrder.Visible = !isNatural;
    }

    /// <summary>
    /// Replaces the designer's placeholder texts with resource strings; the annotation is a help
    /// link text followed by a blank line and a second paragraph.
    /// </summary>
    private void LocalizeComponent()
    {
        Text = StringResources.DynamicMaskEditorCaption;
        btnCancel.Text = StringResources.ButtonCancel;
        chkIgnorePsMask.Text = StringResources.DynamicMaskEditorIgnorePsMask;
        columnName.HeaderText = StringResources.DynamicMaskEditorNameColumnHeader;
        columnImageIndex.HeaderText = StringResources.TemplateLayerUserImageImageIndex;
        columnMaskType.HeaderText = StringResources.DynamicMaskEditorTypeColumnHeader;
        columnMaskParts.HeaderText = StringResources.DynamicMaskEditorMaskPartsColumnHeader;
        columnMaskParts.Text = StringResources.DynamicMaskEditorMaskPartsColumnButtonText;
        ColumnMaskBlendType.HeaderText = StringResources.DynamicMaskEditorBlendModeColumnHeader;
        columnMaskInvert.HeaderText = StringResources.DynamicMaskEditorInvertMaskColumnHeader;
        columnMaskRequired.HeaderText = StringResources.DynamicMaskEditorRequiredMaskColumnHeader;
        linkLabel1.AddTextWithLinkArea(StringResources.DynamicMaskEditorAnnotation1,
            StringResources.DynamicMaskEditorAnnotationHelpLink);
        linkLabel1.Text += "\n\n" + StringResources.DynamicMaskEditorAnnotation2;
        btnShowDependencyGraph.Text = StringResources.ShowDependencyGraph;
        lblPositionType.Text = StringResources.DynamicMaskEditorPositionTypeText;
        mnuCopyParams.Text = StringResources.SpriteFormMenuCopyFrom;
        mnuContextDuplicate.Text = StringResources.DynamicMaskEditorDuplicate;
        mnuContextRemove.Text = StringResources.DynamicMaskEditorRemove;
        btnDuplicate.ToolTipText = StringResources.DynamicMaskEditorDuplicate;
        btnRemove.ToolTipText = StringResources.DynamicMaskEditorRemove;
        btnDown.ToolTipText = StringResources.DynamicMaskEditorModeDown;
        btnUp.ToolTipText = StringResources.DynamicMaskEditorModeUp;
        btnOpenDetectionEditor.ToolTipText = StringResources.UserImageDynamicMaskGenerationSettingsDisplayName;
        mnuContextOpenDetectionEditor.Text = StringResources.UserImageDynamicMaskGenerationSettingsDisplayName;
        lblCustomOrder.Text = StringResources.DynamicMaskEditorNaturalOrderWarningText;
    }

    /// <summary>
    /// Size requested from the thumbnail cache for every row image.
    /// </summary>
    public static Size ImageSize => new(96, 96);

    /// <summary>
    /// Binding happens here rather than in the constructor. The name column is sized while wrapping
    /// is still off, so its width fits each name on one line; wrapping is enabled only afterwards.
    /// </summary>
    private void Form1_Load(object sender, EventArgs e)
    {
        ReinitDataGridView();
        dataGridView1.AutoResizeColumn(columnName.Index);
        columnName.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
    }

    /// <summary>
    /// Setting DataSource to null and back makes the grid rebuild every row. Read-only flags live
    /// on cells, not on items, so they are applied again row by row. Unselected rows lose all mask
    /// columns; selected rows only have their face-parts cell set.
    /// </summary>
    private void ReinitDataGridView()
    {
        dataGridView1.DataSource = null;
        dataGridView1.DataSource = maskSources;
        for (int i = 0; i < maskSources.Count; i++)
        {
            if (!maskSources[i].IsSelected)
            {
                foreach (int c in columnsToDisableIndexes) EnableCell(dataGridView1.Rows[i].Cells[c], false);

                continue;
            }

            EnableCell(dataGridView1.Rows[i].Cells[columnMaskParts.Index], FacePartsMenuAllowed(i));
        }
    }

    /// <summary>
    /// The mode decides the subtype: a value that is not the matching subtype throws an
    /// InvalidCastException on the cast.
    /// </summary>
    private void InitUiByEditorType(DynamicMaskGeometry maskInfo)
    {
        switch (helper.EditorMode)
        {
            case DynamicMaskEditor.EditorMode.MaskApply:
                InitForMaskApply((DynamicMaskApplyInfo)maskInfo);
                return;

            case DynamicMaskEditor.EditorMode.DynamicPosition:
                InitForDynamicPosition((DynamicPositionMaskInfo)maskInfo);
                return;

            default: throw new InvalidOperationException("Unsupported editor mode: " + helper.EditorMode);
        }
    }

    /// <summary>
    /// In position mode the ignore-mask option is forced off and hidden, while the graph button and
    /// the position-type picker are shown; a null info selects DynamicPositionType.Nothing.
    /// </summary>
    private void InitForDynamicPosition(DynamicPositionMaskInfo? info)
    {
        chkIgnorePsMask.Checked = false;
        chkIgnorePsMask.Enabled = false;
        chkIgnorePsMask.Visible = false;
        btnShowDependencyGraph.Visible = true;
        panelPositionType.Visible = true;
        // SelectedItem must be a friendly name, because those are the strings in the combo's list.
        cboPositionType.SelectedItem = (info?.PositionType ?? DynamicPositionType.Nothing).GetFriendlyName();
        Text = StringResources.DynamicPositionEditorCaption;
        linkLabel1.AddTextWithLinkArea(StringResources.DynamicPositionEditorAnnotation1,
            StringResources.DynamicPositionEditorAnnotationHelpLink);
        linkLabel1.Text += "\n\n" + StringResources.DynamicMaskEditorAnnotation2;
    }

    /// <summary>
    /// Mask-apply mode only loads the check box; a null info leaves it unchecked.
    /// </summary>
    private void InitForMaskApply(DynamicMaskApplyInfo? applyInfo)
    {
        chkIgnorePsMask.Checked = applyInfo?.IgnorePSDMask ?? false;
    }

    /// <summary>
    /// Builds the copy submenu from the tree of entries that the helper describes.
    /// </summary>
    private void FillCopyMenu()
    {
        CustomUI.MenuDescriptor.MenuDescriptorWinFormsHelper.BuildMenuFromDataTree(helper.CopyMenuDescriptor, mnuCopyParams);
    }

    /// <summary>
    /// UiClosed is raised before the base close handling, carrying the dialog result converted to a
    /// user response.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e)
    {
        UiClosed?.Invoke(this, new DynamicMaskEditor.IMaskEditorUI<Item>.UiCloseEventArgs(DialogResult.ToUserResponse()));
        base.OnFormClosed(e);
    }

    /// <summary>
    /// Read-only is the only "disabled" state a cell has; the repaint lets
    /// dataGridView1_CellPainting blank or restore the cell at once.
    /// </summary>
    private void EnableCell(DataGridViewCell dc, bool b)
    {
        dc.ReadOnly = !b;
        dc.DataGridView!.InvalidateCell(dc);
    }

    /// <summary>
    /// Only the selection tick and the mask kind change which cells of a row may be edited.
    /// </summary>
    private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        if (e.ColumnIndex == columnLayerSelected.Index || e.ColumnIndex == columnMaskType.Index)
            UpdateRowState(e.RowIndex);
    }

    /// <summary>
    /// Example: for a selected row of kind faceSegments all five columns become editable; after the
    /// kind is switched to anything else, the face-parts button becomes read-only. A row with no
    /// bound item gets all five cells disabled.
    /// </summary>
    private void UpdateRowState(int rowIndex)
    {
        if (rowIndex == -1) return;
        var row = dataGridView1.Rows[rowIndex];
        var item = (Item?)row.DataBoundItem;
        foreach (int c in columnsToDisableIndexes) EnableCell(row.Cells[c], item?.IsSelected ?? false);

        if (item != null && item.IsSelected)
        {
            EnableCell(row.Cells[columnMaskParts.Index],
                item.IsSelected && item.Info.FilterType == DynamicMaskKind.faceSegments);
        }
    }

    /// <summary>
    /// A read-only cell in a mask column gets only its background painted, which hides its check
    /// box, combo or button; Handled stops the default drawing. Read-only cells in other columns,
    /// such as Name, paint as usual.
    /// </summary>
    private void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
        if (e.RowIndex == -1) return;
        if (columnsToDisableIndexes.Contains(e.ColumnIndex) && e.State.HasFlag(DataGridViewElementStates.ReadOnly))
        {
            e.PaintBackground(e.ClipBounds, true);
            e.Handled = true;
        }
    }

    /// <summary>
    /// A check box normally commits only when focus leaves the cell; ending the edit here raises
    /// CellValueChanged on the click, so UpdateRowState runs at once.
    /// </summary>
    private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
    {
        var cell = dataGridView1.CurrentCell;
        if (cell.ColumnIndex == columnLayerSelected.Index)
        {
            if (cell.GetType() == typeof(DataGridViewCheckBoxCell) && cell.IsInEditMode && dataGridView1.IsCurrentCellDirty)
                dataGridView1.EndEdit();
        }
        else if (cell.ColumnIndex == columnMaskType.Index)
        {
            if (dataGridView1.IsCurrentCellDirty && cell.IsInEditMode)
            {
                // The commit pushes the string into Item.FilterType, which also clears MaskParts.
                // Switching a row to DynamicPosition then unticks MaskRequired, which sets
                // IgnoreDetectionErrors to true.
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
                if (maskSources[cell.RowIndex].Info.FilterType == DynamicMaskKind.DynamicPosition)
                {
                    dataGridView1.Rows[cell.RowIndex].Cells[columnMaskRequired.Index].Value = false;
                    dataGridView1.UpdateCellValue(columnMaskRequired.Index, cell.RowIndex);
                }
            }
        }
    }

    /// <summary>
    /// If the helper rejects the result the dialog stays open and Value is left unchanged.
    /// </summary>
    private void btnOk_Click(object sender, EventArgs e)
    {
        var result = CreateEditedValue();
        if (!helper.IsResultValid(result))
            return;
        Value = result;
        Close(DialogResult.OK);
    }

    private DynamicMaskGeometry CreateEditedValue()
    {
        return helper.CreateEditedValue(CreateUiParameters());
    }

    /// <summary>
    /// The friendly name picked in the combo is turned back into a DynamicPositionType before the
    /// helper sees it.
    /// </summary>
    private DynamicMaskEditor.UIParameters<Item> CreateUiParameters()
    {
        var dynPos = cboPositionType.SelectedItem as string;
        var positionType = dynPos.GetValueByFriendlyName<DynamicPositionType>();
        return helper.CreateUiParametersFromUiItems(maskSources, chkIgnorePsMask.Checked, positionType);
    }

    private void btnCancel_Click(object sender, EventArgs e)
    {
        Close(DialogResult.Cancel);
    }

    private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        helper.OpenHelpLink();
    }

    /// <summary>
    /// The graph is built from the current, unsaved edits, not from Value; the template passed in
    /// is the target layer's parent.
    /// </summary>
    private void btnShowDependencyGraph_Click(object sender, EventArgs e)
    {
        var template = helper.TargetLayer.Parent;
        var maskInfo = CreateEditedValue();
        using var form = MasksDependencyGraphVisualizationForm.CreatePositionDependencyGraphVisualizationForm(
            template,
            helper.TargetLayer,
            maskInfo);
        form.ShowDialog(this);
    }

    /// <summary>
    /// The same rule UpdateRowState applies to the face-parts cell, but looked up by list index.
    /// </summary>
    private bool FacePartsMenuAllowed(int rowIndex)
    {
        return maskSources[rowIndex].IsSelected && maskSources[rowIndex].Info.FilterType == DynamicMaskKind.faceSegments;
    }

    /// <summary>
    /// Row -1 is the header. The ticks are loaded from the row's FilterTypeExt flags before the row
    /// is attached to the menu, and the menu opens at the mouse position.
    /// </summary>
    private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.ColumnIndex != columnMaskParts.Index || e.RowIndex < 0 || !FacePartsMenuAllowed(e.RowIndex)) return;
        var info = (Item?)dataGridView1.Rows[e.RowIndex].DataBoundItem;
        // No row while the menu takes the row's ticks, so that no tick is written back into a row.
        mnuFaceParts.Tag = null;
        foreach (var item in mnuFaceParts.Items.OfType<ToolStripMenuItem>())
            item.Checked = info?.FilterTypeExt.HasFlag((FaceSegments)item.Tag!) ?? false;
        mnuFaceParts.Tag = info;
        mnuFaceParts.Show(Cursor.Position);
    }

    private void mnuFaceParts_Closing(object sender, ToolStripDropDownClosingEventArgs e)
    {
        // ItemClicked clears closeMenu, so the close that follows a click on a face part is
        // cancelled once and the flag is reset. The menu stays open for ticking several parts;
        // a later close (click outside, Escape) saves the selection and ends the row's edit.
        if (!closeMenu)
        {
            e.Cancel = !closeMenu;
            closeMenu = true;
            return;
        }

        // Saving and then detaching the row means later tick changes can no longer write into it.
        StoreFaceParts();
        mnuFaceParts.Tag = null;
    }

    /// <summary>
    /// Writes the ticked parts into the row the menu is open for, at each tick too: Mono ticks a part after the menu's
    /// closing, and closes the menu at each click.
    /// </summary>
    private void StoreFaceParts()
    {
        // Example: ticking two segments gives the OR of their two flags, and ticking none gives 0.
        // Writing through FilterTypeExt keeps the row's MaskKind unchanged.
        if (mnuFaceParts.Tag is Item x)
        {
            FaceSegments segments = 0;
            foreach (var v in mnuFaceParts.Items.OfType<ToolStripMenuItem>().Where(v => v.Checked).Select(v => (FaceSegments)v.Tag!))
                segments |= v;
            x.FilterTypeExt = segments;
        }
    }

    /// <summary>
    /// Only marks the click; the next Closing event reads the flag and keeps the menu open once.
    /// </summary>
    private void mnuFaceParts_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        closeMenu = false;
    }

    private void btnOpenDetectionEditor_Click(object sender, EventArgs e)
    {
        RunDetectionEditorForSelection();
    }

    private void mnuContextOpenDetectionEditor_Click(object sender, EventArgs e)
    {
        RunDetectionEditorForSelection();
    }

    /// <summary>
    /// Passes the items of all selected rows, in SelectedRows order, together with the current
    /// unsaved UI state.
    /// </summary>
    private void RunDetectionEditorForSelection()
    {
        var items = dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(x => x.DataBoundItem).Cast<Item>();
        helper.RunDetectionSettingsEditor(items.ToList(), CreateUiParameters());
    }

    /// <summary>
    /// The first loop measures the run of selected rows already at the top: with rows 0, 1 and 4
    /// selected, minIndex becomes 2, so rows 0 and 1 stay and only row 4 moves to row 3. Going in
    /// ascending order lets a block move as one: with rows 3 and 4 selected, row 3 swaps with row
    /// 2, then row 4 swaps with row 3. Selection is moved by hand, and both rows are refreshed
    /// because their read-only flags belong to the rows.
    /// </summary>
    private void btnMoveUp_Click(object sender, EventArgs e)
    {
        var selectedRowsIndexes = dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).Order().ToList();
        int minIndex = 0;
        foreach (int i in selectedRowsIndexes)
        {
            if (i != minIndex) break;
            minIndex++;
        }

        foreach (int i in selectedRowsIndexes)
        {
            if (i < minIndex) continue;

            (maskSources[i - 1], maskSources[i]) = (maskSources[i], maskSources[i - 1]);
            dataGridView1.Rows[i - 1].Selected = true;
            dataGridView1.Rows[i].Selected = false;
            UpdateRowState(i - 1);
            UpdateRowState(i);
        }
    }

    /// <summary>
    /// The mirror of btnMoveUp_Click: with 5 rows and rows 4, 3 and 1 selected, maxIndex becomes 2,
    /// so rows 4 and 3 stay and row 1 moves to row 2.
    /// </summary>
    private void btnMoveDown_Click(object sender, EventArgs e)
    {
        var selectedRowsIndexes =
            dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderDescending().ToList();
        int maxIndex = maskSources.Count - 1;
        foreach (int i in selectedRowsIndexes)
        {
            if (i != maxIndex) break;
            maxIndex--;
        }

        foreach (int i in selectedRowsIndexes)
        {
            if (i > maxIndex) continue;
            (maskSources[i], maskSources[i + 1]) = (maskSources[i + 1], maskSources[i]);
            dataGridView1.Rows[i + 1].Selected = true;
            dataGridView1.Rows[i].Selected = false;
            UpdateRowState(i + 1);
            UpdateRowState(i);
        }
    }

    /// <summary>
    /// The pending edit is committed first so that the clone holds it. Each earlier insertion
    /// shifts later rows down by one, hence the offset j: with rows 1 and 3 selected, the copies go
    /// to rows 2 and 5. A copy keeps its source's IsSelected, and the selection moves to the
    /// copies.
    /// </summary>
    private void btnDuplicate_Click(object sender, EventArgs e)
    {
        dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        var selectedRowsIndexes = dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).Order().ToList();
        for (int j = 0; j < selectedRowsIndexes.Count; j++)
        {
            int index = selectedRowsIndexes[j] + j;
            int newIndex = index + 1;
            var item = maskSources[index];
            maskSources.Insert(newIndex, new Item(item.Info.Clone(), cache, item.IsSelected));
            dataGridView1.Rows[newIndex].Selected = true;
            dataGridView1.Rows[index].Selected = false;
            UpdateRowState(newIndex);
        }
    }

    /// <summary>
    /// Rows are removed from the highest index down, so the indexes still to be removed do not
    /// shift. firstRow is the highest selected index: with 5 rows and rows 1 and 3 removed, row
    /// min(3, 2) = 2 is selected. With nothing selected, firstRow is 0 and nothing is removed.
    /// </summary>
    private void btnRemove_Click(object sender, EventArgs e)
    {
        var selectedRowsIndexes =
            dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderDescending().ToList();
        int firstRow = selectedRowsIndexes.DefaultIfEmpty(0).First();
        foreach (int i in selectedRowsIndexes) maskSources.RemoveAt(i);

        if (maskSources.Count > 0)
        {
            int r = Math.Min(firstRow, maskSources.Count - 1);
            dataGridView1.Rows[r].Selected = true;
        }
    }

    /// <summary>
    /// Also fires when rows are selected or deselected, so the buttons follow the selection.
    /// </summary>
    private void dataGridView1_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
    {
        UpdateToolbarState();
    }

    /// <summary>
    /// The helper decides each button's state; CanRemove also gets the whole list, and the context
    /// menu entries copy the toolbar states.
    /// </summary>
    private void UpdateToolbarState()
    {
        var items = dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(x => x.DataBoundItem).Cast<Item>().ToList();
        btnDown.Enabled = helper.CanMoveDown(items);
        btnUp.Enabled = helper.CanMoveUp(items);
        btnDuplicate.Enabled = helper.CanDuplicate(items);
        btnRemove.Enabled = helper.CanRemove(maskSources, items);
        var canOpenSettings = helper.CanOpenSettings(items);
        btnOpenDetectionEditor.Enabled = canOpenSettings;
        mnuContextOpenDetectionEditor.Enabled = canOpenSettings;
        mnuContextDuplicate.Enabled = btnDuplicate.Enabled;
        mnuContextRemove.Enabled = btnRemove.Enabled;
    }

    /// <summary>
    /// Called by the helper to replace the whole state. The list is cleared and refilled, then the
    /// grid is rebound so the read-only flags are applied again.
    /// </summary>
    void DynamicMaskEditor.IMaskEditorUI<Item>.UpdateSettingsInUI(
        DynamicMaskEditor.UIParameters<Item> uiParameters,
        bool naturalOrder)
    {
        maskSources.Clear();
        foreach (var item in uiParameters.UIItems) maskSources.Add(item);
        chkIgnorePsMask.Checked = uiParameters.IgnorePsdMask;
        cboPositionType.SelectedItem = uiParameters.PositionType.GetFriendlyName();
        ReinitDataGridView();
        lblCustomOrder.Visible = !naturalOrder;
    }

    /// <summary>
    /// Items made from a user image start with IsSelected false.
    /// </summary>
    Item DynamicMaskEditor.IMaskEditorUI<Item>.CreateUiItem(TemplateUserImageInfo userImage)
    {
        return new Item(userImage, cache);
    }

    /// <summary>
    /// Items made from mask info start selected, through the constructor's default.
    /// </summary>
    Item DynamicMaskEditor.IMaskEditorUI<Item>.CreateUiItem(DynamicMaskInfo maskInfo)
    {
        return new Item(maskInfo, cache);
    }

    public event EventHandler<DynamicMaskEditor.IMaskEditorUI<Item>.UiCloseEventArgs>? UiClosed;

    /// <summary>
    /// With a provider, the runner also gets this form; without one, it gets only the instance and
    /// the property name.
    /// </summary>
    IPropertyEditorRunner DynamicMaskEditor.IMaskEditorUI<Item>.CreatePropertyEditorRunner(object instance,
        string propertyName, IServiceProvider provider)
    {
        if (provider != null)
            return new PropertyEditorRunner(instance, propertyName, provider, this);

        return new PropertyEditorRunner(instance, propertyName);
    }

    /// <summary>
    /// Shows a modal warning and reports whether its "don't show again" box was ticked.
    /// </summary>
    void DynamicMaskEditor.IMaskEditorUI<Item>.ShowDetectionSettingsWarning(out bool doNotShowAgain)
    {
        var page = new TaskDialogPage
        {
            Caption = StringResources.MBTitleWarning,
            Heading = StringResources.DynamicMaskDetectionEditorWarningTitle,
            Text = StringResources.DynamicMaskDetectionEditorWarningMessage,
            Icon = TaskDialogIcon.Warning,
            Buttons = { TaskDialogButton.OK },
            DefaultButton = TaskDialogButton.OK,
            Verification = new TaskDialogVerificationCheckBox
            {
                Text = StringResources.DynamicMaskDetectionEditorWarningDontShowAgain,
            }
        };
        TaskDialog.ShowDialog(this, page);
        doNotShowAgain = page.Verification.Checked;
    }

    /// <summary>
    /// Factory for the private constructor.
    /// </summary>
    public static DynamicMaskUIEditorForm Create(object value, ITypeDescriptorContext context,
        IServiceProvider provider)
    {
        return new DynamicMaskUIEditorForm(value, context, provider);
    }

    /// <summary>
    /// A grid row. Columns bind by DataPropertyName to these properties, and the string properties
    /// convert enums to and from friendly names.
    /// </summary>
    public sealed class Item : DynamicMaskEditor.IUiItem
    {
        private readonly ThumbnailCache cache;

        public Item(DynamicMaskInfo info, ThumbnailCache cache, bool isSelected = true)
        {
            Info = info ?? throw new ArgumentNullException(nameof(info));
            this.cache = cache;
            IsSelected = isSelected;
        }

        /// <summary>
        /// IsSelected is not set here, so it stays false.
        /// </summary>
        public Item(TemplateUserImageInfo info, ThumbnailCache cache)
        {
            if (info == null) throw new ArgumentNullException(nameof(info));
            Info = new DynamicMaskInfo(info);
            this.cache = cache;
        }

        public DynamicMaskInfo Info { get; set; }
        DynamicMaskInfo DynamicMaskEditor.IUiItem.MaskInfo => Info;
        TemplateUserImageInfo DynamicMaskEditor.IUiItem.UserImage => Info.UserImageInfo;

        public bool IsSelected { get; set; }

        /// <summary>
        /// ReadOnly marks these derived values as not editable in bound views.
        /// </summary>
        [ReadOnly(true)] public string Name => Info.UserImageInfo.Name;
        [ReadOnly(true)] public string ImageIndex => Info.UserImageInfo.ImageIndex.ToString();

        [ReadOnly(true)]
        public Image? Thumbnail
        {
            get
            {
                // A layer with no PNG path has no thumbnail; an IOException while loading also
                // yields null, so the image cell is left empty.
                if (Info.UserImageInfo.LayerPngPath == null) return null;
                try
                {
                    return cache.GetThumbnailImage(Info.UserImageInfo.LayerPngPath, ImageSize,
                        Info.UserImageInfo.Orientation);
                }
                catch (IOException)
                {
                    return null;
                }
            }
        }

        public string FilterType
        {
            get { return Info.FilterType.MaskKind.GetFriendlyName(); }
            // The whole mask type is replaced with MaskParts set to 0, so changing the kind clears
            // any face parts picked before.
            set
            {
                var info = new DynamicMaskType
                {
                    MaskKind = value.GetValueByFriendlyName<DynamicMaskKind>(),
                    MaskParts = 0
                };
                Info.FilterType = info;
            }
        }

        public FaceSegments FilterTypeExt
        {
            get { return Info.FilterType.MaskParts; }
            set
            {
                // Reads the type, sets only MaskParts and assigns it back, so MaskKind is kept.
                var t = Info.FilterType;
                t.MaskParts = value;
                Info.FilterType = t;
            }
        }

        public bool InvertMask
        {
            get => Info.InvertMask;
            set => Info.InvertMask = value;
        }

        public string BlendMode
        {
            get => Info.MaksBlendMode.GetFriendlyName();
            set => Info.MaksBlendMode = value.GetValueByFriendlyName<DynamicMaskInfo.MaskBlendModeEnum>();
        }

        /// <summary>
        /// The inverse of IgnoreDetectionErrors: ticking the column means a detection error is not
        /// ignored.
        /// </summary>
        public bool MaskRequired
        {
            get => !Info.IgnoreDetectionErrors;
            set => Info.IgnoreDetectionErrors = !value;
        }
    }
}
