using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.Project;

/// <summary>
/// The project dialogs' grid of Photoshop documents (name, path, orientation): it adds these columns where the
/// dialog designed none, names them, and offers the orientations (or none: the document is not used) in the
/// orientation column.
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
                new DataGridViewComboBoxColumn { DataPropertyName = nameof(DisplayedDocInfo.Orientation), FlatStyle = FlatStyle.Flat, Width = 150 });
        }
        foreach (DataGridViewColumn column in Columns)
        {
            column.HeaderText = column.DataPropertyName switch
            {
                nameof(DisplayedDocInfo.Name) => StringResources.ProjectDlgNameColumn,
                nameof(DisplayedDocInfo.Orientation) => StringResources.ProjectDlgOrientationColumn,
                _ => StringResources.ProjectDlgPathColumn,
            };
            if (column is DataGridViewComboBoxColumn orientations)
            {
                orientations.DisplayMember = nameof(OrientationItem.Label);
                orientations.ValueMember = nameof(OrientationItem.Orientation);
                orientations.DataSource = OrientationItems;
            }
        }
        base.OnDataSourceChanged(e);
    }
}
