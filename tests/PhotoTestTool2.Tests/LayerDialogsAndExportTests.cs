using System.Drawing;
using PhotoTestTool2;
using PhotoTestTool2.Core;
using PhotoTestTool2.Project;
using SystemDialogs.Tests;

// The Insert menu's name dialog and Export results, as frmMain calls them.
public sealed class LayerDialogsAndExportTests : IDisposable
{
    private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    // The dialogs report to GA when they load: its screen provider is set as Program sets it.
    public LayerDialogsAndExportTests() =>
        PhotoTestTool2.GoogleAnalytics.PlatformInfoProvider.CustomScreenInfoProvider = new CoreUI.GoogleAnalytics.WinFormsScreenInfoProvider();

    [Theory]
    [InlineData("Sticker 2", true)]   // starts with the prefix
    [InlineData("Стикер 2", true)]    // starts with a reserved name: the kind's name in the other language
    [InlineData("Layer 2", false)]    // neither: refused, and the user is told why
    public void InsertLayerDlg_TakesOnlyANameStartingWithThePrefixOrAReservedName(string name, bool accepted)
    {
        string? told = null;
        bool clicked = false;
        var (result, layerName) = Ui.Run(() =>
        {
            using var form = new InsertLayerDlg("Sticker", "Sticker", ["Стикер", "Sticker"]);
            return (form.ShowDialog(), form.LayerName);
        }, form =>
        {
            if (form is not InsertLayerDlg)
            {
                told = form.Text;
                form.Close();
            }
            else if (!clicked)
            {
                clicked = true;
                Ui.All(form).OfType<TextBox>().Single().Text = name;
                form.BeginInvoke(new Action(((Button)form.AcceptButton).PerformClick));
            }
            else if (told != null)
            {
                form.Close();
            }
        });

        Assert.Equal(accepted ? (DialogResult.OK, name) : (DialogResult.Cancel, "Sticker"), (result, layerName));
        Assert.Equal(accepted ? null : PhotoTestTool2.Properties.StringResources.MBTitleError, told);
    }

    [Fact]
    public void Export_CopiesEachResultNamedAfterItsPhoto_AndKeepsTheFolder()
    {
        string target = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
        var photos = new[] { Photo("face1.jpg", "r1.gif"), Photo("b.png", "r2.png"), Photo("c.png", null) };
        var ui = new Answers(folder: target);
        var exporter = new ResultExporter(ui, new Ptt2Project { ResultsPath = dir });

        Assert.True(exporter.Export(photos));

        Assert.Equal(dir, ui.FolderAskedAt);
        Assert.Equal(["b.png", "face1.gif"], Directory.GetFiles(target).Select(Path.GetFileName).OrderBy(x => x));
        Assert.Equal("r1.gif", File.ReadAllText(Path.Combine(target, "face1.gif")));
        Assert.Equal(target, exporter.ExportPath);
    }

    [Theory]
    [InlineData(true)]    // the user cancels the folder choice
    [InlineData(false)]   // no photo has a result
    public void Export_AnswersFalse_OnCancelOrWithNoResult(bool withResult)
    {
        var ui = new Answers(folder: withResult ? null : Directory.CreateDirectory(Path.Combine(dir, "out")).FullName);
        var exporter = new ResultExporter(ui, new Ptt2Project { ResultsPath = dir });

        Assert.False(exporter.Export([Photo("a.png", withResult ? "r.png" : null)]));
        Assert.Equal(dir, exporter.ExportPath);
        Assert.False(Directory.Exists(Path.Combine(dir, "out")) && Directory.GetFiles(Path.Combine(dir, "out")).Length > 0);
    }

    /// <summary>A photo file, and its result file holding its own name when given.</summary>
    private TestImageInfo Photo(string name, string? result)
    {
        using (var bitmap = new Bitmap(4, 4))
            bitmap.Save(Path.Combine(dir, name));
        var info = new TestImageInfo(Path.Combine(dir, name));
        if (result != null)
        {
            info.ProcessedImagePath = Path.Combine(dir, result);
            File.WriteAllText(info.ProcessedImagePath, result);
        }
        return info;
    }

    public void Dispose() => Directory.Delete(dir, true);
}
