namespace PhotoTestTool2.Project;

/// <summary>The project dialogs' grid of Photoshop documents (name, path, orientation).</summary>
public class PsdDataGridView : DataGridView
{
}
