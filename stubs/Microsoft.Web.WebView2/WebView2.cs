// Stand-in for Microsoft.Web.WebView2.WinForms.WebView2: loads a local page (file: URI), shows the
// page's text in a read-only box and raises the navigation events. Scripts are not run; the one
// host bridge call, chrome.webview.postMessage("text"), is delivered as a web message.
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms;

public class WebView2 : Control
{
    private readonly TextBox textBox = new() { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
    private readonly Stack<Uri> history = new();
    private CoreWebView2Environment environment;
    private Uri source;

    public WebView2()
    {
        this.Controls.Add(this.textBox);
        this.textBox.KeyDown += (s, e) => this.OnKeyDown(e);
    }

    public CoreWebView2 CoreWebView2 { get; private set; }

    public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;
    public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;
    public event EventHandler<CoreWebView2SourceChangedEventArgs> SourceChanged;

    /// <summary>
    /// Completes at once with no browser process, so it never fails, while the real call starts the
    /// runtime asynchronously.
    /// </summary>
    public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
    {
        this.environment = environment;
        this.CoreWebView2 ??= new CoreWebView2();
        if (this.source != null)
            this.Load(this.source);
        return Task.CompletedTask;
    }

    public Uri Source
    {
        get => this.source;
        set
        {
            // Source names the new address while NavigationStarting runs; a cancel restores it.
            var previous = this.source;
            this.source = value;
            if (this.CoreWebView2 != null && !this.CoreWebView2.OnNavigationStarting(value.AbsoluteUri))
            {
                this.source = previous;
                return;
            }
            if (previous != null)
                this.history.Push(previous);
            if (this.CoreWebView2 != null)
                this.Load(value);
        }
    }

    public void GoBack()
    {
        if (this.history.Count == 0)
            return;
        this.source = this.history.Pop();
        this.Load(this.source);
    }

    public Task<string> ExecuteScriptAsync(string javaScript)
    {
        foreach (Match m in Regex.Matches(javaScript, @"chrome\.webview\.postMessage\(\s*(['""])(.*?)\1\s*\)"))
        {
            var message = m.Groups[2].Value;
            this.BeginInvokeIfCreated(() => this.WebMessageReceived?.Invoke(this, new CoreWebView2WebMessageReceivedEventArgs(message)));
        }
        // Always yields the text null whatever the script, and works before initialization, where
        // the real control throws.
        return Task.FromResult("null");
    }

    private void Load(Uri uri)
    {
        bool ok = uri.IsFile && File.Exists(uri.LocalPath);
        this.textBox.Text = ok ? PageText(File.ReadAllText(uri.LocalPath)) : string.Empty;
        this.SourceChanged?.Invoke(this, new CoreWebView2SourceChangedEventArgs(true));
        // Both events are raised synchronously inside Load, and so inside the Source setter,
        // unlike the real control, which raises them later.
        this.NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs(ok));
    }

    /// <summary>The visible text of an HTML page: scripts and styles dropped, tags removed.</summary>
    private static string PageText(string html)
    {
        var text = Regex.Replace(html, @"<(script|style)[^>]*>.*?</\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        text = Regex.Replace(text, @"<(br|/p|/div|/h\d|/li|/tr)[^>]*>", "\r\n", RegexOptions.IgnoreCase);
        text = Regex.Replace(text, "<[^>]+>", string.Empty);
        text = Regex.Replace(WebUtility.HtmlDecode(text), @"[ \t]+", " ");
        return Regex.Replace(text, @"(\s*\r\n\s*)+", "\r\n").Trim();
    }

    private void BeginInvokeIfCreated(Action action)
    {
        if (this.IsHandleCreated)
            this.BeginInvoke(action);
        else
            action();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            this.environment?.OnBrowserProcessExited();
        base.Dispose(disposing);
    }
}
