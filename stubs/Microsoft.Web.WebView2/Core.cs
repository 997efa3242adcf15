// Stand-in for Microsoft.Web.WebView2.Core: the environment, the core view and the event args
// that WebView2's callers use. There is no browser engine behind them.
namespace Microsoft.Web.WebView2.Core;

public class CoreWebView2Environment
{
    private CoreWebView2Environment(string userDataFolder)
    {
        this.UserDataFolder = userDataFolder;
    }

    public string UserDataFolder { get; }

    public event EventHandler<CoreWebView2BrowserProcessExitedEventArgs> BrowserProcessExited;

    /// <summary>The browser folder is not used: pages are read by the stand-in itself.</summary>
    public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null)
    {
        // A null folder becomes a WebView2 folder under the temp path here, while real WebView2
        // defaults to a folder beside the host executable.
        userDataFolder ??= Path.Combine(Path.GetTempPath(), "WebView2");
        Directory.CreateDirectory(userDataFolder);
        return Task.FromResult(new CoreWebView2Environment(userDataFolder));
    }

    internal void OnBrowserProcessExited()
    {
        this.BrowserProcessExited?.Invoke(this, new CoreWebView2BrowserProcessExitedEventArgs());
    }
}

public class CoreWebView2
{
    public CoreWebView2Settings Settings { get; } = new();

    public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;
    public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;

    internal bool OnNavigationStarting(string uri)
    {
        var args = new CoreWebView2NavigationStartingEventArgs(uri);
        this.NavigationStarting?.Invoke(this, args);
        return !args.Cancel;
    }
}

public class CoreWebView2Settings
{
    public bool AreBrowserAcceleratorKeysEnabled { get; set; } = true;
    public bool AreDefaultContextMenusEnabled { get; set; } = true;
}

public class CoreWebView2BrowserProcessExitedEventArgs : EventArgs
{
}

public class CoreWebView2NavigationStartingEventArgs(string uri) : EventArgs
{
    public string Uri { get; } = uri;
    public bool Cancel { get; set; }
}

public class CoreWebView2NewWindowRequestedEventArgs(string uri) : EventArgs
{
    public string Uri { get; } = uri;
    public bool Handled { get; set; }
}

public class CoreWebView2SourceChangedEventArgs(bool isNewDocument) : EventArgs
{
    public bool IsNewDocument { get; } = isNewDocument;
}

public class CoreWebView2NavigationCompletedEventArgs(bool isSuccess) : EventArgs
{
    public bool IsSuccess { get; } = isSuccess;
}

public class CoreWebView2WebMessageReceivedEventArgs(string message) : EventArgs
{
    /// <summary>
    /// Hands back the message as given, whereas the real method throws when the message was not
    /// posted as a string.
    /// </summary>
    public string TryGetWebMessageAsString() => message;
}
