/*
 * Drives TestTool's project jobs against the Photoshop application borrowed through PsAppStore:
 * creating a project from new or open documents, opening one directly, from the main window, from
 * the greetings list or by a drop, editing it, saving it elsewhere and restoring a missing
 * document. It also covers the rules of the new- and edit-project dialogs' helpers. Each test gets
 * its own temporary folder with a "moved" subfolder, and a fresh application from StartPhotoshop.
 * SavedProject writes the two-document project most tests open, and MainWindow builds frmMain the
 * way the program composes it. Answers objects and the small private IEditProjectUI and
 * parent-window classes supply the dialog answers.
 */
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Autofac;
using PhotoshopInterop.Windows;
using PhotoTestTool2;
using PhotoTestTool2.Core;
using PhotoTestTool2.CustomUI;
using PhotoTestTool2.Project;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.DataSavers;
using SystemDialogs;
using SystemDialogs.Tests;

// The project jobs as frmMain joins them: TestTool, its dialogs and helpers, with the Photoshop stand-in.
[Collection("Photoshop")]
public class ProjectTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder under a new
    /// GUID name.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly Photoshop.Application photoshop;

    public ProjectTests()
    {
        // Runs before every test body, so RecentFiles already points into this folder and the tool
        // borrows the same application the assertions read.
        photoshop = StartPhotoshop(folder);
        // The save-as and missing-document tests put files in the moved subfolder.
        Directory.CreateDirectory(Path.Combine(folder, "moved"));
    }

    /// <summary>
    /// GA's screen provider set as Program sets it, the recent files kept in the new test <paramref name="folder"/>, and a new
    /// Photoshop stand-in, the one the program borrows.
    /// </summary>
    internal static Photoshop.Application StartPhotoshop(string folder)
    {
        // TemplateOrientationTests also calls this, passing its own folder.
        PhotoTestTool2.GoogleAnalytics.PlatformInfoProvider.CustomScreenInfoProvider = new CoreUI.GoogleAnalytics.WinFormsScreenInfoProvider();
        RecentFiles.StorePath = Path.Combine(folder, "recent.txt");
        Directory.CreateDirectory(folder);
        // The built container is not kept, and nothing here resolves from it.
        new ContainerBuilder().UseWindowsPhotoshopInterop().Build();
        // Clears PsAppStore's private static application field, so the borrow below starts a new
        // application instead of handing back one from an earlier test.
        typeof(PsAppStore).GetField("application", BindingFlags.Static | BindingFlags.NonPublic)!.SetValue(null, null);
        Photoshop.Application? started = null;
        // started is set only inside the callback, so if BorrowApplication did not call it before
        // returning, null would be returned.
        PsAppStore.BorrowApplication(true, x => started = x);
        return started!;
    }

    /// <summary>
    /// Worked cases: universal gives one 1600x1600 p.psd. Vertical plus horizontal gives a
    /// 1200x1600 first document, written as two files with _vertical and _horizontal suffixes when
    /// separate, and otherwise as one p.psd holding both.
    /// </summary>
    [Theory]
    [InlineData(TemplateOrientation.Universal, false, new[] { "p.psd" }, 1600, 1600)]
    [InlineData(TemplateOrientation.Vertical | TemplateOrientation.Horizontal, true, new[] { "p_vertical.psd", "p_horizontal.psd" }, 1200, 1600)]
    [InlineData(TemplateOrientation.Vertical | TemplateOrientation.Horizontal, false, new[] { "p.psd" }, 1200, 1600)]
    public void Create_WithNewDocuments_WritesProjectAndDocuments_AndMakesItCurrent(TemplateOrientation orientations, bool separate, string[] documents, int width, int height)
    {
        // Answers hands back this path whenever a file path is asked, so the project is written as
        // p.pttp2 in the test folder.
        var ui = new Answers(Path.Combine(folder, "p.pttp2"));
        // The second argument takes the restore-documents window used in the missing-document
        // test, which this test never needs.
        using var tool = new TestTool(ui, null!);
        // With UseNewPSD set and no rows, the helper asks for the path, and its result carries
        // that path into the creation options.
        var ok = new NewProjectDlgHelper(tool, ui).OkButtonAction(new() { UseNewPSD = true, Documents = [], Subsizes = new HashSet<int>() });
        var options = new ProjectCreationOptions { Path = ok.Path, Type = ProjectType.Face, Orientations = orientations, MultipleNewDocuments = separate };

        var created = false;
        // created is set only inside the callback, so it stays false if ExecuteWithPsApplication
        // does not run it.
        tool.ExecuteWithPsApplication(x => created = tool.CreateProject(x, options));

        Assert.True(created);
        Assert.Equal(ok.Path, tool.Project.FilePath);
        Assert.Equal(ok.Path, RecentFiles.GetEntries().First().path);
        // Loading the written file checks that the type reached disk, not only the in-memory
        // project.
        Assert.Equal(ProjectType.Face, Ptt2Project.Load(ok.Path).Type);
        // Distinct is needed because, with one shared p.psd, both project documents carry the same
        // path.
        Assert.Equal(documents.Select(x => Path.Combine(folder, x)), tool.Project.Documents.Select(x => x.Path).Distinct());
        Assert.All(documents, x => Assert.True(File.Exists(Path.Combine(folder, x))));
        // There are two entries even when both orientations share one file, because the count is
        // per orientation, not per file.
        Assert.Equal(orientations == TemplateOrientation.Universal ? 1 : 2, tool.Project.Documents.Count);
        var first = photoshop.Documents.Cast<Photoshop.Document>().First();
        // Only the first document's size is checked: 1600x1600 for universal and 1200x1600
        // otherwise.
        Assert.Equal((width, height), ((int)first.Width, (int)first.Height));
        // Only the ending of the title is checked, which must be the project file name.
        Assert.EndsWith("p.pttp2", tool.GenerateMainWindowName("2"));
    }

    [Fact]
    public void Create_FromADocumentOpenInPhotoshop_TakesItForTheOrientationOfItsProportion()
    {
        // The 900x1600 document is saved, so it has a path the helper can offer.
        var psd = Path.Combine(folder, "open.psd");
        photoshop.Documents.Add(900, 1600).SaveAs(psd);
        photoshop.Documents.Add(800, 800); // not saved: not offered
        var ui = new Answers(Path.Combine(folder, "p.pttp2"));
        using var tool = new TestTool(ui, null!);
        var helper = new NewProjectDlgHelper(tool, ui);
        // The rows are the helper's own list, so the test selects exactly what the dialog would
        // show.
        var rows = new BindingList<DisplayedDocInfo>(helper.GetDocumentsList());
        // The subsize 800 must come back in ok.Subsizes, which feeds options.Subsizes below.
        var ok = helper.OkButtonAction(new() { Documents = rows, UseSubsizes = true, Subsizes = new HashSet<int> { 800 } });
        var options = new ProjectCreationOptions { Path = ok.Path, Orientations = TemplateOrientation.Universal, SubsizesEnabled = true };
        // Each selected row becomes an orientation-to-path entry of ExistingDocuments.
        foreach (var (orientation, path) in helper.GetSelectedDocuments(rows))
            options.ExistingDocuments.Add(orientation, path);
        options.Subsizes.UnionWith(ok.Subsizes);

        tool.ExecuteWithPsApplication(x => Assert.True(tool.CreateProject(x, options)));

        var document = Assert.Single(tool.Project.Documents);
        // 900x1600 is 9:16, and the document is typed STORIES rather than VERTICAL while keeping
        // the path it already had.
        Assert.Equal((Document.TYPE.STORIES, psd), (document.Type, document.Path));
        Assert.Equal([800], tool.Project.Subsizes);
        // No new PSD is written: apart from the recent-files store, the folder holds only the open
        // document and the project.
        Assert.Equal(["open.psd", "p.pttp2"], Directory.GetFiles(folder).Select(Path.GetFileName).Where(x => x != "recent.txt").OrderBy(x => x));
    }

    [Fact]
    public void Open_AProjectHoldingATemplate_InTheMainWindow_OpensItsDocumentAndTemplate()
    {
        var path = SavedProject();

        var template = Ui.Run(() =>
        {
            // MainWindow turns the greetings form off, so the project is opened directly.
            using var form = MainWindow();
            Assert.True(form.Tool.OpenProject(path));
            // Lets queued window messages run before the template is read.
            Application.DoEvents();
            var opened = form.Tool.Template;
            form.Close();
            return opened;
        }, _ => { });

        // The template lists v.psd and then h.psd, the order in which SavedProject added them.
        Assert.Equal(["v.psd", "h.psd"], template!.Documents.Values.Select(Path.GetFileName));
        // h.psd, the last opened, is the active document, and both documents are open.
        Assert.Equal(Path.Combine(folder, "h.psd"), photoshop.ActiveDocument.FullName);
        Assert.Equal(2, photoshop.Documents.Count);
    }

    [Fact]
    public void Open_AnAnimatedProject_FromTheGreetingsRecentList_ListsItsLayers()
    {
        var path = SavedProject(x =>
        {
            x.IsAnimated = true;
            x.Template.Frames[0].OrientationsXml[0].Orientation = TemplateOrientation.Horizontal;
            x.Template.Documents.Remove(TemplateOrientation.Vertical);
        });

        // The dialog handler posts OnOpenRecent with the project path, so the open runs after the
        // greetings dialog is up. The layer list then holds the template's two layers, frame and
        // SQ.
        var listed = Ui.Run(() =>
        {
            using var form = MainWindow();
            // Set after MainWindow, which turns the greetings form off, so the call below shows
            // it.
            Settings.Default.DoNotShowGreetingsForm = false;
            FilterEditorTests.Invoke(form, "ShowGreetingsFormIfNeeded");
            var listed = FilterEditorTests.Field<ListView>(form, "lstLayers").Items.Count;
            form.Close();
            return listed;
        }, dialog => dialog.BeginInvoke(() => FilterEditorTests.Invoke(dialog, "OnOpenRecent", path)));

        Assert.Equal(2, listed);
    }

    [Fact]
    public void Drop_OfAProjectFile_OnTheMainWindow_OpensIt()
    {
        var path = SavedProject();
        // A FileDrop holding one path, whose Effect starts at None.
        var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);

        var opened = Ui.Run(() =>
        {
            using var form = MainWindow();
            // DragEnter runs first because it sets the effect, which the assertion below expects
            // to be Copy.
            FilterEditorTests.Invoke(form, "frmMain_DragEnter", form, drop);
            FilterEditorTests.Invoke(form, "frmMain_DragDrop", form, drop);
            var opened = form.Tool.Project.FilePath;
            form.Close();
            return opened;
        }, _ => { });

        Assert.Equal(DragDropEffects.Copy, drop.Effect);
        Assert.Equal(path, opened);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Edit_ShowsTheProjectsOwnSettings_AndAChangeSurvivesSaveAndReopening(bool changeTransparency)
    {
        var path = SavedProject(x =>
        {
            x.SupportsTransparency = true;
            x.AutoResizeEnabled = true;
            x.AutoResizeMinSize = 700;
            x.UseGlobalPalette = true;
            x.GlobalPaletteFrameIndex = 2;
            x.Detectors.Add(new DetectorSettings(DynamicMaskKind.hair, "2.1"));
        });
        var ui = new Answers();
        using var tool = new TestTool(ui, null!);
        // The failure message joins whatever the tool told the user, to explain a failed open.
        Assert.True(tool.OpenProject(path), string.Join("|", ui.Messages));

        var result = Ui.Run(() =>
        {
            using var dialog = new EditProjectDlg(tool, tool.Project, tool.Template);
            return tool.EditProject(dialog);
        }, dialog =>
        {
            // Only the transparency box is touched, so OK closes the dialog with everything else
            // as loaded.
            if (changeTransparency)
                ((CheckBox)dialog.Controls.Find("chkTransparency", true)[0]).Checked = false;
            ((Button)dialog.Controls.Find("buttonOk", true)[0]).PerformClick();
        });
        // Saving after the dialog writes the edited project back to the same path.
        Assert.True(tool.SaveProject(SaveMode.Save));

        // The result's third value follows whether transparency was changed, while the first two
        // are true and false in both cases.
        Assert.Equal(new IEditProjectUI.EditProjectResult(true, false, changeTransparency), result);
        var reopened = Ptt2Project.Load(path);
        Assert.Equal(!changeTransparency, reopened.SupportsTransparency);
        Assert.Equal((true, 700, true, 2), (reopened.AutoResizeEnabled, reopened.AutoResizeMinSize, reopened.UseGlobalPalette, reopened.GlobalPaletteFrameIndex));
        Assert.Equal("2.1", reopened.GetDetectorSettings(DynamicMaskKind.hair).Version);
    }

    [Fact]
    public void Edit_PreprocessRules_AddTickAndFill_AndOk_KeepsTheRuleInTheProject_ThroughAnErrorBox()
    {
        var path = SavedProject();
        using var tool = new TestTool(new Answers(), null!);
        tool.OpenProject(path);
        // rulesShown and errorBox record how far the dialog sequence has gone, and the handler's
        // branches key on them.
        var rulesShown = false;
        Form? errorBox = null;
        var fieldsEnabled = new List<bool>();
        // Set and Enabled reach a dialog's private controls by field name.
        void Set<T>(Form dialog, string name, Action<T> set) where T : Control => set(FilterEditorTests.Field<T>(dialog, name));
        bool Enabled(Form dialog, string name) => FilterEditorTests.Field<Control>(dialog, name).Enabled;

        Ui.Run(() =>
        {
            using var dialog = new EditProjectDlg(tool, tool.Project, tool.Template);
            return tool.EditProject(dialog);
        }, dialog =>
        {
            // The branches follow the order in which dialogs come in: the edit dialog, then the
            // rules editor, the error box raised by its first OK, the editor again, and finally
            // the edit dialog.
            if (dialog is CoreUI.PreprocessRulesEditor && !rulesShown)
            {
                rulesShown = true;
                // Adds a rule, then picks the load source, an exact size and swapping, each of
                // which should enable its own field.
                FilterEditorTests.Invoke(dialog, "btnAdd_Click", dialog, EventArgs.Empty);
                Set<RadioButton>(dialog, "radioSrcLoadSrc", x => x.Checked = true);
                Set<RadioButton>(dialog, "radioSizeExact", x => x.Checked = true);
                Set<CheckBox>(dialog, "chkSwap", x => x.Checked = true);
                // All three fields must be enabled now that their options are picked.
                fieldsEnabled.AddRange([Enabled(dialog, "txtLoadSrc"), Enabled(dialog, "updownWidthExact"), Enabled(dialog, "updownSwapOrder")]);
                Set<NumericUpDown>(dialog, "updownWidthExact", x => x.Value = 640);
                Set<NumericUpDown>(dialog, "updownSwapOrder", x => x.Value = 2);
                // Unticking swap must disable the swap order field, and it is ticked again so the
                // rule keeps SwapOrder 2.
                Set<CheckBox>(dialog, "chkSwap", x => x.Checked = false);
                fieldsEnabled.Add(!Enabled(dialog, "updownSwapOrder"));
                Set<CheckBox>(dialog, "chkSwap", x => x.Checked = true);
                dialog.BeginInvoke(() => FilterEditorTests.Click(dialog, "btnOk")); // no path yet: an error box
            }
            else if (dialog is CoreUI.PreprocessRulesEditor)
            {
                // Until the error box has been seen, the editor is left as it is.
                if (errorBox == null)
                    return;
                // With a load path set, the second OK passes.
                Set<TextBox>(dialog, "txtLoadSrc", x => x.Text = "shared/bg.jpg");
                FilterEditorTests.Click(dialog, "btnOk");
            }
            else if (rulesShown && errorBox == null)
            {
                // The first other dialog after the rules editor opened is the error box, which is
                // kept for the assertion and closed.
                errorBox = dialog;
                dialog.Close();
            }
            else if (rulesShown)
                FilterEditorTests.Click(dialog, "buttonOk");
            else // its button is on a tab not shown
                dialog.BeginInvoke(() => FilterEditorTests.Invoke(dialog, "btnPreprocessEditor_Click", dialog, EventArgs.Empty));
        });
        Assert.True(tool.SaveProject(SaveMode.Save));

        Assert.Equal([true, true, true, true], fieldsEnabled);
        Assert.NotNull(errorBox);
        var rule = Assert.Single(Ptt2Project.Load(path).Preprocess.Rules);
        // The rule keeps the load path, the size string built from width 640, and swap order 2.
        Assert.Equal(("shared/bg.jpg", "640x100:stretch", 2), (rule.Load, rule.SetSize, rule.SwapOrder));
    }

    [Fact]
    public void SaveAs_WritesTheProjectAndItsDocumentsToTheNewFolder()
    {
        var path = SavedProject();
        // The target is inside the moved subfolder, so the documents must follow the project
        // there.
        var newPath = Path.Combine(folder, "moved", "q.pttp2");
        var ui = new Answers(newPath);
        using var tool = new TestTool(ui, null!);
        tool.OpenProject(path);

        Assert.True(tool.SaveProject(SaveMode.SaveAs));

        Assert.Equal(newPath, tool.Project.FilePath);
        var saved = Ptt2Project.Load(newPath);
        // The documents keep their file names but take the new folder, vertical first and then
        // horizontal.
        Assert.Equal([Path.Combine(folder, "moved", "v.psd"), Path.Combine(folder, "moved", "h.psd")], saved.Documents.Select(x => x.Path));
        // The template's document map is updated to the same new paths.
        Assert.Equal(saved.Documents.Select(x => x.Path), saved.Template.Documents.Values);
        Assert.All(saved.Documents, x => Assert.True(File.Exists(x.Path)));
    }

    [Theory]
    [InlineData("ContinueWithPsd", true)]
    [InlineData("ContinueWithoutPsd", true)]
    [InlineData("buttonCancel", false)]
    public void Open_WithAMissingDocument_AsksForIt_InTheRestoreForm(string button, bool opened)
    {
        var path = SavedProject();
        // v.psd is moved away, so opening finds the vertical document missing and shows the
        // restore form.
        var moved = Path.Combine(folder, "moved", "v.psd");
        File.Move(Path.Combine(folder, "v.psd"), moved);
        // NoWindow gives the restore form no parent window.
        using var tool = new TestTool(new Answers(), new RestoreDocumentsWin(new NoWindow()));

        // The handler points the vertical document at its new place, then presses the button under
        // test.
        Assert.Equal(opened, Ui.Run(() => tool.OpenProject(path), dialog =>
        {
            ((RestoreDocumentsForm)dialog).TrySetNewPath(moved, Document.TYPE.VERTICAL);
            ((Button)dialog.Controls.Find(button, true)[0]).PerformClick();
        }));

        // Cancel leaves the temporary project and no template, while either continue button opens
        // the project.
        Assert.Equal(opened, !tool.Project.IsTemporary);
        Assert.Equal(opened, tool.Template != null);
        // Only ContinueWithPsd opens the documents in Photoshop, and it opens both.
        Assert.Equal(button == "ContinueWithPsd" ? 2 : 0, photoshop.Documents.Count);
        if (button == "ContinueWithPsd")
            Assert.Equal([moved, moved], [tool.Project.Documents[0].Path, tool.Template!.Documents[TemplateOrientation.Vertical]]);
    }

    [Fact]
    public void LayerSettings_WrittenByTheDataSavers_AreKeptOnePerLayerId_AndReadBack()
    {
        var path = SavedProject();
        using var tool = new TestTool(new Answers(), null!);
        tool.OpenProject(path);
        // Layer 1 of the vertical orientation is SQ, with persistent id 8; layer 0 is frame, with
        // id 7.
        var face = (TemplateUserImageInfo)tool.Template!.GetLayers(0, TemplateOrientation.Vertical)[1];

        // SQ is saved twice, with ImageIndex 1 and then 2, and both saves land on the same entry
        // for id 8.
        face.ImageIndex = 1;
        UserImageSaver.UpdateUserImageInfo(face, tool.Project);
        face.ImageIndex = 2;
        ProjectMethodSaver.UpdateMethodsInfo(face, tool.Project);
        GraphicLayerSaver.UpdateGraphicLayerInfo((TemplateLayerInfo)tool.Template.GetLayers(0, TemplateOrientation.Vertical)[0], tool.Project);
        Assert.True(tool.IsProjectChanged);
        tool.SaveProject(SaveMode.Save);

        var kept = Ptt2Project.Load(path).LayerSettings;
        // There are two entries, not three: SQ's entry for id 8 stays first, followed by frame's
        // for id 7.
        Assert.Equal([8ul, 7ul], kept.Select(x => x.LayerPersistentId!.Value));
        // The later save, with ImageIndex 2, is the one kept.
        Assert.Equal(2, Assert.IsType<TemplateUserImageInfo>(kept[0]).ImageIndex);
    }

    /// <summary>
    /// Worked cases: no rows, a repeated vertical, and universal with square are refused, while
    /// vertical, NONE and square pass.
    /// </summary>
    [Theory]
    [InlineData(new TemplateOrientation[0], "ProjectDlgNoDocumentChosen")]
    [InlineData(new[] { TemplateOrientation.Vertical, TemplateOrientation.Vertical }, "ProjectDlgOrientationRepeatedFmt")]
    [InlineData(new[] { TemplateOrientation.Universal, TemplateOrientation.Square }, "ProjectDlgUniversalWithOthers")]
    [InlineData(new[] { TemplateOrientation.Vertical, TemplateOrientation.NONE, TemplateOrientation.Square }, null)]
    public void NewProjectOk_RefusesWrongOrientations_ElseAsksThePath(TemplateOrientation[] orientations, string? refusal)
    {
        var ui = new Answers(Path.Combine(folder, "p.pttp2"));
        using var tool = new TestTool(ui, null!);
        // Each row gets a path by its position, such as 0.psd and 1.psd.
        var rows = new BindingList<DisplayedDocInfo>(orientations.Select((x, i) => new DisplayedDocInfo { Path = i + ".psd", Orientation = x }).ToList());

        var status = new NewProjectDlgHelper(tool, ui).OkButtonAction(new() { Documents = rows, Subsizes = new HashSet<int>() });

        Assert.Equal(refusal == null, status.Success);
        // The path is asked only when the rows are accepted.
        Assert.Equal(refusal == null ? 1 : 0, ui.FilesAsked);
        // The resource text is compared up to its first brace, because formatted messages fill
        // their arguments in from there.
        if (refusal != null)
            Assert.StartsWith(StringResources.ResourceManager.GetString(refusal)!.Split('{')[0], Assert.Single(ui.Messages));
    }

    /// <summary>
    /// 1600 halves to 800, 400 and 200, while half of 300 is 150, which is below 200, so 300 gives
    /// none.
    /// </summary>
    [Theory]
    [InlineData(1600, new[] { 800, 400, 200 })]
    [InlineData(300, new int[0])]
    public void SubsizeDefaults_AreTheHalvesDownTo200(int dimension, int[] expected) =>
        Assert.Equal(expected, SubsizesEditorHelper.MakeDefaults(dimension));

    /// <summary>
    /// 250 is not a multiple of 100 and gets an error, while 300 is and gets none.
    /// </summary>
    [Theory]
    [InlineData(250, true)]
    [InlineData(300, false)]
    public void AutoResizeValue_OffTheStepsOf100_ShowsAnError(int value, bool error)
    {
        using var box = new NumericUpDown { Minimum = 200, Maximum = 10000 };
        using var errors = new ErrorProvider();
        // The validation is attached before the value is set, and the assertion relies on setting
        // Value to run it.
        ProjectDlgCommons.AddAutoresizeValidation(box, errors);

        box.Value = value;

        Assert.Equal(error, errors.GetError(box).Length > 0);
    }

    /// <summary>
    /// Cases: turning animation off and keeping frame 1 succeeds, while refusing to turn it off, or
    /// naming no frame, keeps the dialog open.
    /// </summary>
    [Theory]
    [InlineData(true, 1, true)]
    [InlineData(false, 1, false)]
    [InlineData(true, null, false)]
    public void TurningAnimationOff_KeepsTheFrameTheUserNames_OrKeepsTheDialogOpen(bool disable, int? frame, bool success)
    {
        var project = new Ptt2Project { IsAnimated = true };
        // Three distinct frame objects, so the kept one can be told apart by reference.
        var frames = Enumerable.Range(0, 3).Select(_ => new TemplateFrameInfo()).ToList();
        var template = new TemplateInfo { Frames = [.. frames] };
        using var tool = new TestTool(new Answers(), null!);
        var helper = new EditProjectDlgHelper(tool, project, template, new AnimationAnswers(disable, frame));
        bool update = false, invalid = false;

        var (ok, _) = helper.OkHandler(false, false, 0, AnimationResultType.Gif, false, ProjectType.Frame, [new DisplayedDocInfo { Path = "v.psd", Orientation = TemplateOrientation.Vertical }],
            false, false, new HashSet<int>(), false, false, 200, [], ref update, ref invalid);

        Assert.Equal(success, ok);
        Assert.Equal(success ? [frames[1]] : frames, template.Frames);
        // On success the template keeps only frames[1] and the project is no longer animated;
        // otherwise nothing changes.
        Assert.Equal(!success, project.IsAnimated);
    }

    /// <summary>A project in the test folder with two documents (vertical, horizontal) made by Photoshop and a template of two layers with their PNGs.</summary>
    private string SavedProject(Action<Ptt2Project>? setUp = null)
    {
        var project = new Ptt2Project { Type = ProjectType.Frame };
        var template = new TemplateInfo();
        // The vertical orientation holds frame, with persistent id 7, and SQ, with id 8, which the
        // layer-settings test relies on.
        var orientation = new TemplateOrientationInfo
        {
            Orientation = TemplateOrientation.Vertical,
            LayersXml = [new TemplateLayerInfo { Name = "frame", LayerPersistentId = 7 }, new TemplateUserImageInfo { Name = "SQ", LayerPersistentId = 8 }],
        };
        foreach (var layer in orientation.LayersXml)
        {
            // Each layer points at an 8x8 PNG named after it in the test folder.
            layer.LayerPngPath = Path.Combine(folder, layer.Name + ".png");
            using var image = new System.Drawing.Bitmap(8, 8);
            image.Save(layer.LayerPngPath, System.Drawing.Imaging.ImageFormat.Png);
        }
        template.Frames.Add(new TemplateFrameInfo { OrientationsXml = [orientation] });
        foreach (var (type, name) in new[] { (TemplateOrientation.Vertical, "v.psd"), (TemplateOrientation.Horizontal, "h.psd") })
        {
            // Each 100x100 document is saved and closed, so the Photoshop document counts asserted
            // later are only what the tool opened.
            var document = photoshop.Documents.Add(100, 100);
            document.SaveAs(Path.Combine(folder, name));
            document.Close();
            project.Documents.Add(new Document { Orientation = type, Path = Path.Combine(folder, name) });
            template.Documents[type] = Path.Combine(folder, name);
        }
        project.Template = template;
        // setUp runs before Save, so its changes are what the project file holds.
        setUp?.Invoke(project);
        var path = Path.Combine(folder, "project.pttp2");
        project.Save(path);
        return path;
    }

    /// <summary>The main window as Program composes and shows it (without the greetings form).</summary>
    internal static frmMain MainWindow()
    {
        // Keeps the greetings form from showing when the window loads.
        Settings.Default.DoNotShowGreetingsForm = true;
        var builder = new ContainerBuilder().UseCore().UseWindowsServices();
        builder.Register(_ => new frmMain([])).AsSelf();
        var form = builder.Build().Resolve<frmMain>();
        form.Show();
        // Lets the window's load and first messages run before the form is handed back.
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// Gives the restore form no parent window.
    /// </summary>
    private sealed class NoWindow : IParentWindowProviderWinForms
    {
        public IWin32Window? CurrentWindow => null;
    }

    /// <summary>
    /// Answers the edit dialog's questions with fixed values: OK and nothing to update, plus the
    /// given answers on turning animation off and on which frame to keep.
    /// </summary>
    private sealed class AnimationAnswers(bool disable, int? frame) : IEditProjectUI
    {
        public UserResponse ShowDialog() => UserResponse.OK;
        public bool ShouldUpdateTemplate => false;
        public bool TemplateIsInvalid => false;
        public bool AskToDisableAnimation() => disable;
        public int? AskUserForFrameIndexToKeep(int framesCount) => frame;
    }
}
