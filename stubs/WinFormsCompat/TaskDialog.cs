// Stand-in for .NET's TaskDialog and its page types, which Mono's WinForms lacks (see README, 'Stand-ins'):
// a real modal dialog with the page's texts and buttons, returning the button clicked.
using System.Collections;
using System.Text.RegularExpressions;

namespace System.Windows.Forms;

public enum TaskDialogStartupLocation
{
    CenterScreen = 0,
    CenterOwner = 1,
}

public sealed class TaskDialogIcon
{
    private TaskDialogIcon(Icon icon) => this.Icon = icon;

    internal Icon Icon { get; }

    public static TaskDialogIcon Information => new(SystemIcons.Information);
    public static TaskDialogIcon Warning => new(SystemIcons.Warning);
    public static TaskDialogIcon Error => new(SystemIcons.Error);
}

public class TaskDialogButton
{
    public TaskDialogButton(string? text = null) => this.Text = text;

    public string? Text { get; set; }

    public bool Enabled { get; set; } = true;

    /// <summary>Whether clicking the button closes the dialog.</summary>
    public bool AllowCloseDialog { get; set; } = true;

    /// <summary>Raised when the user clicks the button, before the dialog closes.</summary>
    public event EventHandler? Click;

    internal void OnClick() => this.Click?.Invoke(this, EventArgs.Empty);

    public static TaskDialogButton OK { get; } = new("OK");
    public static TaskDialogButton Cancel { get; } = new("Cancel");
}

public sealed class TaskDialogCommandLinkButton : TaskDialogButton
{
    public TaskDialogCommandLinkButton(string? text = null, string? descriptionText = null)
        : base(text) => this.DescriptionText = descriptionText;

    public TaskDialogCommandLinkButton(string? text, string? descriptionText, bool enabled, bool allowCloseDialog)
        : this(text, descriptionText)
    {
        this.Enabled = enabled;
        this.AllowCloseDialog = allowCloseDialog;
    }

    public string? DescriptionText { get; set; }
}

public sealed class TaskDialogButtonCollection : IEnumerable<TaskDialogButton>
{
    private readonly List<TaskDialogButton> buttons = [];

    public void Add(TaskDialogButton button) => this.buttons.Add(button);

    public IEnumerator<TaskDialogButton> GetEnumerator() => this.buttons.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
}

public sealed class TaskDialogVerificationCheckBox
{
    public TaskDialogVerificationCheckBox(string? text = null) => this.Text = text;

    public string? Text { get; set; }
    public bool Checked { get; set; }
}

public sealed class TaskDialogFootnote
{
    public string? Text { get; set; }
    public TaskDialogIcon? Icon { get; set; }
}

public sealed class TaskDialogLinkClickedEventArgs(string linkHref) : EventArgs
{
    public string LinkHref { get; } = linkHref;
}

public class TaskDialogPage
{
    public string? Caption { get; set; }
    public string? Heading { get; set; }
    public string? Text { get; set; }
    public TaskDialogIcon? Icon { get; set; }
    public TaskDialogButtonCollection Buttons { get; set; } = [];
    public TaskDialogButton? DefaultButton { get; set; }
    public TaskDialogVerificationCheckBox? Verification { get; set; }
    public TaskDialogFootnote? Footnote { get; set; }
    /// <summary>When set, closing the dialog or pressing Esc gives <see cref="TaskDialogButton.Cancel"/>.</summary>
    public bool AllowCancel { get; set; }
    /// <summary>When set, &lt;a href="..."&gt; in the footnote shows as a link that raises <see cref="LinkClicked"/>.</summary>
    public bool EnableLinks { get; set; }

    public event EventHandler<TaskDialogLinkClickedEventArgs>? LinkClicked;

    internal void OnLinkClicked(string href) => this.LinkClicked?.Invoke(this, new TaskDialogLinkClickedEventArgs(href));
}

public static class TaskDialog
{
    /// <summary>Shows the page modally and returns the button that closed it.</summary>
    public static TaskDialogButton ShowDialog(IWin32Window? owner, TaskDialogPage page, TaskDialogStartupLocation startupLocation = TaskDialogStartupLocation.CenterOwner)
    {
        ArgumentNullException.ThrowIfNull(page);
        using TaskDialogForm form = new(page, owner != null && startupLocation == TaskDialogStartupLocation.CenterOwner);
        form.ShowDialog(owner);
        // The checkbox state reaches the page only after the dialog has closed, unlike .NET's
        // TaskDialog, where Verification.Checked follows the box while the dialog is still
        // showing.
        if (form.Verification != null && page.Verification != null)
        {
            page.Verification.Checked = form.Verification.Checked;
        }
        return form.Clicked ?? TaskDialogButton.Cancel;
    }

    private sealed class TaskDialogForm : Form
    {
        private static readonly Regex Anchor = new("<a\\s+href=\"(?<href>[^\"]*)\"\\s*>(?<text>.*?)</a>", RegexOptions.IgnoreCase);

        public TaskDialogForm(TaskDialogPage page, bool centerOwner)
        {
            this.Text = page.Caption ?? string.Empty;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.StartPosition = centerOwner ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            this.ControlBox = page.AllowCancel;

            FlowLayoutPanel body = new() { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(12), MaximumSize = new Size(520, 0) };
            if (page.Icon != null || page.Heading != null)
            {
                FlowLayoutPanel top = new() { AutoSize = true, WrapContents = false };
                if (page.Icon != null)
                    top.Controls.Add(new PictureBox { Image = page.Icon.Icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize });
                if (page.Heading != null)
                    top.Controls.Add(NewLabel(page.Heading, new Font(this.Font.FontFamily, this.Font.Size * 1.25f, FontStyle.Bold)));
                body.Controls.Add(top);
            }
            if (page.Text != null)
                body.Controls.Add(NewLabel(page.Text, this.Font));

            FlowLayoutPanel standardButtons = new() { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Anchor = AnchorStyles.Right };
            foreach (TaskDialogButton button in page.Buttons)
            {
                Button control = button is TaskDialogCommandLinkButton link
                    ? new Button { Text = link.Text + (link.DescriptionText is null ? null : Environment.NewLine + link.DescriptionText), TextAlign = ContentAlignment.MiddleLeft, AutoSize = true, MinimumSize = new Size(400, 0) }
                    : new Button { Text = button.Text, AutoSize = true };
                control.Enabled = button.Enabled;
                control.Click += (_, _) => { button.OnClick(); this.Clicked = button; if (button.AllowCloseDialog) this.DialogResult = DialogResult.OK; };
                (button is TaskDialogCommandLinkButton ? body.Controls : standardButtons.Controls).Add(control);
                if (button == page.DefaultButton)
                    this.AcceptButton = control;
                if (button == TaskDialogButton.Cancel)
                    this.CancelButton = control;
            }

            if (page.Verification != null)
            {
                this.Verification = new CheckBox { Text = page.Verification.Text, Checked = page.Verification.Checked, AutoSize = true };
                body.Controls.Add(this.Verification);
            }
            body.Controls.Add(standardButtons);

            if (page.Footnote?.Text != null)
            {
                Match anchor = Anchor.Match(page.Footnote.Text);
                // With EnableLinks, this stub turns only the footnote's first <a href="..."> into
                // a clickable link, and any later anchors show as plain text. .NET also makes such
                // anchors clickable in the page Text, but here page Text is always drawn as a
                // plain label, so its markup shows as typed.
                if (page.EnableLinks && anchor.Success)
                {
                    string text = Anchor.Replace(page.Footnote.Text, "${text}");
                    LinkLabel footnote = new() { Text = text, AutoSize = true, MaximumSize = new Size(480, 0) };
                    // The link starts at the first anchor's index in the original footnote text.
                    // That index is still right after the Replace, because only text from the
                    // anchor onward changes.
                    footnote.Links.Add(anchor.Index, anchor.Groups["text"].Length, anchor.Groups["href"].Value);
                    footnote.LinkClicked += (_, e) => page.OnLinkClicked((string)e.Link.LinkData);
                    body.Controls.Add(footnote);
                }
                else
                {
                    body.Controls.Add(NewLabel(page.Footnote.Text, this.Font));
                }
            }
            this.Controls.Add(body);
        }

        public TaskDialogButton? Clicked { get; private set; }

        public CheckBox? Verification { get; }

        private static Label NewLabel(string text, Font font)
            => new() { Text = text, Font = font, AutoSize = true, MaximumSize = new Size(480, 0) };
    }
}
