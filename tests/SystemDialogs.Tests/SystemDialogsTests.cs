/*
 * Exercises the WinForms dialog wrappers on real modal dialogs through Ui.Run, which runs the call
 * on an STA thread and hands the open modal form to a callback that reads its buttons and clicks
 * one. The message box tests check button texts in on-screen order and the returned UserResponse.
 * The mapping test round-trips DialogResult values, and the file test checks that the options set
 * the folder and file name the dialog opens with.
 */
namespace SystemDialogs.Tests;

public class MessageBoxTests
{
    [Fact]
    public void TheButtonClickedComesBackAsTheUserResponse()
    {
        // The callback assigns this on Ui.Run's thread, and the Join inside Run makes that write
        // visible here before the assert.
        string[] shownButtons = [];
        UserResponse response = Ui.Run(
            () => new MessageBoxProviderImpl((IWin32Window)null!).Show("Save the project?", "Question",
                UserResponseOption.YesNoCancel, MessageType.Question, MessageDefaultButton.Button2),
            dialog =>
            {
                // Sorting by Left gives the order on screen. Hidden buttons are left out, so only
                // the choices actually offered are compared.
                var buttons = Ui.All(dialog).OfType<Button>().Where(b => b.Visible).OrderBy(b => b.Left).ToList();
                shownButtons = buttons.Select(b => b.Text).ToArray();
                // Single also fails the test unless exactly one visible button carries
                // DialogResult.No.
                buttons.Single(b => b.DialogResult == DialogResult.No).PerformClick();
            });

        Assert.Equal(UserResponse.No, response);
        // The texts come from the user32 stand-in's MB_GetString.
        Assert.Equal(["&Yes", "&No", "Cancel"], shownButtons);
    }

    [Fact]
    public void CancelTryContinueOffersItsThreeButtonsAndEscapeCancels()
    {
        UserResponse response = Ui.Run(
            () => new MessageBoxProviderImpl((IWin32Window)null!).Show("Go on?", null, UserResponseOption.CancelTryContinue),
            dialog =>
            {
                Assert.Equal(["Cancel", "&Try Again", "&Continue"],
                    Ui.All(dialog).OfType<Button>().Where(b => b.Visible).OrderBy(b => b.Left).Select(b => b.Text).ToArray());
                ((Button)dialog.CancelButton).PerformClick();
            });

        Assert.Equal(UserResponse.Cancel, response);
    }
}

public class DialogResultMappingTests
{
    /// <summary>
    /// TryAgain and Continue are given as the casts 10 and 11, and each row is checked in both
    /// directions.
    /// </summary>
    [Theory]
    [InlineData(DialogResult.OK, UserResponse.OK)]
    [InlineData(DialogResult.Cancel, UserResponse.Cancel)]
    [InlineData(DialogResult.Abort, UserResponse.Abort)]
    [InlineData(DialogResult.Retry, UserResponse.Retry)]
    [InlineData(DialogResult.Ignore, UserResponse.Ignore)]
    [InlineData(DialogResult.Yes, UserResponse.Yes)]
    [InlineData(DialogResult.No, UserResponse.No)]
    [InlineData((DialogResult)10, UserResponse.TryAgain)]
    [InlineData((DialogResult)11, UserResponse.Continue)]
    public void EachDialogResultMapsToItsResponseAndBack(DialogResult result, UserResponse response)
    {
        Assert.Equal(response, result.ToUserResponse());
        Assert.Equal(result, response.ToDialogResult());
    }
}

public class FileSelectionTests
{
    [Fact]
    public void TheOptionsSetTheFolderAndNameTheDialogOpensWith()
    {
        // A fresh random folder holding photo.jpg, so the preset name points at a file that
        // exists.
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        File.WriteAllText(Path.Combine(dir, "photo.jpg"), "x");
        var service = new FileSelectionServiceWinForms(new NoParent());

        // Clicking the accept button takes the preset name in the preset folder as it stands, so
        // the returned path shows that both options reached the dialog.
        string[]? chosen = Ui.Run(
            () => service.SelectFileToRead(new SelectFileToReadOptions(dir, "photo.jpg", null, "JPEG|*.jpg")),
            dialog => ((Button)dialog.AcceptButton).PerformClick());

        Assert.Equal([Path.Combine(dir, "photo.jpg")], chosen);
    }

    /// <summary>
    /// Gives no owner window, so the dialog opens without a parent.
    /// </summary>
    private sealed class NoParent : IParentWindowProviderWinForms
    {
        public IWin32Window? CurrentWindow => null;
    }
}
