using System.Drawing;
using System.Windows.Forms;
using PhotoTestTool2;
using PhotoTestTool2.Core;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport;
using SixLabors.ImageSharp.PixelFormats;
using SystemDialogs.Tests;
using TemplateDebugger.Tests;
using static FilterEditorTests;
using ImageSharp = SixLabors.ImageSharp;

// Processing the test photos as frmMain joins it: a .pttp2 holding its template (a white basis, a blue frame layer, photo
// regions over it) and generated photos of one colour each, rendered by the worker stand-in (locally, or through ptBroker
// and the processing-server stand-in).
[Collection("Photoshop")]
public class ProcessingTests : IDisposable
{
    /// <summary>
    /// The colours expected back: blue for the frame layer, and one fill colour per photo.
    /// </summary>
    private static readonly Rgba32 Frame = new(0, 0, 255), Lime = new(0, 255, 0), Red = new(255, 0, 0);
    /// <summary>
    /// A new folder per test instance holds the project, the layer PNGs, the photos and the
    /// results; Dispose deletes it.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

    public ProcessingTests() => ProjectTests.StartPhotoshop(folder);

    public void Dispose() => Directory.Delete(folder, true);

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ProcessAll_RendersEachPhotoInTheFrame_AndARerunKeepsTheFirstAsPrevious(bool local)
    {
        var server = local ? null : BrokerServerStandIn.Start();
        try
        {
            // The same TestImageInfo is processed twice, so its paths after each run can be
            // compared.
            var (first, second, shown) = InMainWindow(Project(), [Photo("lime.png", Lime)], form =>
            {
                var photo = form.Tool.TestImages.Single();
                ProcessAll(form);
                var first = photo.ProcessedImagePath;
                ProcessAll(form);
                return (first, photo, Field<RadioButton>(form, "radioShowResult").Checked);
            }, local: local);

            Assert.True(shown);
            // The second run moves the first result to PreviousProcessedImagePath and writes a new
            // path.
            Assert.Equal(first, second.PreviousProcessedImagePath);
            Assert.NotEqual(first, second.ProcessedImagePath);
            // (100, 150) lies inside the region 40,60-160,240 and shows the photo; (10, 10) lies
            // outside it, where the blue frame covers the white basis.
            AssertPixels(second.ProcessedImagePath, (200, 300), (100, 150, Lime), (10, 10, Frame));
        }
        finally
        {
            server?.Kill();
        }
    }

    [Fact]
    public void AnAutoResizedTemplate_IsRenderedInThePhotosSize_ItsLayersInProportion()
    {
        var photo = InMainWindow(Project(autoResize: true), [Photo("small.png", Lime, 60, 80)], form =>
        {
            ProcessAll(form);
            return form.Tool.TestImages.Single();
        });

        // The template is rendered at the photo's 60 x 80 rather than 200 x 300, with layers
        // scaled: (10, 10) at 200 wide becomes (3, 3) at 60 wide, and (30, 40) is the centre.
        AssertPixels(photo.ProcessedImagePath, (60, 80), (30, 40, Lime), (3, 3, Frame));
    }

    [Fact]
    public void AFailingRender_ReachesTheErrorsWindow()
    {
        var errors = InMainWindow(Project(), [Photo("lime.png", Lime)], form =>
        {
            // The name follows Add's pattern, orientation plus persistent id: Vertical_2.png. It
            // is deleted after the project opened, so only the render fails.
            File.Delete(Path.Combine(folder, "Vertical_2.png")); // the frame layer's PNG
            ProcessAll(form);
            var window = Application.OpenForms.OfType<ProcessingErrorsForm>().Single();
            // The errors window's single text box must name the failing photo, and the photo must
            // be left needing a reload.
            return (window.Visible, Ui.All(window).OfType<TextBox>().Single().Text, form.Tool.TestImages.Single().ViewState);
        });

        Assert.True(errors.Visible);
        Assert.Contains("lime.png", errors.Text);
        Assert.Equal(TestImageInfo.State.RELOAD_REQUIRED, errors.ViewState);
    }

    [Fact]
    public void Cancel_EndsARun_AndWithoutARunIsRefused()
    {
        var (idle, cancelled, photo) = InMainWindow(Project(), [Photo("lime.png", Lime)], form =>
        {
            // With no run in progress, CancelProcessing answers false.
            var idle = form.Tool.CancelProcessing();
            Invoke(form, "btnProcessAll_Click", form, EventArgs.Empty);
            // Cancelling right after the start must disable the cancel button at once; the run is
            // then waited out.
            Invoke(form, "cancelButton_Click", form, EventArgs.Empty);
            var cancelled = !Field<Button>(form, "cancelButton").Enabled;
            WaitUntilFinished(form);
            return (idle, cancelled, form.Tool.TestImages.Single());
        });

        Assert.False(idle);
        Assert.True(cancelled);
        // A cancelled run leaves the photo with no result and in its default state.
        Assert.Null(photo.ProcessedImagePath);
        Assert.Equal(TestImageInfo.State.Default, photo.ViewState);
    }

    [Theory]
    [InlineData("none", null, ValidationResult.Failed, 0)]
    [InlineData("no region", false, ValidationResult.Failed, 1)]
    [InlineData("no region", true, ValidationResult.ContinueWithErrors, 1)]
    [InlineData("rasterization", true, ValidationResult.ContinueWithErrors, 1)]
    [InlineData("clean", null, ValidationResult.OK, 0)]
    public void Validation_AsksTheCallbackAboutEachProblem_WhoseAnswerDecides(string template, bool? answer, ValidationResult expected, int asked)
    {
        // Only template validation is exercised here, so the tool's second constructor argument is
        // null.
        using var tool = new TestTool(new Answers(), null!);
        var region = new TemplateUserImageInfo { Name = "SQ" };
        if (template == "rasterization")
            region.MethodsList.Add(new SQMethodRasterization { UserImage = region });
        var orientation = new TemplateOrientationInfo { Orientation = TemplateOrientation.Vertical };
        if (template != "no region")
            orientation.Add(region);
        // "none" leaves the template null, and validation fails without asking anything.
        tool.Template = template == "none" ? null : new TemplateInfo { Frames = [new TemplateFrameInfo { OrientationsXml = [orientation] }] };
        var questions = new List<string>();

        var result = tool.ValidateTemplateBeforeProcessing((message, heading) =>
        {
            questions.Add(message);
            // A null answer would throw here, so the rows with null also prove that no question
            // was asked.
            return answer!.Value;
        }, true, 0);

        // Per row: "no region" refused fails and accepted continues with errors, "rasterization"
        // accepted continues with errors, and "clean" passes without a question.
        Assert.Equal(expected, result);
        Assert.Equal(asked, questions.Count);
    }

    [Fact]
    public void ProcessAll_WithoutATemplate_AsksForAReparse_AndRunsNothing()
    {
        var messages = new List<string>();

        var running = Ui.Run(() =>
        {
            using var form = ProjectTests.MainWindow();
            // No project is open, so Process all shows a message instead of starting.
            Invoke(form, "btnProcessAll_Click", form, EventArgs.Empty);
            var running = form.Tool.IsProcessingInProgress;
            form.Close();
            return running;
        }, dialog =>
        {
            messages.Add(string.Join(" ", Ui.All(dialog).Select(x => x.Text)));
            dialog.Close();
        });

        Assert.False(running);
        // Exactly one dialog came up, asking for the PSD to be reloaded.
        Assert.Contains(PhotoTestTool2.Properties.StringResources.MainFormMBReloadPSDFirst, Assert.Single(messages));
    }

    [Fact]
    public void MultiPhotoForm_RendersTheSelectedPhotosAsOne()
    {
        var result = InMainWindow(Project(twoPhotos: true), [Photo("lime.png", Lime), Photo("red.png", Red)], form =>
        {
            var list = Field<ListView>(form, "lstTestPhotos");
            // Both photos are selected before the menu handler opens the multi-photo form.
            list.Items[0].Selected = list.Items[1].Selected = true;
            Invoke(form, "processMultipleTestPhotosToolStripMenuItem_Click", form, EventArgs.Empty);
            return multiPhotoResult!;
        }, dialog =>
        {
            if (dialog is not MultiPhotoForm multi)
                return;
            // The callback runs more than once: while the result box is empty it clicks process;
            // once the box shows an image, it saves the image and closes the form.
            var shown = Field<PictureBox>(multi, "result").Image;
            if (shown == null)
                Click(multi, "process");
            else
            {
                // The result is saved to a file so that AssertPixels can read it after the window
                // is gone.
                multiPhotoResult = Path.Combine(folder, "multi.png");
                shown.Save(multiPhotoResult, System.Drawing.Imaging.ImageFormat.Png);
                multi.Close();
            }
        });

        // The regions are 20,40-100,160 for photo 0 and 100,140-180,260 for photo 1, so (60, 100)
        // shows lime, (140, 200) shows red, and (10, 10) shows the frame.
        AssertPixels(result, (200, 300), (60, 100, Lime), (140, 200, Red), (10, 10, Frame));
    }

    /// <summary>
    /// Set by the dialog callback, which runs outside body, and returned through body once the form
    /// has closed.
    /// </summary>
    private string? multiPhotoResult;

    /// <summary>Of a vertical and a horizontal orientation, each photo is rendered in the one that suits it.</summary>
    [Fact]
    public void ATwoOrientationTemplate_RendersEachPhotoInItsOrientation()
    {
        // The default 120 x 160 photo is portrait; the 160 x 120 one is landscape.
        var photos = InMainWindow(Project(horizontal: true), [Photo("lime.png", Lime), Photo("wide.png", Red, 160, 120)], form =>
        {
            ProcessAll(form);
            return form.Tool.TestImages;
        });

        AssertPixels(photos[0].ProcessedImagePath, (200, 300), (100, 150, Lime), (10, 10, Frame));
        // The landscape photo is rendered at 300 x 200 with the region's centre at (150, 100); the
        // horizontal orientation has no frame layer, so (10, 10) shows the white basis.
        AssertPixels(photos[1].ProcessedImagePath, (300, 200), (150, 100, Red), (10, 10, new Rgba32(255, 255, 255)));
    }

    /// <summary>
    /// Runs <paramref name="body"/> on the main window (on a UI thread of its own) with the project at <paramref name="path"/>
    /// open, the photos as its test photos and Settings → Use local processing as <paramref name="local"/> says; the
    /// dialogs are answered by <paramref name="onDialog"/>.
    /// </summary>
    private static T InMainWindow<T>(string path, string[] photos, Func<frmMain, T> body, Action<Form>? onDialog = null, bool local = true) =>
        Ui.Run(() => ThreadContext.Run(() =>
        {
            using var form = ProjectTests.MainWindow();
            try
            {
                Assert.True(form.Tool.OpenProject(path));
                // Any test photos the project brings are cleared, so only the generated photos are
                // loaded.
                form.Tool.TestImages.Clear();
                Invoke(form, "LoadTestPhotos", photos.AsEnumerable());
                // Checked is set to the opposite of local, and the Click handler that follows is
                // expected to flip it to the wanted setting.
                Field<ToolStripMenuItem>(form, "UseLocalProcessingToolStripMenuItem").Checked = !local;
                Invoke(form, "UseLocalProcessingToolStripMenuItem_Click", form, EventArgs.Empty);
                return body(form);
            }
            finally
            {
                // The window is closed even when body throws, so the UI thread can end.
                form.Close();
            }
        }), onDialog ?? (_ => { }));

    private static void ProcessAll(frmMain form)
    {
        Invoke(form, "btnProcessAll_Click", form, EventArgs.Empty);
        // The run must already be in progress when the click handler returns.
        Assert.True(form.Tool.IsProcessingInProgress);
        WaitUntilFinished(form);
    }

    /// <summary>Lets the window work until the run has ended and its end has reached the window (Process all enabled again).</summary>
    private static void WaitUntilFinished(frmMain form)
    {
        var button = Field<Button>(form, "btnProcessAll");
        // Polls at most 600 times at 100 ms, about a minute, pumping messages so the run's end can
        // reach the window; it stops only when the tool is idle and the button is enabled again.
        for (var wait = 0; (form.Tool.IsProcessingInProgress || !button.Enabled) && wait < 600; wait++)
        {
            Application.DoEvents();
            Thread.Sleep(100);
        }
        // A last pump handles whatever the run's end queued.
        Application.DoEvents();
        Assert.False(form.Tool.IsProcessingInProgress);
    }

    /// <summary>
    /// A saved project holding its template: a vertical 200 x 300 frame (a white basis, a blue frame layer over it all, a
    /// region of photo 0 at 40,60-160,240 over it, or two regions of photos 0 and 1), and a horizontal 300 x 200 one (a
    /// white basis, a region at 100,50-200,150); auto-resized to the photo where <paramref name="autoResize"/> says.
    /// </summary>
    private string Project(bool twoPhotos = false, bool horizontal = false, bool autoResize = false)
    {
        var vertical = Orientation(TemplateOrientation.Vertical, 200, 300);
        Add(vertical, new TemplateLayerInfo { Name = "frame", LayerPersistentId = 2 }, new Rectangle(0, 0, 200, 300), Color.Blue);
        // Photo indexes 0 and 1 get persistent ids 3 and 4, after the basis (1) and the frame (2);
        // the horizontal region takes 6.
        foreach (var (index, bounds) in twoPhotos ? [(0, new Rectangle(20, 40, 80, 120)), (1, new Rectangle(100, 140, 80, 120))] : new[] { (0, new Rectangle(40, 60, 120, 180)) })
            Add(vertical, new TemplateUserImageInfo { Name = "SQ " + index, ImageIndex = (byte)index, LayerPersistentId = 3ul + (ulong)index }, bounds, Color.Gray);
        var orientations = new List<TemplateOrientationInfo> { vertical };
        if (horizontal)
        {
            orientations.Add(Orientation(TemplateOrientation.Horizontal, 300, 200));
            Add(orientations[1], new TemplateUserImageInfo { Name = "SQ h", LayerPersistentId = 6 }, new Rectangle(100, 50, 100, 100), Color.Gray);
        }
        var template = new TemplateInfo { Frames = [new TemplateFrameInfo { OrientationsXml = [.. orientations] }] };
        // One document per orientation, named after it, such as Vertical.psd in the folder.
        template.Documents = orientations.ToDictionary(x => x.Orientation, x => Path.Combine(folder, x.Orientation + ".psd"));
        // AutoResizeEnabled makes the render follow the photo's size, as the auto-resize test
        // checks.
        var project = new Ptt2Project { Type = ProjectType.Frame, Template = template, AutoResizeEnabled = autoResize };
        var path = Path.Combine(folder, "p.pttp2");
        project.Save(path);
        return path;
    }

    private TemplateOrientationInfo Orientation(TemplateOrientation orientation, int width, int height)
    {
        var info = new TemplateOrientationInfo { Orientation = orientation, Width = width, Height = height };
        Add(info, new TemplateBasisLayerInfo { Name = "Background", LayerPersistentId = 1 }, new Rectangle(0, 0, width, height), Color.White);
        return info;
    }

    /// <summary>Adds the layer at <paramref name="bounds"/>, with its PNG of one colour named as a parse names it.</summary>
    private void Add(TemplateOrientationInfo orientation, TemplateLayerInfoBase layer, Rectangle bounds, Color color)
    {
        orientation.Add(layer);
        layer.Bounds = bounds;
        // Files are named orientation_persistentId.png, such as Vertical_2.png for the frame.
        layer.LayerPngPath = Path.Combine(folder, $"{orientation.Orientation}_{layer.LayerPersistentId}.png");
        // Each PNG has the layer's bounds in size and is filled with one opaque colour.
        using var image = new ImageSharp.Image<Rgba32>(bounds.Width, bounds.Height, new Rgba32(color.R, color.G, color.B));
        ImageSharp.ImageExtensions.SaveAsPng(image, layer.LayerPngPath);
    }

    private string Photo(string name, Rgba32 color, int width = 120, int height = 160)
    {
        var path = Path.Combine(folder, name);
        using var image = new ImageSharp.Image<Rgba32>(width, height, color);
        ImageSharp.ImageExtensions.SaveAsPng(image, path);
        return path;
    }

    private static void AssertPixels(string path, (int Width, int Height) size, params (int X, int Y, Rgba32 Color)[] pixels)
    {
        using var image = ImageSharp.Image.Load<Rgba32>(path);
        Assert.Equal(size, (image.Width, image.Height));
        foreach (var (x, y, color) in pixels)
        {
            var actual = image[x, y];
            // Each channel may differ from the expected colour by at most 23; the message names
            // the pixel and both colours.
            Assert.True(Math.Abs(actual.R - color.R) < 24 && Math.Abs(actual.G - color.G) < 24 && Math.Abs(actual.B - color.B) < 24, $"({x},{y}): expected {color}, got {actual}");
        }
    }
}
