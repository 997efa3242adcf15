using SystemDialogs;

namespace PhotoTestTool2.UpdateChecker;

/// <summary>What the update check needs from the program's window.</summary>
public interface IUpdaterUiProvider
{
    UserResponse ShowUpdateDialog(UpdateInfo info);

    void OpenUrlInBrowser(Uri url);

    Version GetAppVersion();
}
