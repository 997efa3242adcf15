using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>
/// The project dialogs' grid of Photoshop documents (name, path, orientation): it adds these columns where the
/// dialog designed none, names them, and offers the orientations (or none: the document is not used) in the
/// orientation column. That column holds the orientation's label as its items: Mono's combo cells show and
/// select the bound value itself, whatever DisplayMember and ValueMember say, and select nothing from a DataSource.
/// </summary>
public class PsdDataGridView : DataGridView
{
    public record OrientationItem(string Label, TemplateOrientation Orientation);

    public PsdDataGridView() => AutoGenerateColumns = false;

    public static List<OrientationItem> OrientationItems =>
    [
        new(StringResources.ProjectDlgOrientationNotUsed, TemplateOrientation.NONE),
        new(StringResources.MainFormOrientationUniversal, TemplateOrientation.Universal),
        new(StringResources.MainFormOrientationVertical, TemplateOrientation.Vertical),
        new(StringResources.MainFormOrientationHorizontal, TemplateOrientation.Horizontal),
        new(StringResources.MainFormOrientationSquare, TemplateOrientation.Square),
        new(StringResources.MainFormOrientationStories, TemplateOrientation.Strip),
    ];

    protected override void OnDataSourceChanged(EventArgs e)
    {
        if (Columns.Count == 0)
        {
            Columns.AddRange(
                new DataGridViewTextBoxColumn { DataPropertyName = nameof(DisplayedDocInfo.Name), ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells },
                new DataGridViewTextBoxColumn { DataPropertyName = nameof(DisplayedDocInfo.DisplayPath), ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill },
                new DataGridViewComboBoxColumn { FlatStyle = FlatStyle.Flat, Width = 150 });
        }
        foreach (DataGridViewColumn column in Columns)
        {
            column.HeaderText = column.DataPropertyName == nameof(DisplayedDocInfo.Name) ? StringResources.ProjectDlgNameColumn : StringResources.ProjectDlgPathColumn;
            if (column is DataGridViewComboBoxColumn orientations)
            {
                orientations.HeaderText = StringResources.ProjectDlgOrientationColumn;
                orientations.DataPropertyName = nameof(DisplayedDocInfo.OrientationLabel);
                orientations.DisplayMember = orientations.ValueMember = "";
                orientations.Items.Clear();
                orientations.Items.AddRange(OrientationItems.Select(x => x.Label).ToArray());
            }
        }
        base.OnDataSourceChanged(e);
    }
}
