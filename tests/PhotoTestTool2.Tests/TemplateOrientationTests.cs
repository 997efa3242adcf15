/*
 * Each test builds its project with Tool: one saved PSD per orientation, named after it and opened
 * by a TestTool, with layers inserted through the tool and parsed before the test body runs. The
 * tests then call the export, copy, join or split job, with DialogAnswers returning fixed settings
 * from the dialog providers. They check the written files, the project's document paths and the
 * template reparsed from those files. The folder also holds StartPhotoshop's recent-files store
 * and is deleted in Dispose.
 */
using System.IO.Compression;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.IoC;
using PhotoTestTool2;
using PhotoTestTool2.Core;
using PhotoTestTool2.Project;
using PhotoTestTool2.Project.Xml;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.DataSavers;
using PhotoTestTool2.TemplateExport.OrientationManager;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SystemDialogs;
using TemplateDebugger.Core.ViewModel;
using static PhotoTestTool2.TemplateExport.TemplateOrientation;

// The template's ZIP export and the orientations' copy, join and split through the TestTool members frmMain calls, the
// dialogs' providers answering as the dialogs do, on documents of the Photoshop stand-in: a saved project with a vertical
// document (SQ 1, Logo and a hidden layer over its background) and a horizontal one (SQ 2).
[Collection("Photoshop")]
public sealed class TemplateOrientationTests : IDisposable
{
    /// <summary>
    /// Each test gets a new folder, which Dispose deletes with its contents.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    private readonly Photoshop.Application photoshop;
    private readonly Answers ui;

    public TemplateOrientationTests()
    {
        photoshop = ProjectTests.StartPhotoshop(folder);
        // The export's default answer path is t.zip in that folder, and Tool uses this ui unless
        // another Answers is passed.
        ui = new(Path.Combine(folder, "t.zip"));
    }

    [Theory]
    [InlineData(ZipExporter.PreviewGeneration.None)]
    [InlineData(ZipExporter.PreviewGeneration.UseFile)]
    [InlineData(ZipExporter.PreviewGeneration.UsePlaceholder)]
    public async Task Export_WritesAZip_ThatTheDebuggerLoads_WithTheDynamicMasks(ZipExporter.PreviewGeneration mode)
    {
        using var tool = Tool(Vertical);
        // SQ 1 is the region that the logo's masks refer to.
        var (region, logo) = (Layer<TemplateUserImageInfo>(tool, Vertical, "SQ 1"), Layer<TemplateLayerInfo>(tool, Vertical, "Logo"));
        // Two masks on the same region, the second inverted and added, so the debugger must show a
        // dynamic mask on the logo.
        logo.DynamicMask = new DynamicMaskApplyInfo
        {
            Masks = [new(region) { FilterType = DynamicMaskKind.skin }, new(region) { FilterType = DynamicMaskKind.Photo, InvertMask = true, MaksBlendMode = DynamicMaskInfo.MaskBlendModeEnum.Add }],
        };
        var photo = Path.Combine(folder, "photo.png");
        // A 120x160 image, so in UseFile mode the preview entry must be 120 wide.
        using (var image = new Image<Rgba32>(120, 160, Color.Lime))
            image.SaveAsPng(photo);
        // Queued as the file the export reads when it asks for a preview.
        ui.FilesToRead.Enqueue(photo);

        tool.ExportTemplateToZip(mode);

        var zip = Path.Combine(folder, "t.zip");
        using (var archive = ZipFile.OpenRead(zip))
        {
            Assert.NotNull(archive.GetEntry("resources/inserttemplate.xml"));
            var preview = archive.GetEntry(ZipExporter.PreviewFileName);
            // None expects no preview entry, and the placeholder mode expects the image under
            // Data/previewsStubs.
            var expected = mode == ZipExporter.PreviewGeneration.UseFile ? photo
                : mode == ZipExporter.PreviewGeneration.UsePlaceholder ? FileResourcesPathResolver.Resolve("Data", "previewsStubs", "preview.jpg") : null;
            using var stream = preview?.Open();
            // Widths are compared through Image.Identify, with null on both sides when no preview
            // is expected.
            Assert.Equal(expected == null ? null : (int?)Image.Identify(expected).Width, stream == null ? null : Image.Identify(stream).Width);
        }

        // The view model needs MvvmCross's IoC, with a main-thread dispatcher registered, before
        // it is built.
        MvxIoCProvider.Initialize();
        Mvx.IoCProvider!.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxMainThreadAsyncDispatcher());
        var dialogs = new Answers();
        // Queued in the order the two commands below read them: the photo for LoadImages, then the
        // zip.
        dialogs.FilesToRead.Enqueue(photo);
        dialogs.FilesToRead.Enqueue(zip);
        var debugger = new TemplateDebuggerViewModel(dialogs, new IOLib.WinResolver(), null!, dialogs);
        try
        {
            debugger.LoadImagesCommand.Execute(null);
            debugger.LoadTemplateZipCommand.Execute(null);

            // No message means the zip loaded, and the steps then include detections and the mask
            // items for layer ids 0 and 1.
            Assert.Empty(dialogs.Messages);
            Assert.Contains("Detections", debugger.Steps.Select(x => x.Name));
            Assert.Contains("Выходная маска", debugger.Steps.Single(x => x.Name == "Область вписывания id=0").Items.Select(x => x.Name));
            Assert.Contains("Динамическая маска", debugger.Steps.Single(x => x.Name == "Графический слой id=1").Items.Select(x => x.Name));
        }
        finally
        {
            // The view model is disposed even when an assertion fails.
            await debugger.DisposeAsync();
        }
    }

    /// <summary>
    /// UseFile with nothing queued has no preview to take, so no path is asked, while
    /// UsePlaceholder asks once and gets none.
    /// </summary>
    [Theory]
    [InlineData(ZipExporter.PreviewGeneration.UseFile, "t.zip", 0)]     // no preview picked: no path asked
    [InlineData(ZipExporter.PreviewGeneration.UsePlaceholder, null, 1)] // no path given
    public void Export_Unanswered_WritesNothing(ZipExporter.PreviewGeneration mode, string? zip, int pathsAsked)
    {
        var answers = new Answers(zip == null ? null : Path.Combine(folder, zip));
        using var tool = Tool([Vertical], answers);

        tool.ExportTemplateToZip(mode);

        // No zip and no message: an unanswered dialog is not an error.
        Assert.Empty(Directory.GetFiles(folder, "*.zip"));
        Assert.Equal(pathsAsked, answers.FilesAsked);
        Assert.Empty(answers.Messages);
    }

    [Fact]
    public void Copy_VerticalToHorizontal_IntoANewDocument_SkipsTheHiddenLayer_AndAddsTheDocument()
    {
        using var tool = Tool(Vertical);
        // The target document's path is given, so a new file is made.
        var path = Path.Combine(folder, "p_horizontal.psd");

        var result = tool.CopyTemplateOrientation(new DialogAnswers(copy: new(UserResponse.OK,
            new CopySettings { Source = Vertical, Target = Horizontal, NewDocument = true, NewDocumentPath = path })));

        Assert.Equal(new SplitJoinResult(true, true), result);
        Assert.Equal((path, path), (tool.Project.Documents.Single(x => x.Orientation == Horizontal).Path, tool.Template!.Documents[Horizontal]));
        var copy = photoshop.Open(path);
        // The copy takes the horizontal size, 1600x1200.
        Assert.Equal((1600, 1200), ((int)copy.Width, (int)copy.Height));
        // Hidden is missing because only visible layers are copied.
        Assert.Equal(["Logo", "SQ 1", "Background"], copy.Layers.Cast<Photoshop.Layer>().Select(x => x.Name));
        tool.Template = null;
        // Reparsing from the files shows that the copy was written to disk.
        Assert.True(tool.ParsePSD(true, true, false, null!, 0).Succeded);
        Assert.Contains("SQ 1", tool.Template!.GetLayers(0, Horizontal).Select(x => x.Name));
    }

    [Fact]
    public void Join_AtTheCanvasSize_RenamesTheSourcesToBak_AndTheLayersKeepTheirSettings()
    {
        using var tool = Tool(Vertical, Horizontal);
        var region = Layer<TemplateUserImageInfo>(tool, Vertical, "SQ 1");
        // ImageIndex 2 is saved into the project's layer settings, so it must survive the join.
        region.ImageIndex = 2;
        UserImageSaver.UpdateUserImageInfo(region, tool.Project);
        var sources = tool.Project.Documents.Select(x => x.Path).ToList();
        var joined = Path.Combine(folder, "j.psd");

        // Move renames each source to its name plus .bak, as the next assertion checks.
        var result = tool.JoinTemplateOrientations(new DialogAnswers(join: new(UserResponse.OK, new System.Drawing.Size(1700, 1600), joined, SourceFilesActions.Move)));

        Assert.Equal(new SplitJoinResult(true, true), result);
        Assert.All(sources, x => Assert.Equal((false, true), (File.Exists(x), File.Exists(x + ".bak"))));
        Assert.All(tool.Project.Documents.Select(x => x.Path).Concat(tool.Template!.Documents.Values), x => Assert.Equal(joined, x));
        var document = photoshop.Open(joined);
        Assert.Equal((1700, 1600), ((int)document.Width, (int)document.Height));
        // The joined document holds one top-level entry per orientation, named after it.
        Assert.Equal(["Horizontal", "Vertical"], document.Layers.Cast<Photoshop.Layer>().Select(x => x.Name));
        tool.Template = null;
        Assert.True(tool.ParsePSD(true, true, false, null!, 0).Succeded);
        Assert.Equal(2, Layer<TemplateUserImageInfo>(tool, Vertical, "SQ 1").ImageIndex);
        Assert.Equal(["Background", "SQ 2"], tool.Template!.GetLayers(0, Horizontal).Select(x => x.Name));
    }

    [Fact]
    public void Split_AJoinedDocument_MakesOnePerOrientation_OfItsSize_AndKeepsTheSource()
    {
        using var tool = Tool(Vertical, Horizontal);
        var joined = Path.Combine(folder, "j.psd");
        // Joined with Copy at 1600x1600, so the sources stay, then reparsed so the template reads
        // the joined file.
        tool.JoinTemplateOrientations(new DialogAnswers(join: new(UserResponse.OK, new System.Drawing.Size(1600, 1600), joined, SourceFilesActions.Copy)));
        tool.Template = null;
        tool.ParsePSD(true, true, false, null!, 0);
        var paths = new Dictionary<TemplateOrientation, string> { [Vertical] = Path.Combine(folder, "v2.psd"), [Horizontal] = Path.Combine(folder, "h2.psd") };

        var result = tool.SplitTemplateDocuments(new DialogAnswers(split: new(UserResponse.OK, paths, SourceFilesActions.Copy)));

        Assert.Equal(new SplitJoinResult(true, true), result);
        // Copy keeps the joined source file.
        Assert.True(File.Exists(joined));
        Assert.Equal(paths.OrderBy(x => x.Key), tool.Project.Documents.ToDictionary(x => x.Orientation, x => x.Path).OrderBy(x => x.Key));
        tool.Template = null;
        Assert.True(tool.ParsePSD(true, true, false, null!, 0).Succeded);
        var orientations = tool.Template!.Frames[0].orientations;
        // Each split document takes its orientation's size back: 1200x1600 and 1600x1200.
        Assert.Equal([(1200, 1600), (1600, 1200)], new[] { Vertical, Horizontal }.Select(x => (orientations[x].Width, orientations[x].Height)));
        Assert.Equal(["Background", "SQ 1", "Logo"], tool.Template.GetLayers(0, Vertical).Select(x => x.Name));
    }

    [Theory]
    [InlineData("copy", false)]
    [InlineData("join", false)]
    [InlineData("split", false)]
    [InlineData("join", true)] // OK, into a folder that does not exist: the error is told
    public void ACancelledDialog_OrAFailure_ChangesNothing(string job, bool ok)
    {
        using var tool = Tool(Vertical, Horizontal);
        var documents = tool.Project.Documents.Select(x => x.Path).ToList();
        // The files are listed beforehand to show that none were made, moved or deleted.
        var files = Directory.GetFiles(folder);
        // The missing subfolder is never made, so an OK join into it fails.
        var (response, target) = (ok ? UserResponse.OK : UserResponse.Cancel, Path.Combine(folder, "missing", "x.psd"));

        // Copy on Cancel gets no settings at all, while join and split ask to delete the sources,
        // which must not happen.
        var result = job switch
        {
            "copy" => tool.CopyTemplateOrientation(new DialogAnswers(copy: new(response, null!))),
            "join" => tool.JoinTemplateOrientations(new DialogAnswers(join: new(response, new System.Drawing.Size(1600, 1600), target, SourceFilesActions.Delete))),
            _ => tool.SplitTemplateDocuments(new DialogAnswers(split: new(response, new Dictionary<TemplateOrientation, string> { [Vertical] = target }, SourceFilesActions.Delete))),
        };

        Assert.Equal(new SplitJoinResult(false, false), result);
        Assert.Equal(documents, tool.Project.Documents.Select(x => x.Path));
        Assert.Equal(files, Directory.GetFiles(folder));
        // Only the failed OK join tells the user anything; a cancel is silent.
        Assert.Equal(ok ? 1 : 0, ui.Messages.Count);
    }

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// The project open in a tool answering with <paramref name="answers"/>: a document per orientation, the vertical one
    /// with SQ 1, Logo and a hidden layer, the horizontal one with SQ 2; parsed.
    /// </summary>
    private TestTool Tool(params TemplateOrientation[] orientations) => Tool(orientations, ui);

    private TestTool Tool(TemplateOrientation[] orientations, Answers answers)
    {
        var project = new Ptt2Project();
        foreach (var orientation in orientations)
        {
            // Files are named after the orientation value: for example, Vertical.psd at 1200x1600
            // and Horizontal.psd at 1600x1200.
            var path = Path.Combine(folder, orientation + ".psd");
            var (width, height) = orientation == Vertical ? (1200, 1600) : (1600, 1200);
            photoshop.Documents.Add(width, height).SaveAs(path);
            project.Documents.Add(new Document { Orientation = orientation, Path = path });
        }
        // Saved first, because OpenProject reads the project from the file.
        project.Save(Path.Combine(folder, "p.pttp2"));
        var tool = new TestTool(answers, null!);
        tool.OpenProject(project.FilePath);
        // Layers are inserted into the active Photoshop document, so Vertical.psd is opened first.
        photoshop.Open(Path.Combine(folder, "Vertical.psd"));
        tool.InsertFrameLayer("SQ 1");
        tool.InsertGraphicLayer("Logo");
        // Hidden goes in last, so it is the active layer that the next line hides before saving.
        tool.InsertGraphicLayer("Hidden");
        ((Photoshop.Layer)photoshop.ActiveDocument.ActiveLayer).Visible = false;
        photoshop.ActiveDocument.Save();
        // A second orientation is taken to be Horizontal.psd, which gets SQ 2.
        if (orientations.Length > 1)
        {
            photoshop.Open(Path.Combine(folder, "Horizontal.psd"));
            tool.InsertFrameLayer("SQ 2");
        }
        // Parsing must succeed so that each test starts with a template.
        Assert.True(tool.ParsePSD(true, true, false, null!, 0).Succeded);
        return tool;
    }

    /// <summary>
    /// Single throws unless exactly one layer of that type in frame 0 has the name.
    /// </summary>
    private static T Layer<T>(TestTool tool, TemplateOrientation orientation, string name) where T : TemplateLayerInfoBase =>
        tool.Template!.GetLayers(0, orientation).OfType<T>().Single(x => x.Name == name);

    /// <summary>The orientation dialogs' answers, as frmMain's providers give them.</summary>
    private sealed class DialogAnswers(CopyOrientationSettings? copy = null, JoinOrientationSettings? join = null, SplitOrientationSettings? split = null)
        : ICopyOrientationSettingsProvider, IJoinOrientationSettingsProvider, ISplitOrientationSettingsProvider
    {
        /// <summary>
        /// Each provider returns what was passed in, and settings that were not given come back
        /// null.
        /// </summary>
        public CopyOrientationSettings GetSettings(TemplateInfo templateInfo, string projectName) => copy!;
        public JoinOrientationSettings GetSettings(Ptt2Project project, TemplateInfo template) => join!;
        public SplitOrientationSettings GetSettings(TemplateInfo template) => split!;
    }
}
