/*
 * Checks how the main window starts: frmMain resolved from the same Autofac composition the
 * program uses, TestTool's Photoshop check when no application can be made, the save prompt for a
 * changed project, and opening an unreadable project file. Each test points RecentFiles at its own
 * temporary file.
 */
using System.Reflection;
using System.Windows.Forms;
using Autofac;
using PhotoshopInterop;
using PhotoshopInterop.Windows;
using PhotoTestTool2;
using PhotoTestTool2.Core;
using PhotoTestTool2.Core.UI;
using PhotoTestTool2.Properties;
using SystemDialogs;

// The test classes change the shared Settings.Default and start GA: they run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The main window's start: Program's composition and the rules of TestTool's start jobs.
[Collection("Photoshop")]
public class StartTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test writes its recent files to a fresh
    /// file.
    /// </summary>
    public StartTests() => RecentFiles.StorePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

    [Fact]
    public void ProgramComposition_ResolvesMainWindow_AndLoadListsDefaultPhotosWithATemporaryProject()
    {
        Settings.Default.DoNotShowGreetingsForm = true;
        PhotoTestTool2.GoogleAnalytics.PlatformInfoProvider.CustomScreenInfoProvider = new CoreUI.GoogleAnalytics.WinFormsScreenInfoProvider();
        var builder = new ContainerBuilder().UseWindowsPhotoshopInterop().UseCore().UseWindowsServices();
        builder.Register(_ => new frmMain([])).AsSelf();
        using var container = builder.Build();
        using var form = container.Resolve<frmMain>();

        form.Show();
        Application.DoEvents();

        Assert.True(form.Visible);
        // Loading lists six default test images and starts with a temporary project.
        Assert.Equal(6, form.Tool.TestImages.Count);
        Assert.True(form.Tool.Project.IsTemporary);
        form.Close();
    }

    [Fact]
    public void CheckPhotoshop_Fails_WhenPhotoshopCannotStart_AndTellsTheUser()
    {
        var builder = new ContainerBuilder().UseWindowsPhotoshopInterop();
        // Replaces the Photoshop factory with one that can create nothing.
        builder.RegisterInstance<IPhotoshopFactory>(new NoPhotoshop());
        using var container = builder.Build();
        // Clears the stored application, so CheckPhotoshop cannot reuse one that an earlier test
        // borrowed.
        typeof(PsAppStore).GetField("application", BindingFlags.Static | BindingFlags.NonPublic)!.SetValue(null, null);
        var ui = new Answers();
        using var tool = new TestTool(ui, null!);
        var splashActivated = false;

        // The splash callback still runs before the failure is reported.
        Assert.False(tool.CheckPhotoshop(() => splashActivated = true));
        Assert.True(splashActivated);
        Assert.Single(ui.Messages);
    }

    [Theory]
    [InlineData(UserResponse.No, UserResponse.No)]
    [InlineData(UserResponse.Cancel, UserResponse.Cancel)]
    public void ProposeProjectSave_AsksOnlyForAChangedProject(UserResponse answer, UserResponse expected)
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pttp2");
        new PhotoTestTool2.Project.Ptt2Project().Save(path);
        var ui = new Answers(answer: answer);
        using var tool = new TestTool(ui, null!);
        Assert.True(tool.OpenProject(path));

        // An unchanged project gives None without asking. Adding a document makes it changed, and
        // then the user's answer comes back.
        Assert.Equal(UserResponse.None, tool.ProposeProjectSaveIfNotSaved());
        tool.Project.Documents.Add(new PhotoTestTool2.Project.Xml.Document { Path = "a.psd" });
        Assert.Equal(expected, tool.ProposeProjectSaveIfNotSaved());
        // Only the second call asked the user.
        Assert.Single(ui.Messages);
    }

    [Fact]
    public void OpenProject_OfAnUnreadableFile_TellsTheUserAndKeepsTheTemporaryProject()
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pttp2");
        File.WriteAllText(path, "not a project");
        var ui = new Answers();
        using var tool = new TestTool(ui, null!);

        // The open fails, one message is shown, and the temporary project stays.
        Assert.False(tool.OpenProject(path));
        Assert.True(tool.Project.IsTemporary);
        Assert.Single(ui.Messages);
    }

    private sealed class NoPhotoshop : IPhotoshopFactory
    {
        public bool AllInstancesCanBeCreated() => false;
        public Photoshop.Application? CreateApplication() => null;
    }
}
