/*
 * Tests TemplateDebuggerViewModel end to end. Each test writes a template and a photo into its own
 * temp folder, queues file and folder choices in FakeDialogs, and runs the load commands. It then
 * selects steps, follows links or runs processing, and checks the step list, the shown messages
 * and the pixels of the composed image. MvvmCross IoC gets a main-thread dispatcher before the
 * view model is built. Dispose waits for the view model's async disposal before deleting the
 * folder.
 */
using System.Globalization;
using IOLib;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.IoC;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using SystemDialogs;
using TemplateDebugger.Core.ViewModel;

namespace TemplateDebugger.Tests;

/// <summary>
/// Drives TemplateDebuggerViewModel as its window would, on a small template written here: a
/// 200x100 blue basis, the photo (green) in the rectangle (20,10)-(100,90) publishing mask
/// "photo_mask", and a red 40x40 layer at (120,30) with opacity 50.
/// </summary>
public sealed class TemplateDebuggerViewModelTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh folder, which Dispose
    /// removes.
    /// </summary>
    private readonly string root = Directory.CreateDirectory(FilePathUtils.GetTempFilePath()).FullName;
    private readonly FakeDialogs dialogs = new();
    private readonly TemplateDebuggerViewModel vm;

    public TemplateDebuggerViewModelTests()
    {
        MvxIoCProvider.Initialize();
        Mvx.IoCProvider!.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxMainThreadAsyncDispatcher());
        // FakeDialogs serves as both the file selection service and the message box provider.
        vm = new TemplateDebuggerViewModel(dialogs, new WinResolver(), null!, dialogs);
    }

    /// <summary>
    /// The version goes into the root attribute, so the bad-version test can write an otherwise
    /// valid template.
    /// </summary>
    private void WriteTemplate(string version = "4.0")
    {
        string resources = Directory.CreateDirectory(Path.Combine(root, "resources")).FullName;
        using (var basis = new Image<Rgba32>(200, 100, Color.Blue)) basis.SaveAsPng(Path.Combine(resources, "basis.png"));
        using (var red = new Image<Rgba32>(40, 40, Color.Red)) red.SaveAsPng(Path.Combine(resources, "red.png"));
        File.WriteAllText(Path.Combine(resources, "inserttemplate.xml"), $"""
            <INSERT_TEMPLATE_INFO version="{version}">
              <TEMPLATE>
                <BACKGROUND_BASIS><LAYER file="basis.png" proportion="2" /></BACKGROUND_BASIS>
                <LAYERS>
                  <INSERT_IMAGE id="0" image_index="0" output_dynamic_mask="photo_mask">
                    <INSERT_POINTS><TOP_LEFT x="20" y="10" /><TOP_RIGHT x="100" y="10" /><BOTTOM_RIGHT x="100" y="90" /><BOTTOM_LEFT x="20" y="90" /></INSERT_POINTS>
                  </INSERT_IMAGE>
                  <INSERT_IMAGE id="1" layer_image="red.png" opacity="50">
                    <INSERT_POINTS><TOP_LEFT x="120" y="30" /><TOP_RIGHT x="160" y="30" /><BOTTOM_RIGHT x="160" y="70" /><BOTTOM_LEFT x="120" y="70" /></INSERT_POINTS>
                  </INSERT_IMAGE>
                </LAYERS>
              </TEMPLATE>
            </INSERT_TEMPLATE_INFO>
            """);
    }

    /// <summary>
    /// FakeDialogs dequeues one answer per dialog call, so each answer is queued just before its
    /// command: first the photo file, then root as the template folder, which holds resources.
    /// </summary>
    private void Load()
    {
        string photo = Path.Combine(root, "photo.png");
        using (var green = new Image<Rgba32>(100, 50, Color.Lime)) green.SaveAsPng(photo);
        dialogs.Answers.Enqueue([photo]);
        vm.LoadImagesCommand.Execute(null);
        dialogs.Answers.Enqueue([root]);
        vm.LoadTemplateCommand.Execute(null);
    }

    /// <summary>
    /// Single fails the test if a step name is missing or repeated.
    /// </summary>
    private StepViewModel Step(string name) => vm.Steps.Single(x => x.Name == name);

    [Fact]
    public void Loading_builds_the_top_level_steps()
    {
        WriteTemplate();
        Load();

        Assert.Empty(dialogs.Messages);
        // The insert area and graphic layer steps carry their template ids, in template order
        // after the fixed steps.
        Assert.Equal(["Final result", "Original image (0)", "Orientation selection", "Basis",
            "Область вписывания id=0", "Графический слой id=1"], vm.Steps.Select(x => x.Name));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task Final_result_is_composed_by_the_worker_from_photo_and_layers(bool local)
    {
        WriteTemplate();
        Load();
        // The remote case starts BrokerServer and points the test host setting at it. The local
        // case needs no server.
        var server = local ? null : BrokerServerStandIn.Start();
        vm.UseLocalProcessing = local;
        try
        {
            Step("Final result").IsSelected = true;
            // Selecting the step starts its computation, and WaitAsync lets it finish before the
            // result is read.
            await vm.WaitAsync();

            var final = Step("Final result");
            // The step's Message becomes the failure text, so a failed step shows why.
            Assert.True(final.StepResultAvailable, final.Message);
            using var result = Image.Load<Rgba32>(final.ResultPath);
            Assert.Equal((200, 100), (result.Width, result.Height));
            // The pixel (60,50) lies inside the insert rectangle x 20–100, y 10–90. (140,50) lies
            // inside the red layer x 120–160, y 30–70. (180,50) lies outside both.
            AssertColor(0, 255, 0, result[60, 50]);     // photo
            // Red (255,0,0) at opacity 50 over blue (0,0,255) gives about (128,0,127).
            AssertColor(128, 0, 127, result[140, 50]);  // red at 50% over the blue basis
            AssertColor(0, 0, 255, result[180, 50]);    // basis
        }
        finally
        {
            // Killed in finally, so the server process does not outlive a failing test.
            server?.Kill();
        }
    }

    [Fact]
    public async Task A_photo_gone_since_loading_is_reported_on_the_final_result()
    {
        WriteTemplate();
        Load();
        // Deleting the photo after loading lets the load succeed, so the missing photo shows up
        // only when the final result is composed.
        File.Delete(Path.Combine(root, "photo.png"));

        Step("Final result").IsSelected = true;
        await vm.WaitAsync();

        var final = Step("Final result");
        Assert.False(final.StepResultAvailable);
        Assert.StartsWith("Не найдено фото", final.Message);
    }

    /// <summary>
    /// Each channel must be within 23 of the expected value, which absorbs rounding in the blend.
    /// </summary>
    private static void AssertColor(int r, int g, int b, Rgba32 actual) =>
        Assert.True(Math.Abs(actual.R - r) < 24 && Math.Abs(actual.G - g) < 24 && Math.Abs(actual.B - b) < 24,
            string.Format(CultureInfo.InvariantCulture, "expected ({0},{1},{2}), got {3}", r, g, b, actual));

    [Fact]
    public void Dynamic_mask_link_selects_the_step_that_outputs_the_mask()
    {
        WriteTemplate();
        Load();

        // The link carries the mask name. The step publishing photo_mask must get selected, with
        // its layer expanded.
        vm.Navigate(new Uri("dynmask://photo_mask"));

        var layer = Step("Область вписывания id=0");
        var selected = layer.Items.Single(x => x.IsSelected);
        Assert.Equal("Выходная маска", selected.Name);
        Assert.True(layer.IsExpanded);
        // Waits out any work the selection started before Dispose runs.
        vm.WaitAsync().Wait();
    }

    [Theory]
    [InlineData("3.0", "Неподдерживаемая версия XML шаблона: 3.0")]
    [InlineData(null, "inserttemplate.xml")]
    public void Bad_template_is_reported_through_the_message_box(string? version, string expected)
    {
        // A null version writes only the empty resources folder, so loading must report the
        // missing inserttemplate.xml.
        if (version != null)
            WriteTemplate(version);
        else
            Directory.CreateDirectory(Path.Combine(root, "resources"));
        Load();

        // Assert.Single also checks that exactly one message was shown.
        Assert.Contains(expected, Assert.Single(dialogs.Messages));
        Assert.False(vm.TemplateLoaded);
        Assert.Empty(vm.Steps);
    }

    [Fact]
    public async Task Stopping_cancels_processing()
    {
        WriteTemplate();
        Load();

        // Not awaited yet, so Stop is issued while processing runs. Both tasks are awaited
        // afterwards to let the cancellation settle.
        Task run = vm.ProcessTemplateCommand.ExecuteAsync(null);
        vm.StopProcessingCommand.Execute(null);
        await run;
        await vm.WaitAsync();

        Assert.False(vm.ProcessingInProgress);
        // A null ResultPath means no final image was produced.
        Assert.Null(Step("Final result").ResultPath);
    }

    public void Dispose()
    {
        // Disposal is waited for before the folder is deleted.
        vm.DisposeAsync().AsTask().Wait();
        Directory.Delete(root, true);
    }

    private sealed class FakeDialogs : IFileSelectionService, IMessageBoxProvider
    {
        /// <summary>
        /// One answer per expected selection. Dequeue throws if a command asks for more answers
        /// than were queued.
        /// </summary>
        public Queue<string[]> Answers { get; } = new();
        public List<string> Messages { get; } = [];

        public string[]? SelectFileToRead(SelectFileToReadOptions? options = null) => Answers.Dequeue();
        /// <summary>
        /// Returns null and consumes no queued answer.
        /// </summary>
        public string? SelectFileToWrite(SelectFileToWriteOptions? options = null) => null;
        public string[]? SelectFolder(SelectFolderOptions? options = null) => Answers.Dequeue();

        public UserResponse Show(string text, string? caption = null, UserResponseOption buttons = UserResponseOption.OK,
            MessageType icon = MessageType.None, MessageDefaultButton defaultButton = MessageDefaultButton.Button1,
            string? helpFilePath = null)
        {
            // Every message is recorded and answered OK, so tests can count and inspect them.
            Messages.Add(text);
            return UserResponse.OK;
        }
    }
}
