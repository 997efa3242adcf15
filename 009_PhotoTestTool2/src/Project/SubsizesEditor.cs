/*
 * Shows a fixed-size dialog for editing a set of sizes. The constructor copies the given set into
 * a sorted set exposed as Subsizes. The Add and Delete buttons change that set, then call
 * ShowSizes to rebuild the list from it, so the list box holds no state of its own. OK and Cancel
 * only set the dialog result. Subsizes therefore still holds any edits after a cancel.
 */
using PhotoTestTool2.Properties;

namespace PhotoTestTool2.Project;

/// <summary>Edits the project's subsizes: a list of sizes, one added from the number box or the selected one deleted.</summary>
public class SubsizesEditor : Form
{
    private readonly ListBox sizesList = new() { Dock = DockStyle.Fill, Sorted = false };
    private readonly NumericUpDown sizeBox = new() { Minimum = 1, Maximum = 10000, Value = 512, Dock = DockStyle.Top };

    public SubsizesEditor(ISet<int> subsizes)
    {
        // A SortedSet keeps the sizes ascending and drops duplicates, and the caller's set is left
        // unchanged.
        Subsizes = new SortedSet<int>(subsizes);
        Text = StringResources.SubsizesEditorTitle;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = MinimizeBox = ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new System.Drawing.Size(320, 260);

        var addButton = new Button { Text = StringResources.FormButtonAdd, Dock = DockStyle.Top };
        var deleteButton = new Button { Text = StringResources.FormButtonDelete, Dock = DockStyle.Top };
        var okButton = new Button { Text = StringResources.FormButtonOK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        var cancelButton = new Button { Text = StringResources.FormButtonCancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
        addButton.Click += (_, _) =>
        {
            Subsizes.Add((int)sizeBox.Value);
            ShowSizes();
        };
        deleteButton.Click += (_, _) =>
        {
            // With no selection nothing is removed. SelectedItem is an int because ShowSizes adds
            // the ints themselves.
            if (sizesList.SelectedItem is int size)
                Subsizes.Remove(size);
            ShowSizes();
        };

        var side = new Panel { Dock = DockStyle.Right, Width = 110, Padding = new Padding(6, 0, 0, 0) };
        side.Controls.AddRange([deleteButton, addButton, sizeBox]);
        var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(0, 4, 0, 0) };
        buttons.Controls.AddRange([okButton, cancelButton]);
        Padding = new Padding(8);
        Controls.AddRange([sizesList, side, buttons]);
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ShowSizes();
    }

    public ISet<int> Subsizes { get; }

    private void ShowSizes()
    {
        sizesList.Items.Clear();
        foreach (var size in Subsizes)
            sizesList.Items.Add(size);
    }
}
