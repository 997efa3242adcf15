/*
 * Lets the user choose, for each detector type, whether its meta is ignored, and turns those
 * choices into a new edited value. A helper builds one row per entry from the incoming value. The
 * grid is bound to a list of those rows, so the checkboxes write straight into them. OK hands the
 * same list back to the helper, stores the result as Value and closes with OK.
 */
using System.ComponentModel;

using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2;

public partial class NoMetaSettingsEditorForm : FormWithValue, IFormWithValue<NoMetaSettingsEditorForm>
{
    public static NoMetaSettingsEditorForm Create(object value, ITypeDescriptorContext context, IServiceProvider provider)
    {
        return new NoMetaSettingsEditorForm(value, context, provider);
    }
    private NoMetaSettingsEditorForm(object value, ITypeDescriptorContext context, IServiceProvider provider)
        : base(value, context, provider)
    {
        InitializeComponent();

        // Runs after InitializeComponent so the localized texts replace the texts set there.
        LocalizeComponent();

        _helper = new NoMetaSettingsEditorHelper(value);
        // This list is the only copy of the rows; the grid edits it and btnOk_Click reads it back.
        _dataSource = new(_helper.GetDataSourceData());

        MaskKindColumn.DataPropertyName = nameof(NoMetaSettingsEditorHelper.DetectorDisplayInfo.DisplayName);
        IgnoreMetaColumn.DataPropertyName = nameof(NoMetaSettingsEditorHelper.DetectorDisplayInfo.IgnoreMeta);

        // Without this the grid would add a column for every public property of the row type, next
        // to the two bound columns.
        dataGridSettings.AutoGenerateColumns = false;
        dataGridSettings.DataSource = _dataSource;
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
        // Value is assigned only here, so Cancel or closing the window keeps none of the edits.
        Value = _helper.GetNewValue(_dataSource);

        Close(DialogResult.OK);
    }

    private readonly BindingList<NoMetaSettingsEditorHelper.DetectorDisplayInfo> _dataSource;
    private readonly NoMetaSettingsEditorHelper _helper;

    private void btnSelectAll_Click(object sender, EventArgs e)
    {
        SelectAll(true);
    }

    private void btnDeselectAll_Click(object sender, EventArgs e)
    {
        SelectAll(false);
    }

    /// <summary>
    /// Sets the flag on every row; an empty list leaves nothing to change. ResetBindings makes the
    /// grid re-read all rows so the checkboxes show the new state.
    /// </summary>
    private void SelectAll(bool select)
    {
        foreach (var row in _dataSource)
        {
            row.IgnoreMeta = select;
        }

        _dataSource.ResetBindings();
    }

    private void LocalizeComponent()
    {
        Text = StringResources.NoMetaSettingsEditorFormTitle;

        btnOk.Text = StringResources.FormButtonOK;
        btnCancel.Text = StringResources.FormButtonCancel;

        MaskKindColumn.HeaderText = StringResources.ProjectDlgNameColumn;

        IgnoreMetaColumn.HeaderText = StringResources.TemplateLayerUserImageNoMeta;

        btnSelectAll.Text = StringResources.NoMetaSettingsEditorFormSelectAllButtonText;
        btnDeselectAll.Text = StringResources.NoMetaSettingsEditorFormDeselectAllButtonText;
    }
}
