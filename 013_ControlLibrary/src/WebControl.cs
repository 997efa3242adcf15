/*
 * Hosts a WebView2 browser that shows a local filters.html page and keeps the view on it. OnLoad
 * builds a browser environment from a fixed runtime folder and a temporary user data folder, then
 * opens the page found under "site" and FilterHtmlFolderName, so that property must be set before
 * the control loads. After each successful load a stylesheet and a script are injected; when the
 * page posts the string "ready", IsReady is set, Ready is raised and the loading label gives way
 * to the browser. Other links are kept out of the view and passed to the system's default browser.
 */
using Microsoft.Web.WebView2.Core;
using SysLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;
using SystemDialogs;
using IOLib;

namespace ControlLibrary
{
    public class WebControl : UserControl
    {
        private readonly IFileResourcesPathResolver resolver;
        public event EventHandler Ready;

        public bool IsReady { get; private set; }
        /// <summary>
        /// Absolute URI last passed to Navigate; the navigation handlers and
        /// OpenInDefaultBrowserIfNeeded compare addresses against it.
        /// </summary>
        public string Url { get; private set; }
        public string DocumentationDomain { get; set; }
        public string NoDocumentationMessage { get; set; }
        public string InitializationText { get => this.initializationLabel.Text; set => this.initializationLabel.Text = value; }
        public String FilterHtmlFolderName { get; set; }

        public WebControl()
        {
            this.InitializeComponent();
            resolver = new WinResolver();
            webBrowser.NavigationCompleted += WebBrowser_NavigationCompleted;
            webBrowser.WebMessageReceived += WebBrowser_WebMessageReceived;
            webBrowser.SourceChanged += WebBrowser_SourceChanged;
            webBrowser.KeyDown += this.WebBrowser_KeyDown;
        }

        /// <summary>
        /// Nothing can await an async void method, so every failure is caught here and reported in
        /// a message box and in the label.
        /// </summary>
        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // The user data folder is a fresh temp path for this control;
                // OnBrowserProcessExited deletes it when the browser process ends.
                var environment = await CoreWebView2Environment.CreateAsync(GetFixedRuntimePath(), GetRandomUserDataFolder());
                environment.BrowserProcessExited += this.OnBrowserProcessExited;
                // CoreWebView2 stays null until this await completes, so its settings and its
                // NavigationStarting and NewWindowRequested events can only be set afterwards.
                await this.webBrowser.EnsureCoreWebView2Async(environment);

                var settings = this.webBrowser.CoreWebView2.Settings;
                settings.AreBrowserAcceleratorKeysEnabled = true;
                settings.AreDefaultContextMenusEnabled = false;

                this.webBrowser.CoreWebView2.NewWindowRequested += this.CoreWebView2_NewWindowRequested;
                this.webBrowser.CoreWebView2.NavigationStarting += this.CoreWebView2_NavigationStarting;

                // Throws ArgumentNullException when FilterHtmlFolderName is null, which the catch
                // below turns into the failure message.
                var uri = this.GetManPageUrl();

                this.Navigate(uri);
            }
            catch (Exception ex)
            {
                var message = $"Failed to initialize web browser:\n {ex}";

                MessageBox.Show(this, message, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.initializationLabel.Text = "Failed to initialize web browser.";
            }
        }

        private void OnBrowserProcessExited(Object sender, CoreWebView2BrowserProcessExitedEventArgs e)
        {
            if (!(sender is CoreWebView2Environment environment))
                return;

            try
            {
                // Deletes the folder with all its content; any exception is swallowed, so a folder
                // that can't be removed stays on disk.
                Directory.Delete(environment.UserDataFolder, true);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Ctrl+F, F3, Ctrl+C/V/X/A and the keys in controlFunctionKeys are left unhandled, the
        /// last group whatever modifier is down. Alt+F4 and Escape, if not yet handled, are re-sent
        /// as a key-down message to this control's ProcessCmdKey so the host can react. Every other
        /// key is marked handled.
        /// </summary>
        private void WebBrowser_KeyDown(object sender, KeyEventArgs e)
        {
            var controlKeyCombinations = new List<Keys>{Keys.V, Keys.C, Keys.X, Keys.A};
            var controlFunctionKeys = new List<Keys> {Keys.Home, Keys.End, Keys.PageDown, Keys.PageUp, Keys.Down, Keys.Up, Keys.Left, Keys.Right, Keys.Menu, Keys.F10};

            if ((ModifierKeys.HasFlag(Keys.Control) && e.KeyCode == Keys.F) || e.KeyCode == Keys.F3)
            {
                e.Handled = false;
            }
            // Don't intercept Ctrl+C, Ctrl+A, Ctrl+X, Ctrl+V key pressings
            else if (ModifierKeys.HasFlag(Keys.Control) && controlKeyCombinations.Contains(e.KeyCode)
                || controlFunctionKeys.Contains(e.KeyCode))
            {
                e.Handled = false;
            }
            else if (!e.Handled
                    && (ModifierKeys.HasFlag(Keys.Alt) && e.KeyCode == Keys.F4
                    || e.KeyCode == Keys.Escape))
            {
                var keyMessage = this.CreateMessageFromKeyEventArgs(e, true);
                this.ProcessCmdKey(ref keyMessage, e.KeyCode);
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// IsReady is set before Ready is raised, so handlers see true; an exception from a handler
        /// is shown in a message box, and the label is still hidden and the browser shown
        /// afterwards.
        /// </summary>
        private void OnReady()
        {
            this.IsReady = true;
            try
            {
                this.Ready?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            this.initializationLabel.Visible = false;
            this.webBrowser.Visible = true;
        }

        private void OpenInDefaultBrowserIfNeeded(String url)
        {
            var indexOfLastPart = this.Url.LastIndexOf("/", StringComparison.InvariantCultureIgnoreCase);
            if (indexOfLastPart < 0)
            {
                Console.WriteLine("[WARNING] Unexpected URL: {0}", this.Url);
                return;
            }
            var prefix = this.Url.Substring(0, indexOfLastPart);

            if (url.StartsWith(prefix))
            {
                String firstPart = this.DocumentationDomain;

                url = url.Replace("filters.en.html", "filters.html");
                this.BeginInvoke(() => SystemUtils.OpenHyperlink(firstPart + url.Substring(url.LastIndexOf("/", StringComparison.OrdinalIgnoreCase))));
            }
            else if (url.StartsWith("http"))
            {
                this.BeginInvoke(() => SystemUtils.OpenHyperlink(url));
            }
        }

        /// <summary>
        /// Url is stored before Source is set, so handlers run by this navigation compare against
        /// the new address.
        /// </summary>
        private void Navigate(Uri url)
        {
            ArgumentNullException.ThrowIfNull(url);

            this.Url = url.AbsoluteUri;
            this.webBrowser.Source = url;
        }

        /// <summary>
        /// Arguments go through EncodeJsString so quotes or backslashes cannot end the string literal. The
        /// result comes back JSON-encoded, so only a script returning boolean true yields true;
        /// errors are logged and give false.
        /// </summary>
        private async Task<Boolean> ShowInfo(String methodName, String noDocumentationString)
        {
            try
            {
                var jsCode = $"showInfo(\"{EncodeJsString(methodName)}\", \"{EncodeJsString(noDocumentationString)}\");";
                var result = await this.webBrowser.ExecuteScriptAsync(jsCode);

                return result == "true";
            }
            catch (Exception ex)
            {
                Console.WriteLine("[ERROR] showInfo exec: {0}", ex);
            }
            return false;
        }

        /// <summary>
        /// Passes NoDocumentationMessage as the second showInfo argument; false comes back when the
        /// script throws or returns anything other than true.
        /// </summary>
        public async Task<Boolean> ShowInfo(String methodName)
        {
            return await this.ShowInfo(methodName, this.NoDocumentationMessage);
        }

        /// <summary>
        /// Example: with FilterHtmlFolderName "x" the resolver is asked for site, x, filters.html
        /// and the path it returns is wrapped in a Uri.
        /// </summary>
        private Uri GetManPageUrl()
        {
            ArgumentNullException.ThrowIfNull(this.FilterHtmlFolderName);

            String textContentPath = this.resolver.Resolve("site", this.FilterHtmlFolderName, "filters.html");

            return new Uri(textContentPath);
        }

        /// <summary>
        /// A change that is not a new document, such as a jump within the page, is undone with
        /// GoBack when the address differs from Url, and the address is then offered to
        /// OpenInDefaultBrowserIfNeeded.
        /// </summary>
        private void WebBrowser_SourceChanged(object sender, CoreWebView2SourceChangedEventArgs e)
        {
            if (!e.IsNewDocument && webBrowser.Source.ToString() != this.Url)
            {
                webBrowser.GoBack();
                OpenInDefaultBrowserIfNeeded(webBrowser.Source.ToString());
            }
        }

        /// <summary>
        /// A navigation to any address other than the current Source is cancelled, so the view
        /// stays on its page; the address goes to OpenInDefaultBrowserIfNeeded instead.
        /// </summary>
        private void CoreWebView2_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            var url = e.Uri;
            if (url != this.webBrowser.Source.ToString())
            {
                this.OpenInDefaultBrowserIfNeeded(url);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// After each successful load the page gets a link to ../testtool_hacks/fix.css, resolved
        /// against the page's own address, and then runs the text of site/testtool_hacks/fixjs.js;
        /// neither script call is awaited.
        /// </summary>
        private void WebBrowser_NavigationCompleted(object sender, CoreWebView2NavigationCompletedEventArgs e)
        {
            if (!e.IsSuccess)
                return;

            webBrowser.ExecuteScriptAsync(@"var styleElement = document.createElement('link');
                                styleElement.href = '../testtool_hacks/fix.css';
                                styleElement.type = 'text/css';
                                styleElement.rel = 'stylesheet';
                                document.head.appendChild(styleElement);");

            String jsFixPath = this.resolver.Resolve("site", "testtool_hacks", "fixjs.js");
            webBrowser.ExecuteScriptAsync(File.ReadAllText(jsFixPath));
        }

        /// <summary>
        /// TryGetWebMessageAsString throws ArgumentException when the posted message is not a
        /// string, so such messages are ignored; only the exact string "ready" triggers OnReady.
        /// </summary>
        private void WebBrowser_WebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            try
            {
                if (e.TryGetWebMessageAsString() == "ready")
                {
                    OnReady();
                }
            }
            catch (ArgumentException)
            {
                // ignore exceptions
            }
        }

        private void CoreWebView2_NewWindowRequested(object sender, CoreWebView2NewWindowRequestedEventArgs e)
        {
            e.Handled = true;
            this.OpenInDefaultBrowserIfNeeded(e.Uri);
        }

        private String GetFixedRuntimePath()
        {
            return this.resolver.Resolve("WebViewRuntime");
        }

        private String GetRandomUserDataFolder()
        {
            return FilePathUtils.GetTempFilePath(null);
        }

        /// <summary>
        /// Builds a WM_KEYDOWN (0x0100) or WM_KEYUP (0x0101) message with the key code as wParam;
        /// lParam holds a repeat count of 1 in bit 0, e.KeyValue from bit 16 up and, for key up,
        /// bit 31. Example: Escape (27) on key down gives 0x001B0001.
        /// </summary>
        private Message CreateMessageFromKeyEventArgs(KeyEventArgs e, Boolean keyDown)
        {
            int m = keyDown ? 0x0100 : 0x0101;

            var keyValue = e.KeyCode;
            var keyData = (uint)(1 | e.KeyValue << 16 | 0 << 24 | 0 << 29 | 0 << 30 | (keyDown ? 0 : 1) << 31);

            return Message.Create(this.Handle, m, new IntPtr((int)keyValue), new IntPtr(keyData));
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            if (disposing && this.webBrowser != null)
            {
                this.webBrowser.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.initializationLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // WebBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(150, 150);
            this.webBrowser.TabIndex = 0;
            // 
            // initializationLabel
            // 
            this.initializationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.initializationLabel.Location = new System.Drawing.Point(0, 0);
            this.initializationLabel.Name = "initializationLabel";
            this.initializationLabel.Size = new System.Drawing.Size(150, 150);
            this.initializationLabel.TabIndex = 1;
            this.initializationLabel.Text = "Initializing...";
            this.initializationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WebControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.initializationLabel);
            this.Controls.Add(this.webBrowser);
            this.Name = "WebControl";
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private Microsoft.Web.WebView2.WinForms.WebView2 webBrowser;
        private System.Windows.Forms.Label initializationLabel;

        #endregion

        /// <summary>
        /// HttpUtility.JavaScriptStringEncode escapes quotes, backslashes and control characters
        /// without adding surrounding quotes, so callers supply their own; a"b becomes a\"b.
        /// </summary>
        internal static string EncodeJsString(string str)
        {
            return HttpUtility.JavaScriptStringEncode(str);
        }
    }
}
