/*
 * Lets the user pick one test photo for each photo index of the template and renders them
 * together. The constructor builds one combo box per index and hooks every filter control to
 * FillSlots. FillSlots rebuilds the shared offered list from Photos and re-maps each slot's
 * choice. OnLoad fills the slots and spreads the main window's selection over them. Closing the
 * form cancels a render still running.
 */
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.Images;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2;

/// <summary>
/// Processes several test photos at once in a template with several photo slots: one slot per photo index of the
/// template, each a choice among the test photos the filter passes (the main window's selection first, then the
/// others in order); Process renders them as one and shows the result.
/// </summary>
public class MultiPhotoForm : GATrackedForm
{
    public CheckBox mainFilterCheckbox;
    public ToolStripFiltersMulti filterPanel;

    private readonly TestTool tool;
    private readonly List<int> selectedPhotos;
    /// <summary>
    /// One combo box per photo index, in index order; a slot's SelectedIndex points into offered,
    /// or is -1 when nothing is chosen.
    /// </summary>
    private readonly List<ComboBox> slots = [];
    /// <summary>The photos each slot offers, by their names.</summary>
    private List<TestImageInfo> offered = [];
    private readonly PictureBox result = new() { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
    private readonly Label message = new() { Dock = DockStyle.Bottom, Height = 40 };
    private readonly Button process = new() { Size = new(100, 27), Text = StringResources.SpriteFormButtonProcess };
    private readonly CancellationTokenSource closing = new();

    /// <param name="selectedPhotos">The photos selected in the main window, as indices among those its filter shows.</param>
    public MultiPhotoForm(TestTool tool, List<int> selectedPhotos)
    {
        this.tool = tool;
        this.selectedPhotos = selectedPhotos;
        Text = StringResources.MainFormMenuItemProcessMultiplePhotos.TrimEnd('.');
        StartPosition = FormStartPosition.CenterParent;
        MinimizeBox = ShowInTaskbar = false;
        ClientSize = new Size(900, 560);

        mainFilterCheckbox = new CheckBox { AutoSize = true, Text = StringResources.MainFormCheckFilterPhotos };
        filterPanel = new ToolStripFiltersMulti();
        var menu = filterPanel.FilterMenu;
        // Each orientation found in any frame is listed once, by friendly name; Photos turns the
        // name back into the orientation.
        menu.OrientationsComboBox.Items.AddRange(tool.Template.Frames.SelectMany(x => x.orientations.Keys).Distinct().Select(x => (object)x.GetFriendlyName()).ToArray());
        // The subsize filter gets choices only when subsizes are enabled and at least one exists,
        // with the original size first.
        if (tool.Project.Subsizes.Enabled && tool.Project.Subsizes.Count > 0)
            menu.SubsizesComboBox.Items.AddRange([TestTool.SubsizeInfo.OriginalSubsize, .. tool.Project.Subsizes.Select(x => new TestTool.SubsizeInfo { size = x })]);
        // Disabled until the main filter box is ticked; while it is unticked, Photos passes every
        // test photo.
        var filterButton = new ToolStripDropDownButton(StringResources.MainFormButtonFilterSettings) { Enabled = false };
        filterButton.DropDownItems.Add(filterPanel);
        var strip = new ToolStrip { Dock = DockStyle.None, GripStyle = ToolStripGripStyle.Hidden };
        strip.Items.Add(filterButton);

        var left = new FlowLayoutPanel { Dock = DockStyle.Left, Width = 260, FlowDirection = FlowDirection.TopDown, WrapContents = false, Padding = new Padding(8) };
        left.Controls.Add(mainFilterCheckbox);
        left.Controls.Add(strip);
        for (var i = 0; i < tool.Template.PhotoIndicesCount(); i++)
        {
            left.Controls.Add(new Label { AutoSize = true, Text = string.Format(StringResources.MultiPhotoFormPhotoFmt, i + 1) });
            var slot = new ComboBox { Width = 236, DropDownStyle = ComboBoxStyle.DropDownList };
            slots.Add(slot);
            left.Controls.Add(slot);
        }
        var close = new Button { Size = new(100, 27), Text = StringResources.MultiPhotoButtonClose, DialogResult = DialogResult.Cancel };
        left.Controls.Add(process);
        left.Controls.Add(close);
        CancelButton = close;
        Controls.Add(result);
        Controls.Add(message);
        Controls.Add(left);

        process.Click += async (_, _) => await ProcessAsync();
        mainFilterCheckbox.CheckedChanged += (_, _) => filterButton.Enabled = mainFilterCheckbox.Checked;
        menu.filterBySubsize.CheckedChanged += (_, _) => menu.SubsizesComboBox.Enabled = menu.filterBySubsize.Checked;
        // Every filter change refills the slots, dropping photos the filter no longer passes.
        foreach (var box in new[] { mainFilterCheckbox, menu.filterByOrientation, menu.filterBySubsize })
            box.CheckedChanged += (_, _) => FillSlots();
        menu.OrientationsComboBox.SelectedIndexChanged += (_, _) => FillSlots();
        menu.SubsizesComboBox.SelectedIndexChanged += (_, _) => FillSlots();
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        FillSlots();
        // Selected indices past the offered photos are dropped. For example, with 4 photos,
        // selection [2] and 3 slots, the order is 2, 0, 1, 3 and the slots get 2, 0, 1. With 2
        // photos and selection [1], the slots get 1, 0, 1 as the index wraps. With none offered,
        // the slots stay empty.
        var first = selectedPhotos.Where(x => x < offered.Count).ToList();
        var order = first.Concat(Enumerable.Range(0, offered.Count).Except(first)).ToList();
        for (var i = 0; i < slots.Count && order.Count > 0; i++)
            slots[i].SelectedIndex = order[i % order.Count];
    }

    /// <summary>The test photos the filter passes, as the main window's filter passes them.</summary>
    private List<TestImageInfo> Photos()
    {
        var menu = filterPanel.FilterMenu;
        // No orientation chosen counts as Universal, which passes every orientation; no subsize
        // chosen passes every size.
        var orientation = menu.OrientationsComboBox.SelectedItem is string name ? name.GetValueByFriendlyName<TemplateOrientation>() : TemplateOrientation.Universal;
        var subsize = menu.SubsizesComboBox.SelectedItem as TestTool.SubsizeInfo;
        // Since && binds tighter than ||, an unticked main filter passes all photos; otherwise
        // both ticked filters must pass.
        return tool.TestImages.Where(x => !mainFilterCheckbox.Checked
            || (!menu.filterByOrientation.Checked || x.Orientation == orientation || orientation == TemplateOrientation.Universal)
            && (!menu.filterBySubsize.Checked || subsize == null || subsize.size == tool.GetSubsize(x.Width, x.Height))).ToList();
    }

    /// <summary>Offers the photos the filter passes in each slot, keeping the choices still offered.</summary>
    private void FillSlots()
    {
        // The old list is kept because each slot's SelectedIndex still points into it until the
        // items are replaced.
        var old = offered;
        offered = Photos();
        foreach (var slot in slots)
        {
            var chosen = slot.SelectedIndex >= 0 ? old[slot.SelectedIndex] : null;
            slot.Items.Clear();
            slot.Items.AddRange(offered.Select(x => (object)Path.GetFileName(x.Path)).ToArray());
            // IndexOf gives -1 when the chosen photo is no longer offered, leaving the slot empty.
            slot.SelectedIndex = offered.IndexOf(chosen);
        }
    }

    private async Task ProcessAsync()
    {
        // Nothing happens until every slot has a photo.
        if (slots.Any(x => x.SelectedIndex < 0))
            return;
        // Disabled during the render, so this button cannot start overlapping runs.
        process.Enabled = false;
        message.Text = StringResources.CustomUIPreviewControlUpdatePreviewProcessingText;
        try
        {
            var rendered = await tool.RenderAsync(slots.Select(x => offered[x.SelectedIndex].Path).ToList(), closing.Token);
            message.Text = rendered.ErrorMessage;
            if (rendered.Success)
            {
                // The previous image is disposed before being replaced; the rendered file is
                // deleted once loaded.
                ImageUtils.DisposeImage(result.Image);
                result.Image = rendered.ResultPath.LocklessLoadImage();
                File.Delete(rendered.ResultPath);
            }
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
        {
            // File access errors are shown as the message.
            message.Text = ex.Message;
        }
        finally
        {
            // Re-enabled in every case, cancellation included.
            process.Enabled = true;
        }
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // Stops a running render; its OperationCanceledException is swallowed in ProcessAsync.
        closing.Cancel();
        base.OnFormClosing(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            // The last shown result image is owned here and disposed with the form.
            ImageUtils.DisposeImage(result.Image);
            closing.Dispose();
        }
        base.Dispose(disposing);
    }
}
