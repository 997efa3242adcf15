/*
 * Drives frmMain's non-public nested settings providers through reflection and answers their
 * dialogs from a callback, then checks the settings each returns. It also calls the form helpers
 * directly to check their rules for new documents, default names and paths used twice. Each test
 * builds a TemplateInfo whose documents lie in a fresh temporary folder, and Dispose deletes that
 * folder with anything written into it.
 */
using System.Reflection;
using PhotoTestTool2;
using PhotoTestTool2.Project;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.TemplateExport.OrientationManager;
using SystemDialogs;
using SystemDialogs.Tests;
using static FilterEditorTests;

// The orientation dialogs as frmMain's settings providers show them, and their helpers' rules.
public sealed class OrientationDialogTests : IDisposable
{
    /// <summary>
    /// xUnit creates an instance per test, so each test gets its own folder and no files are
    /// shared.
    /// </summary>
    private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    // The dialogs report to GA when they load: its screen provider is set as Program sets it.
    public OrientationDialogTests() =>
        PhotoTestTool2.GoogleAnalytics.PlatformInfoProvider.CustomScreenInfoProvider = new CoreUI.GoogleAnalytics.WinFormsScreenInfoProvider();

    /// <summary>
    /// Maps each given orientation to its own t&lt;orientation&gt;.psd in the folder, so every
    /// orientation passed gets a separate document; with no arguments, Documents stays as
    /// TemplateInfo creates it.
    /// </summary>
    private TemplateInfo Template(params TemplateOrientation[] separate)
    {
        var template = new TemplateInfo();
        foreach (var o in separate)
            template.Documents[o] = Path.Combine(dir, $"t{o}.psd");
        return template;
    }

    /// <summary>frmMain's provider of that name, answering with its dialog as the user does in onDialog.</summary>
    private static T Ask<T>(string provider, object[] args, Action<Form> onDialog)
    {
        // The provider is found by name among frmMain's non-public nested types; a wrong name
        // leaves type null, and the calls that follow throw.
        var type = typeof(frmMain).GetNestedType(provider, BindingFlags.NonPublic)!;
        // [null] is an object array holding one null, so the constructor is called with a single
        // null argument rather than with no arguments.
        var instance = Activator.CreateInstance(type, [null]);
        // GetSettings runs inside Ui.Run with args passed through, and its result is cast to T, so
        // the caller names the settings type the provider returns.
        return Ui.Run(() => (T)type.GetMethod("GetSettings")!.Invoke(instance, args)!, onDialog);
    }

    [Fact]
    public void Copy_IntoANewDocument_NamedAfterTheProjectAndTarget_BesideTheSource()
    {
        // Only vertical has a document, and the project is "proj"; index 1 of the target combo
        // must be Horizontal for the assertions below to hold.
        var settings = Ask<CopyOrientationSettings>("CopyOrientationSettingsProvider", [Template(TemplateOrientation.Vertical), "proj"], form =>
        {
            Field<ComboBox>(form, "targetComboBox").SelectedIndex = 1;
            Field<Button>(form, "buttonOk").PerformClick();
        });

        Assert.Equal(UserResponse.OK, settings.Response);
        var s = settings.Settings;
        // NewDocument comes back true because the orientations have separate documents; the theory
        // below checks that rule.
        Assert.Equal((TemplateOrientation.Vertical, TemplateOrientation.Horizontal, true), (s.Source, s.Target, s.NewDocument));
        // The name joins the project and the lower-case target with an underscore, in the source
        // document's folder: proj and Horizontal give dir/proj_horizontal.psd.
        Assert.Equal(Path.Combine(dir, "proj_horizontal.psd"), s.NewDocumentPath);
    }

    [Fact]
    public void Join_Cancelled_StillAnswersTheSeededCanvasPathAndAction()
    {
        var template = Template(TemplateOrientation.Vertical, TemplateOrientation.Horizontal);
        // Closing the form without OK is the cancel.
        var settings = Ask<JoinOrientationSettings>("JoinSettingsProvider", [new Ptt2Project(), template], form => form.Close());

        Assert.Equal(UserResponse.Cancel, settings.Response);
        // Even on cancel, the result carries the values the dialog was seeded with, so callers
        // must check Response before using them.
        Assert.Equal(new System.Drawing.Size(2048, 2048), settings.CanvasSize);
        // The default target is the vertical document's name with _joined appended, so
        // tVertical.psd gives tVertical_joined.psd; the default action is Move.
        Assert.Equal((Path.Combine(dir, "tVertical_joined.psd"), SourceFilesActions.Move), (settings.TargetPath, settings.SourceFilesAction));
    }

    [Fact]
    public void Split_DefaultsAPathPerOrientation_AndRefusesAPathUsedTwice()
    {
        var template = Template();
        // Vertical and square share the one document j.psd, so splitting must give each its own
        // file.
        template.Documents[TemplateOrientation.Vertical] = template.Documents[TemplateOrientation.Square] = Path.Combine(dir, "j.psd");
        var settings = Ask<SplitOrientationSettings>("SplitSettingsProvider", [template], form => form.Close());

        // Each default is the shared name plus _ and the lower-case orientation; sorting keeps the
        // check independent of dictionary order.
        Assert.Equal([Path.Combine(dir, "j_square.psd"), Path.Combine(dir, "j_vertical.psd")], settings.Paths.Values.OrderBy(x => x));
        var helper = new SplitDocumentFormHelper(template);
        // A path that another orientation already holds is refused, while a path no orientation
        // uses is accepted.
        Assert.False(helper.TrySetNewPath(TemplateOrientation.Vertical, helper.GetPath(TemplateOrientation.Square)));
        Assert.True(helper.TrySetNewPath(TemplateOrientation.Vertical, Path.Combine(dir, "v.psd")));
    }

    [Theory]
    [InlineData(false, true, false)]  // separate documents: a new one is a must
    [InlineData(true, false, true)]   // one joined document: the copy may go into it
    public void NewDocument_IsAMustUnlessTheOrientationsShareOne(bool joined, bool expectChecked, bool expectEnabled)
    {
        var template = Template(TemplateOrientation.Vertical, TemplateOrientation.Horizontal);
        // Pointing horizontal at vertical's path makes the two orientations share one document.
        if (joined)
            template.Documents[TemplateOrientation.Horizontal] = template.Documents[TemplateOrientation.Vertical];
        // Separate documents give (checked, disabled): a new document is forced. A shared document
        // gives (unchecked, enabled).
        Assert.Equal((expectChecked, expectEnabled), new TemplateOrientationFormHelper(template, "p", new Answers()).GetNewDocumentUiState());
    }

    [Fact]
    public void CopyHelper_KeepsATypedName_AndRefusesAnExistingFile()
    {
        var messages = new Answers();
        var helper = new TemplateOrientationFormHelper(Template(TemplateOrientation.Vertical), "p", messages);
        var square = new TemplateOrientationFormHelper.ComboItem(TemplateOrientation.Square);
        // A name that still follows the project_orientation pattern is rebuilt for the new target,
        // so p_horizontal.psd becomes p_square.psd; a name the user typed gives null, meaning it
        // is kept.
        Assert.Equal("p_square.psd", helper.GetDefaultNewDocFilename("p_horizontal.psd", null, square));
        Assert.Null(helper.GetDefaultNewDocFilename("mine.psd", null, square));

        var settings = new CopySettings { NewDocument = true, NewDocumentPath = Path.Combine(dir, "mine.psd") };
        // A new path that does not exist yet is accepted.
        Assert.True(helper.ValidateResult(settings));
        File.WriteAllText(settings.NewDocumentPath, "");
        // Once the file exists, the result is refused, and exactly one message naming the path
        // goes to the messages callback.
        Assert.False(helper.ValidateResult(settings));
        Assert.Contains(settings.NewDocumentPath, Assert.Single(messages.Messages));
    }

    /// <summary>
    /// The delete is recursive because tests write files such as mine.psd into the folder.
    /// </summary>
    public void Dispose() => Directory.Delete(dir, true);
}
