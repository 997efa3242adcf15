using System.Net.Http;

namespace PhotoTestTool2.UpdateChecker;

/// <summary>
/// Asks the update address (the UpdateCheckUrl setting) for the latest version: the reply's first
/// line is the version, the second the download address. Any failure counts as no update.
/// </summary>
public class UpdateChecker(IUpdaterUiProvider uiProvider)
{
    private UpdateInfo? available;

    /// <summary>The newer version, or null when there is none or the check failed; <paramref name="showDialog"/> offers it at once.</summary>
    public async Task<Version?> CheckForUpdatesAsync(bool showDialog)
    {
        try
        {
            using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            var lines = (await client.GetStringAsync(Properties.Settings.Default.UpdateCheckUrl).ConfigureAwait(false))
                .Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries);
            var info = new UpdateInfo(Version.Parse(lines[0].Trim()), new Uri(lines[1].Trim()));
            if (info.Version <= uiProvider.GetAppVersion())
                return null;
            available = info;
        }
        catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is FormatException
            || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException || e is InvalidOperationException)
        {
            return null;
        }

        if (showDialog)
            ShowUpdateDialog();
        return available.Version;
    }

    /// <summary>Offers the version found last; Yes opens its download address.</summary>
    public void ShowUpdateDialog()
    {
        if (available != null && uiProvider.ShowUpdateDialog(available) == SystemDialogs.UserResponse.Yes)
            uiProvider.OpenUrlInBrowser(available.DownloadUrl);
    }
}
