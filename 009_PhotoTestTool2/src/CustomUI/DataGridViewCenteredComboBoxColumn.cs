/*
 * Column whose new cells are cloned from the centered combo-box cell template.
 */
using System.Windows.Forms;

namespace PhotoTestTool2.CustomUI;

sealed class DataGridViewCenteredComboBoxColumn : DataGridViewComboBoxColumn
{
	public DataGridViewCenteredComboBoxColumn()
	{
		CellTemplate = new DataGridViewCenteredComboBoxCell();
	}
}
