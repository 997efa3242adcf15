/*
 * Two sets of tests for the dynamic mask editors. DynamicMaskEditorTests drives frmMain end to
 * end: InMainWindow builds a project in a per-test temp folder and opens it on a UI thread of its
 * own. It then calls the window's private handlers through the reflection helpers imported from
 * FilterEditorTests, answers each modal form through onDialog, and saves the project. Each test
 * can then check a layer in memory and again in the project read back from disk.
 * DynamicMaskEditorRulesTests calls DynamicMaskEditorHelper directly and acts as both the editor
 * window and the validator's actions, so what the helper would show is collected as strings in
 * told.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Msagl.GraphViewerGdi;
using PhotoTestTool2;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.CustomUI.MaskDependencies;
using PhotoTestTool2.DynamicMaskEditor;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Project;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using SystemDialogs.Tests;
using static FilterEditorTests;

// The dynamic mask editors as frmMain opens them (Layer menu), on a saved project over a stand-in document holding
// two photo regions and a graphic layer; the editors are answered from a timer, other messages with their first button.
[Collection("Photoshop")]
public class DynamicMaskEditorTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own folder for v.psd and
    /// p.pttp2.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly Photoshop.Application photoshop;

    /// <summary>
    /// The xUnit collection attribute above keeps these tests from running in parallel with the
    /// other tests of that collection.
    /// </summary>
    public DynamicMaskEditorTests() => photoshop = ProjectTests.StartPhotoshop(folder);

    [Fact]
    public void MaskApply_OnTheGraphicLayer_OffersARowPerUserImage_KeepsTheTickedOne_AndOffersAReparse()
    {
        var shown = new List<string>();
        var confirms = 0;
        // The body opens the apply editor twice on Logo; onDialog edits the rows on the first
        // opening and only inspects them on the second.
        var stored = InMainWindow(form =>
        {
            Select(form, "Logo");
            Invoke(form, "DynamicMasksApplySettingsToolStripMenuItem_Click", form, EventArgs.Empty);
            Select(form, "Logo");
            Invoke(form, "DynamicMasksApplySettingsToolStripMenuItem_Click", form, EventArgs.Empty);
            return Describe(Layer<TemplateLayerInfo>(form.Tool).DynamicMask);
        }, dialog =>
        {
            // The confirm count is the only record of a dialog other than the editor; returning
            // false lets InMainWindow press its accept or first button.
            if (dialog is not DynamicMaskUIEditorForm editor)
            {
                confirms += dialog.Text == StringResources.MBTitleConfirm ? 1 : 0;
                return false;
            }
            // The editor's rows are private, so they are read through reflection; editing them
            // here is what the grid would show as ticks and kinds.
            var rows = Field<BindingList<DynamicMaskUIEditorForm.Item>>(editor, "maskSources");
            shown.Add(string.Join(", ", rows.Select(x => $"{x.Name} {x.IsSelected} {x.FilterType}")));
            // First opening: tick the second row (SQ 2) as hair and check the ignore-PSD-mask box,
            // which is stored as IgnorePSDMask true.
            if (shown.Count == 1)
            {
                (rows[1].IsSelected, rows[1].FilterType) = (true, "hair");
                Field<CheckBox>(editor, "chkIgnorePsMask").Checked = true;
            }
            else
            {
                // Second opening: the rows are SQ 2 then SQ 1, so selecting grid row 1 picks the
                // last row, which can move up but not down.
                Field<DataGridView>(editor, "dataGridView1").Rows[1].Selected = true;
                shown.Add($"up {Field<ToolStripItem>(editor, "btnUp").Enabled}, down {Field<ToolStripItem>(editor, "btnDown").Enabled}");
            }
            // OK stores the first round's edit; Cancel on the second opening leaves it as stored.
            Click(editor, shown.Count == 1 ? "btnOk" : "btnCancel");
            return true;
        });

        // The first opening lists both user images unticked with the face default in template
        // order. The second lists the stored mask first, then the unused SQ 1. The third entry is
        // the toolbar state read during the second opening.
        Assert.Equal(["SQ 1 False face, SQ 2 False face", "SQ 2 True hair, SQ 1 False face", "up True, down False"], shown);
        // Exactly one confirmation appears: the one after OK. The cancelled second opening raises
        // none.
        Assert.Equal(1, confirms);
        Assert.Equal("True: SQ 2 hair", stored);
        // SaveProject runs after the body, so the reloaded file must hold the same mask as the
        // layer in memory.
        Assert.Equal(stored, Describe(Saved<TemplateLayerInfo>().DynamicMask));
    }

    [Fact]
    public void FaceParts_ClickedInTheRowsMenus_AreKeptForEachRow_AndReopeningAMenuChangesNone()
    {
        // Stays null until the editor is first seen; onDialog sets it to the parts expected for
        // row 0 and row 1.
        FaceSegments[]? parts = null;
        var stored = InMainWindow(form =>
        {
            Select(form, "Logo");
            Invoke(form, "DynamicMasksApplySettingsToolStripMenuItem_Click", form, EventArgs.Empty);
            return Layer<TemplateLayerInfo>(form.Tool).DynamicMask.Masks.Select(x => x.FilterType.MaskParts).ToArray();
        }, dialog =>
        {
            if (dialog is not DynamicMaskUIEditorForm editor)
                return false;
            if (parts != null) // OK was refused
            {
                Click(editor, "btnCancel");
                return true;
            }
            var menu = Field<ContextMenuStrip>(editor, "mnuFaceParts");
            // Each menu item's Tag holds its FaceSegments value; the test reads them instead of
            // naming the values.
            var items = menu.Items.OfType<ToolStripMenuItem>().Select(x => (FaceSegments)x.Tag!).ToArray();
            // Row 0 expects the flags of the first two items combined with |; row 1 expects only
            // the third item.
            parts = [items[0] | items[1], items[2]];
            var rows = Field<BindingList<DynamicMaskUIEditorForm.Item>>(editor, "maskSources");
            // Both rows are ticked as faceSegments, the kind that has a parts column.
            for (var i = 0; i < 2; i++)
                (rows[i].IsSelected, rows[i].FilterType) = (true, DynamicMaskKind.faceSegments.GetFriendlyName());
            // Reproduces a click in the parts column of the given row through the editor's private
            // CellClick handler.
            void Open(int row) => Invoke(editor, "dataGridView1_CellClick", editor, new DataGridViewCellEventArgs(Field<DataGridViewColumn>(editor, "columnMaskParts").Index, row));
            // Mouse clicks on the parts, as the menu receives them; Mono closes the menu at each one.
            foreach (var (row, item) in new[] { (0, 0), (0, 1), (1, 2) })
            {
                Open(row);
                // A point 5 pixels inside the item's bounds, so the mouse events land on that
                // item.
                var at = new MouseEventArgs(MouseButtons.Left, 1, menu.Items[item].Bounds.X + 5, menu.Items[item].Bounds.Y + 5, 0);
                // Control's OnMouseMove, OnMouseDown and OnMouseUp are protected, so they are
                // called on the menu through reflection in the order a real click produces them.
                foreach (var handler in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(menu, [at]);
                menu.Close();
            }
            // Reopening row 0's menu and closing it with no click must leave row 0's parts as they
            // were.
            Open(0);
            menu.Close();
            Click(editor, "btnOk");
            return true;
        });

        // The stored masks are in row order, so their parts compare one for one with the expected
        // array.
        Assert.Equal(parts, stored);
    }

    [Fact]
    public void Position_OfTheGraphicLayer_ShowsItsGraphWithTheUnsavedSource_AndIsKept()
    {
        // Null until the graph window has been seen; the editor clicks Show Graph while it is null
        // and OK afterwards.
        string[]? edges = null;
        var panelShown = false;
        var stored = InMainWindow(form =>
        {
            Select(form, "Logo");
            Invoke(form, "DynamicPositionToolStripMenuItem_Click", form, EventArgs.Empty);
            return Describe(Layer<TemplateLayerInfo>(form.Tool).DynamicPosition);
        }, dialog =>
        {
            // While the graph window is open it is the form onDialog receives; once it closes, the
            // editor comes back, ticks row 0 again (no change) and clicks OK.
            if (dialog is MasksDependencyGraphVisualizationForm graph)
            {
                // Each edge is written as "source>target" from the node labels of the window's
                // single GViewer.
                edges = Ui.All(graph).OfType<GViewer>().Single().Graph.Edges.Select(x => $"{x.SourceNode.LabelText}>{x.TargetNode.LabelText}").ToArray();
                // Posted so the window closes after this handler has returned.
                graph.BeginInvoke(graph.Close);
                return true;
            }
            if (dialog is not DynamicMaskUIEditorForm editor)
                return false;
            // The position-type panel must be visible when the editor edits a position rather than
            // an applied mask.
            panelShown = Field<Control>(editor, "panelPositionType").Visible;
            Field<BindingList<DynamicMaskUIEditorForm.Item>>(editor, "maskSources")[0].IsSelected = true;
            Click(editor, edges == null ? "btnShowDependencyGraph" : "btnOk");
            return true;
        });

        Assert.True(panelShown);
        // The graph already contains the ticked SQ 1 as a source of Logo, although OK has not been
        // pressed yet.
        Assert.Equal(["SQ 1>Logo"], edges);
        // No position type is chosen in the editor, so Nothing is stored, and the SQ 1 row keeps
        // its default face kind.
        Assert.Equal("Nothing: SQ 1 face", stored);
        Assert.Equal(stored, Describe(Saved<TemplateLayerInfo>().DynamicPosition));
    }

    [Fact]
    public void APositionCycle_IsRefused_WithALinkToTheGraphShowingTheCycle()
    {
        string? message = null;
        string[]? red = null;
        var position = InMainWindow(form =>
        {
            // SQ 2 is made to depend on SQ 1 before SQ 1's editor opens, so ticking row 1 in it
            // closes the cycle the message names.
            Layer(form.Tool, "SQ 2").DynamicPosition = new() { Masks = [new DynamicMaskInfo(Layer(form.Tool, "SQ 1"))] };
            Select(form, "SQ 1");
            Invoke(form, "DynamicPositionToolStripMenuItem_Click", form, EventArgs.Empty);
            return Layer(form.Tool, "SQ 1").DynamicPosition;
        }, dialog =>
        {
            // Several rounds follow. The editor OKs and the validator shows a message with a graph
            // link. The link is pressed and the graph's red nodes are read. The graph closes, then
            // the message closes. The editor comes back and is cancelled.
            switch (dialog)
            {
                case MasksDependencyGraphVisualizationForm graph:
                    // Red nodes are those filled with R 255 and G 0; sorting the labels makes the
                    // comparison independent of node order.
                    red = Ui.All(graph).OfType<GViewer>().Single().Graph.Nodes.Where(x => x.Attr.FillColor.R == 255 && x.Attr.FillColor.G == 0).Select(x => x.LabelText).OrderBy(x => x).ToArray();
                    graph.BeginInvoke(graph.Close);
                    return true;
                case DynamicMaskUIEditorForm editor:
                    Field<BindingList<DynamicMaskUIEditorForm.Item>>(editor, "maskSources")[1].IsSelected = true;
                    Click(editor, message == null ? "btnOk" : "btnCancel");
                    return true;
                default:
                    // Only a dialog with a button whose text starts with the graph-link caption is
                    // the cycle message; any other dialog is left to InMainWindow.
                    var link = Ui.All(dialog).OfType<Button>().FirstOrDefault(x => x.Text.StartsWith(StringResources.ShowDependencyGraph));
                    if (link == null)
                        return false;
                    // ??= keeps the first message's labels, joined by line breaks.
                    message ??= string.Join("\n", Ui.All(dialog).OfType<Label>().Select(x => x.Text));
                    // The first visit presses the link; once the graph's red nodes are recorded,
                    // the next visit closes the message.
                    dialog.BeginInvoke(red == null ? link.PerformClick : dialog.Close);
                    return true;
            }
        });

        Assert.Contains("SQ 1 → SQ 2 → SQ 1", message);
        Assert.Equal(["SQ 1", "SQ 2"], red);
        // Cancel after the refusal leaves SQ 1 with no position.
        Assert.Null(position);
    }

    [Fact]
    public void GenerationSettings_ShowATabPerMaskKind_MarkTheUsedOnes_AndKeepEdits()
    {
        var tabs = new List<string>();
        var stored = InMainWindow(form =>
        {
            // Logo's mask uses SQ 1 with the skin kind, so only the skin tab should be marked as
            // used.
            Layer<TemplateLayerInfo>(form.Tool).DynamicMask = new() { Masks = [new DynamicMaskInfo(Layer(form.Tool, "SQ 1")) { FilterType = DynamicMaskKind.skin }] };
            Select(form, "SQ 1");
            Invoke(form, "DynamicMasksCreationSettingsToolStripMenuItem_Click", form, EventArgs.Empty);
            return SkinSettings(Layer(form.Tool, "SQ 1"));
        }, dialog =>
        {
            if (dialog is not DynamicMaskDetectionUIEditorForm editor)
                return false;
            // The first page is skipped; the assertion below lists one page per remaining entry.
            var pages = Field<TabControl>(editor, "tabControl").TabPages.Cast<TabPage>().Skip(1).ToList();
            // A page with ImageIndex 0 gets "*", which is how used kinds are told apart in the
            // list.
            tabs.AddRange(pages.Select(x => x.Text + (x.ImageIndex == 0 ? "*" : "")));
            ((SQMethodSkinMaskControl)Ui.All(pages[1]).OfType<PropertyGrid>().Single().SelectedObject).FillHoles = true;
            Click(editor, "btnOk");
            return true;
        });

        Assert.Equal(["face", "skin*", "hair", "body", "faceSegments", "Sticker", "Local", "Photo"], tabs);
        // Both in memory and after reloading, the skin setting is kept and the detection info's
        // UserImage is the region itself.
        Assert.Equal((true, true), stored);
        Assert.Equal((true, true), SkinSettings(Saved<TemplateUserImageInfo>("SQ 1")));
    }

    [Fact]
    public void NoMeta_ThroughTheGridsSite_OpensTheDetectorList_AndKeepsSelectAll()
    {
        // The list that Select All is expected to produce, in this exact order, since the
        // assertions compare joined strings.
        var detectors = new[] { DynamicMaskKind.face, DynamicMaskKind.skin, DynamicMaskKind.hair, DynamicMaskKind.body, DynamicMaskKind.faceSegments,
            DynamicMaskKind.facePoints, DynamicMaskKind.refinedFacePoints, DynamicMaskKind.segmentCloses, DynamicMaskKind.segmentPolygon };
        var stored = InMainWindow(form =>
        {
            var region = Layer(form.Tool, "SQ 1");
            var grid = Field<PropertyGrid>(form, "gridLayerProps");
            // The layer is put in the grid before the run so the grid's Site can serve as the
            // editor's service provider.
            grid.SelectedObject = region;
            var old = region.NoMeta;
            // Run returns the edited list, which the test writes into the property as the grid
            // would.
            region.NoMeta = (List<DynamicMaskKind>)new PropertyEditorRunner(region, nameof(region.NoMeta), grid.Site, form).Run()!;
            // The main window's private PropertyValueChanged handler is raised with the old value,
            // so frmMain handles the change as one made in its grid.
            Invoke(form, "gridLayerProps_PropertyValueChanged", grid, new PropertyValueChangedEventArgs(new LayerTests.Item(TypeDescriptor.GetProperties(region)[nameof(region.NoMeta)]!), old));
            return region.NoMeta;
        }, dialog =>
        {
            if (dialog is not NoMetaSettingsEditorForm editor)
                return false;
            Click(editor, "btnSelectAll");
            Click(editor, "btnOk");
            return true;
        });

        Assert.Equal(string.Join(",", detectors), string.Join(",", stored));
        // The value must also survive SaveProject and the reload from disk.
        Assert.Equal(string.Join(",", detectors), string.Join(",", Saved<TemplateUserImageInfo>("SQ 1").NoMeta));
    }

    /// <summary>
    /// Single throws unless the region has exactly one skin control; the pair is its FillHoles and
    /// whether the detection info's UserImage is the region itself.
    /// </summary>
    private static (bool, bool) SkinSettings(TemplateUserImageInfo region) =>
        region.DetectionInfo.EnumerateMaskControls().OfType<SQMethodSkinMaskControl>().Select(x => (x.FillHoles, region.DetectionInfo.UserImage == region)).Single();

    /// <summary>
    /// A null geometry gives null. Otherwise the result is the apply info's IgnorePSDMask or the
    /// position info's PositionType, then ": ", then each mask as name and kind. For example, an
    /// apply info with IgnorePSDMask true and one SQ 2 hair mask gives "True: SQ 2 hair".
    /// </summary>
    private static string? Describe(DynamicMaskGeometry? geometry) => geometry == null ? null
        : $"{(geometry as DynamicMaskApplyInfo)?.IgnorePSDMask.ToString() ?? (geometry as DynamicPositionMaskInfo)?.PositionType.ToString()}: "
          + string.Join(", ", geometry.Masks.Select(x => $"{x.UserImageInfo.Name} {x.FilterType.GetFriendlyName()}"));

    /// <summary>
    /// Runs <paramref name="body"/> on the main window (on a UI thread of its own) with the project open, "SQ 1", "SQ 2"
    /// and "Logo" inserted and parsed, then saves the project; <paramref name="onDialog"/> acts on the modal form open,
    /// and those it leaves (false) are answered with their accept (or first) button.
    /// </summary>
    private T InMainWindow<T>(Func<frmMain, T> body, Func<Form, bool> onDialog)
    {
        // Each call makes a 300×400 document and a project whose single vertical document points
        // at it, then saves both to the test's folder before the window opens.
        var psd = Path.Combine(folder, "v.psd");
        photoshop.Documents.Add(300, 400).SaveAs(psd);
        var project = new Ptt2Project();
        project.Documents.Add(new Document { Orientation = TemplateOrientation.Vertical, Path = psd });
        project.Save(Path.Combine(folder, "p.pttp2"));
        // The first lambda runs as the window's thread; the second is called for a modal form, and
        // a form onDialog leaves gets its AcceptButton pressed, or else the first button found.
        return Ui.Run(() =>
        {
            using var form = ProjectTests.MainWindow();
            form.Tool.OpenProject(Path.Combine(folder, "p.pttp2"));
            form.Tool.InsertFrameLayer("SQ 1");
            form.Tool.InsertFrameLayer("SQ 2");
            form.Tool.InsertGraphicLayer("Logo");
            // Pressing Reload after the three inserts is what parses them before the body runs.
            Invoke(form, "btnReload_Click", form, EventArgs.Empty);
            var result = body(form);
            // Saving after the body is what lets the Saved helper read the body's changes back
            // from disk.
            form.Tool.SaveProject(SaveMode.Save);
            form.Close();
            return result;
        }, dialog =>
        {
            if (!onDialog(dialog))
                (dialog.AcceptButton as Button ?? Ui.All(dialog).OfType<Button>().First()).PerformClick();
        });
    }

    /// <summary>
    /// First throws if no list item's layer has that name; selecting the item is what the Layer
    /// menu handlers act on.
    /// </summary>
    private static void Select(frmMain form, string name) =>
        Field<ListView>(form, "lstLayers").Items.Cast<ListViewItem>().First(x => ((TemplateLayerInfoBase)x.Tag!).Name == name).Selected = true;

    /// <summary>
    /// Reads layers of document 0 in the vertical orientation; Single throws unless exactly one
    /// layer is of type T, which for TemplateLayerInfo here is Logo.
    /// </summary>
    private static T Layer<T>(TestTool tool) => tool.Template!.GetLayers(0, TemplateOrientation.Vertical).OfType<T>().Single();

    private static TemplateUserImageInfo Layer(TestTool tool, string name) =>
        tool.Template!.GetLayers(0, TemplateOrientation.Vertical).OfType<TemplateUserImageInfo>().Single(x => x.Name == name);

    /// <summary>
    /// Loads the project anew from the file, so it shows only what SaveProject wrote; a null name
    /// matches any layer, and Single still demands exactly one.
    /// </summary>
    private T Saved<T>(string? name = null) where T : TemplateLayerInfoBase =>
        Ptt2Project.Load(Path.Combine(folder, "p.pttp2")).Template.GetLayers(0, TemplateOrientation.Vertical).OfType<T>().Single(x => name == null || x.Name == name);
}

// The rules under the mask editor's window: DynamicMaskEditorHelper and its validator over a template built here ("SQ 1",
// "SQ 2", "Logo"), the window replaced by a recording one.
public class DynamicMaskEditorRulesTests : IMaskEditorUI<DynamicMaskEditorRulesTests.Row>, DynamicMaskEditorValidator.IValidationActions
{
    /// <summary>
    /// sq2 gets ImageIndex 1 and sq1 keeps the default.
    /// </summary>
    private readonly TemplateUserImageInfo sq1 = new() { Name = "SQ 1" }, sq2 = new() { Name = "SQ 2", ImageIndex = 1 };
    private readonly TemplateLayerInfo logo = new() { Name = "Logo" };
    private readonly List<string> told = [];
    private IDynamicMaskDetectionEditorStartupService? startup;

    /// <summary>
    /// The three layers go into a new TemplateOrientationInfo in this order, and the row order "SQ
    /// 1, SQ 2" in the tests follows it.
    /// </summary>
    public DynamicMaskEditorRulesTests() => new TemplateOrientationInfo().LayersXml = [sq1, sq2, logo];

    /// <summary>
    /// The layer's current geometry is read by property name through TypeDescriptor, and this
    /// instance is passed as both the UI and the validation actions.
    /// </summary>
    private DynamicMaskEditorHelper<Row> Helper(TemplateLayerInfoBase layer, string property) =>
        DynamicMaskEditorHelper<Row>.Create((DynamicMaskGeometry)TypeDescriptor.GetProperties(layer)[property]!.GetValue(layer)!,
            new PropertyEditorRunner(layer, property), new PhotoTestTool2.CustomUI.ServiceProvider(), this, this);

    private static DynamicMaskInfo Mask(TemplateUserImageInfo source, DynamicMaskKind kind = DynamicMaskKind.face) => new(source) { FilterType = kind };

    [Theory]
    [InlineData("", "SQ 1 False, SQ 2 False", true)]
    [InlineData("SQ 2", "SQ 2 True, SQ 1 False", true)]
    [InlineData("SQ 1,SQ 2", "SQ 1 True, SQ 2 True", true)]
    [InlineData("SQ 2,SQ 1,SQ 2", "SQ 2 True, SQ 1 True, SQ 2 True", false)]
    public void Rows_AreTheStoredMasksThenAnUnusedUserImageEach_NaturalWhenTheStoredFollowTheTemplate(string stored, string rows, bool natural)
    {
        // The comma list names the stored masks in order; an empty string gives no masks.
        logo.DynamicMask.Masks = stored.Split([','], StringSplitOptions.RemoveEmptyEntries).Select(x => Mask(x == "SQ 1" ? sq1 : sq2)).ToList();

        var sources = Helper(logo, nameof(logo.DynamicMask)).GetSortedMaskSources(out bool isNatural);

        Assert.Equal((rows, natural), (string.Join(", ", sources.Select(x => $"{x.UserImage.Name} {x.IsSelected}")), isNatural));
        // The rows hold their own mask objects, never the stored ones, so editing a row cannot
        // change the layer before the edit is accepted.
        Assert.DoesNotContain(sources, x => logo.DynamicMask.Masks.Contains(x.MaskInfo));
    }

    [Theory]
    [InlineData(nameof(TemplateLayerInfo.DynamicMask), "DynamicMaskApplyInfo True: SQ 2 hair, SQ 1 face")]
    [InlineData(nameof(TemplateLayerInfo.DynamicPosition), "DynamicPositionMaskInfo Nothing: SQ 2 hair, SQ 1 face")]
    public void TheEditedValue_IsTheTickedRowsInRowOrder_WithTheModesSetting(string property, string value)
    {
        // Logo starts with no masks, so the rows are SQ 1 and SQ 2 unticked; reversing makes SQ 2
        // first and sets it to hair.
        var helper = Helper(logo, property);
        var rows = helper.GetSortedMaskSources(out _);
        rows.Reverse();
        rows[0].MaskInfo.FilterType = DynamicMaskKind.hair;
        // An extra, unticked SQ 2 row; the ForEach then ticks every row except this third one.
        rows.Add(new Row(Mask(sq2), false));
        rows.ForEach(x => x.IsSelected = x != rows[2]);

        // true is the ignore-PSD-mask flag and Nothing the position type; each mode's result type
        // keeps only its own setting.
        var result = helper.CreateEditedValue(helper.CreateUiParametersFromUiItems(rows, true, DynamicPositionType.Nothing));

        Assert.Equal(value, $"{result.GetType().Name} {(result as DynamicMaskApplyInfo)?.IgnorePSDMask.ToString() ?? ((DynamicPositionMaskInfo)result).PositionType.ToString()}: "
            + string.Join(", ", result.Masks.Select(x => $"{x.UserImageInfo.Name} {x.FilterType.GetFriendlyName()}")));
    }

    [Theory]
    [InlineData(new int[0], false, false, false, false, false)]
    [InlineData(new[] { 0 }, false, true, true, true, true)]
    [InlineData(new[] { 2 }, true, false, true, true, true)]
    [InlineData(new[] { 0, 1 }, false, true, true, false, false)]
    [InlineData(new[] { 0, 2 }, true, true, true, false, false)]
    public void TheToolbar_MovesWhatCanMove_RemovesWhileEachUserImageKeepsARow_AndOpensOneRowsSettings(int[] selected,
        bool up, bool down, bool duplicate, bool remove, bool settings)
    {
        // The rows follow these stored masks: SQ 1 face, SQ 2 face, SQ 1 hair. For example, {0, 1}
        // cannot be removed because SQ 2 would lose its only row; {0, 2} cannot because SQ 1 would
        // lose both of its rows.
        logo.DynamicMask.Masks = [Mask(sq1), Mask(sq2), Mask(sq1, DynamicMaskKind.hair)];
        var helper = Helper(logo, nameof(logo.DynamicMask));
        var rows = helper.GetSortedMaskSources(out _);
        var items = selected.Select(x => rows[x]).ToList();

        Assert.Equal((up, down, duplicate, remove, settings),
            (helper.CanMoveUp(items), helper.CanMoveDown(items), helper.CanDuplicate(items), helper.CanRemove(rows, items), helper.CanOpenSettings(items)));
    }

    [Fact]
    public void CopyingFromAnotherLayer_PutsItsSettingsInTheWindow()
    {
        // SQ 2 has its own mask, so the copy menu offers it while editing Logo.
        sq2.DynamicMask = new() { IgnorePSDMask = true, Masks = [Mask(sq2, DynamicMaskKind.skin)] };
        var menu = Helper(logo, nameof(logo.DynamicMask)).CopyMenuDescriptor;

        Assert.Equal(["SQ 2"], menu.Items.Select(x => x.Text));
        menu.Items[0].Click();
        // After the copy, the window shows SQ 2 ticked as skin, then the unused SQ 1 row, with
        // ignore-PSD-mask true.
        Assert.Equal(["SQ 2 True skin, SQ 1 False face True"], told);
    }

    [Theory]
    [InlineData("faceSegments", "error: SQ 2 faceSegments")]
    [InlineData("face", "")]
    public void TheValidator_RefusesFaceSegmentsWithoutParts_AndPassesAFaceMask(string kind, string shown)
    {
        var helper = Helper(sq1, nameof(TemplateLayerInfo.DynamicMask));
        var rows = helper.GetSortedMaskSources(out _);
        // Every row gets the kind and only the SQ 2 row is ticked, so the result is a single SQ 2
        // mask of that kind.
        rows.ForEach(x => (x.IsSelected, x.MaskInfo.FilterType) = (x.UserImage == sq2, Enum.Parse<DynamicMaskKind>(kind)));

        var valid = helper.IsResultValid(helper.CreateEditedValue(helper.CreateUiParametersFromUiItems(rows, false, default)));

        // A valid result must leave told empty; an invalid one must show exactly the no-face-parts
        // message, recorded in its short form.
        Assert.Equal((shown == "", shown), (valid, string.Join("", told)));
    }

    [Theory]
    [InlineData(false, false, true, false)]
    [InlineData(false, true, true, true)]
    [InlineData(true, false, false, true)]
    public void DetectionSettings_ComeAfterTheWarningUnlessTurnedOff_OnTheRowsKind_AndAreKept(bool turnedOff, bool tick, bool warned, bool after)
    {
        // The user setting is saved and restored in the finally, and Save persists the restored
        // value.
        var setting = Settings.Default.DoNotShowDetectionEditorWarning;
        Settings.Default.DoNotShowDetectionEditorWarning = turnedOff;
        // The answer the warning gives through ShowDetectionSettingsWarning.
        doNotShowAgain = tick;
        try
        {
            logo.DynamicMask.Masks = [Mask(sq2, DynamicMaskKind.hair)];
            var helper = Helper(logo, nameof(logo.DynamicMask));
            var rows = helper.GetSortedMaskSources(out _);
            // With its only row unticked, the pending settings passed to the detection editor must
            // hold no masks.
            rows[0].IsSelected = false;

            helper.RunDetectionSettingsEditor([rows[0]], helper.CreateUiParametersFromUiItems(rows, false, default));

            Assert.Equal((warned, after), (told.Contains("warning"), Settings.Default.DoNotShowDetectionEditorWarning));
            // The startup service captured by CreatePropertyEditorRunner must name the row's kind
            // and the layer being edited.
            Assert.Equal((DynamicMaskKind.hair, logo), (startup!.MaskKind, startup.LayerBeingEdited));
            Assert.Empty(startup.PendingSettings.Masks);
            // The runner returns skin settings for SQ 2, and after the call they are SQ 2's
            // detection settings.
            Assert.Equal([DynamicMaskKind.skin], sq2.DetectionInfo.Settings.Select(x => x.MaskType.MaskKind));
        }
        finally
        {
            Settings.Default.DoNotShowDetectionEditorWarning = setting;
            Settings.Default.Save();
        }
    }

    private bool doNotShowAgain;

    public sealed class Row(DynamicMaskInfo info, bool selected) : IUiItem
    {
        public DynamicMaskInfo MaskInfo => info;
        public TemplateUserImageInfo UserImage => info.UserImageInfo;
        public bool IsSelected { get; set; } = selected;
    }

    /// <summary>
    /// The editor never raises this event here, so subscriptions are dropped.
    /// </summary>
    event EventHandler<IMaskEditorUI<Row>.UiCloseEventArgs> IMaskEditorUI<Row>.UiClosed { add { } remove { } }

    /// <summary>
    /// Records the rows, each as name, tick and kind, followed by the ignore-PSD-mask flag, as one
    /// string in told.
    /// </summary>
    void IMaskEditorUI<Row>.UpdateSettingsInUI(UIParameters<Row> uiParameters, bool naturalOrder) => told.Add(
        string.Join(", ", uiParameters.UIItems.Select(x => $"{x.UserImage.Name} {x.IsSelected} {x.MaskInfo.FilterType.GetFriendlyName()}")) + $" {uiParameters.IgnorePsdMask}");

    /// <summary>
    /// A user image with no stored mask becomes an unticked row with a new default mask; a stored
    /// mask becomes a ticked row.
    /// </summary>
    Row IMaskEditorUI<Row>.CreateUiItem(TemplateUserImageInfo userImage) => new(new DynamicMaskInfo(userImage), false);

    Row IMaskEditorUI<Row>.CreateUiItem(DynamicMaskInfo maskInfo) => new(maskInfo, true);

    /// <summary>A detection editor that keeps its startup service and gives skin settings of the user image.</summary>
    IPropertyEditorRunner IMaskEditorUI<Row>.CreatePropertyEditorRunner(object instance, string propertyName, IServiceProvider provider)
    {
        // The detection editor's startup service comes from the provider the helper passes in; the
        // test keeps it to check what the helper put in it.
        startup = (IDynamicMaskDetectionEditorStartupService?)provider.GetService(typeof(IDynamicMaskDetectionEditorStartupService));
        // The runner returns creation info for the user image holding the default skin settings.
        return new Runner(DynamicMaskCreationInfo.CreateWithSettings((TemplateUserImageInfo)instance, [SQMethodMasksControl.CreateDefault(DynamicMaskKind.skin)]));
    }

    void IMaskEditorUI<Row>.ShowDetectionSettingsWarning(out bool doNotShowAgain)
    {
        told.Add("warning");
        doNotShowAgain = this.doNotShowAgain;
    }

    /// <summary>
    /// Recorded in a short form only when the message equals the no-face-parts text formatted for
    /// SQ 2 and faceSegments; any other message is recorded as it is.
    /// </summary>
    void DynamicMaskEditorValidator.IValidationActions.ShowErrorMessage(string message) => told.Add(message == string.Format(StringResources.DynamicMaskEditorNoFacePartsFmt, "SQ 2", "faceSegments") ? "error: SQ 2 faceSegments" : message);

    void DynamicMaskEditorValidator.IValidationActions.ShowMasksDependencyGraph(DynamicMaskGeometry result, TemplateLayerInfoBase layer, string message, List<TemplateLayerInfoBase> cycleFound) =>
        told.Add("graph: " + message);

    private sealed class Runner(object value) : IPropertyEditorRunner
    {
        /// <summary>
        /// Returns the given value without showing any window.
        /// </summary>
        public object? Run() => value;
    }
}
