using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;

namespace PhotoTestTool2;

/// <summary>Processes several test photos at once in a template with several photo slots
/// (the processing job, a later issue of issue 8's list).</summary>
public class MultiPhotoForm : Form
{
    public CheckBox mainFilterCheckbox;
    public ToolStripFiltersMulti filterPanel;

    public MultiPhotoForm(TestTool tool, List<int> selectedPhotos) => throw new NotImplementedException();
}
