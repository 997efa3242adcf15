using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
namespace SystemDialogs;

[System.Diagnostics.DebuggerNonUserCode]
public partial class ScrollableMessageBoxForm : Form
{
    /// <summary>
    /// Stored by SetDialogButtons and read in the Shown handler, because the default button's index
    /// counts only visible buttons.
    /// </summary>
    private MessageBoxDefaultButton defaultButton;
    /// <summary>
    /// Used by SetSize to keep the form wide enough for the visible buttons.
    /// </summary>
    private int visibleButtonsCount;

    private ScrollableMessageBoxForm()
    {
        InitializeComponent();
        // If MessageBoxFont is null, an 8-point font is used instead.
        textBoxMessage.Font = SystemFonts.MessageBoxFont ?? new Font(new FontFamily("Microsoft Sans Serif"), 8);
        // KeyPreview lets the form's KeyUp handler see Ctrl+C even while a button has focus.
        KeyPreview = true;
    }

    public static DialogResult Show(IWin32Window? owner, string text, string? caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
    {
        using ScrollableMessageBoxForm messageBox = new ScrollableMessageBoxForm();
        if (string.IsNullOrEmpty(caption))
        {
            // A null or empty caption becomes a single space.
            caption = " ";
        }
        messageBox.Text = caption;
        messageBox.textBoxMessage.Text = text;
        messageBox.SetDialogButtons(buttons, defaultButton);
        // The icon must be set before SetSize, because a missing icon widens the text box and
        // SetSize derives its margins from the text box size.
        messageBox.SetDialogIcon(icon);
        messageBox.SetSize(owner, text);

        // The using declaration disposes the form once ShowDialog returns.
        return messageBox.ShowDialog(owner);
    }

    /// <summary>
    /// Do not dispose the returned bitmap
    /// https://stackoverflow.com/questions/2152302/how-do-i-read-stock-icons-in-c-sharp#:~:text=new%20Icon(SystemIcons.Information%2C%2040%2C%2040).ToBitmap()%3B
    /// </summary>
    static readonly Dictionary<MessageBoxIcon, Bitmap> iconsCache = new();
    /// <summary>
    /// Guards iconsCache, which is static and therefore shared by every dialog instance.
    /// </summary>
    static readonly object iconsCacheLockObj = new object();

    private void SetDialogIcon(MessageBoxIcon icon)
    {
        Bitmap? bitmap;
        lock (iconsCacheLockObj)
        {
            //We need to create icons from system. 
            // So then just cache created icons
            if (!iconsCache.TryGetValue(icon, out bitmap))
            {
                // The enum aliases Error, Stop, Warning and Information share values with these
                // names, so they land in the same arms. Any undefined value throws before anything
                // is cached.
                StockIconId? stockIconId = icon switch
                {
                    MessageBoxIcon.None => null,
                    MessageBoxIcon.Hand => StockIconId.Error,
                    MessageBoxIcon.Question => StockIconId.Help,
                    MessageBoxIcon.Exclamation => StockIconId.Warning,
                    MessageBoxIcon.Asterisk => StockIconId.Info,
                    _ => throw new ArgumentOutOfRangeException(nameof(icon), icon, null)
                };

                // MessageBoxIcon.None gets no stock icon, so the bitmap stays null.
                Icon? iconSource = stockIconId == null ? null : SystemIcons.GetStockIcon((StockIconId)stockIconId, StockIconOptions.Default);

                try
                {
                    bitmap = iconSource?.ToBitmap();
                    // Null is cached for None too, so later None requests also skip the lookup.
                    // TryGetValue under the lock keeps Add from meeting a duplicate key.
                    iconsCache.Add(icon, bitmap);
                }
                finally
                {
                    // The source Icon is disposed either way, and only the bitmap made from it is
                    // kept.
                    iconSource?.Dispose();
                }
            }
        }

        pictureBoxForIcon.Image = bitmap;
        // With no icon, the picture box is hidden and the text box takes its 32 pixels: from the
        // designer's values, Left goes from 50 to 18 and Width from 200 to 232.
        if (bitmap == null)
        {
            pictureBoxForIcon.Visible = false;
            textBoxMessage.Left -= pictureBoxForIcon.Width;
            textBoxMessage.Width += pictureBoxForIcon.Width;
        }
    }

    private void SetDialogButtons(MessageBoxButtons buttons, MessageBoxDefaultButton defButton)
    {
        // Buttons fill from the right. One-button sets use button3, two-button sets use button2
        // and button3, and any unused button stays hidden as the designer left it.
        switch (buttons)
        {
            case MessageBoxButtons.YesNoCancel:
                button1.Visible = true;
                button1.Text = GetButtonText(DialogResult.Yes);
                button1.DialogResult = DialogResult.Yes;
                button2.Visible = true;
                button2.Text = GetButtonText(DialogResult.No);
                button2.DialogResult = DialogResult.No;
                button3.Visible = true;
                button3.Text = GetButtonText(DialogResult.Cancel);
                button3.DialogResult = DialogResult.Cancel;

                visibleButtonsCount = 3;
                // CancelButton makes Esc return that button's result.
                CancelButton = button3;
                break;
            case MessageBoxButtons.OKCancel:
                button2.Visible = true;
                button2.Text = GetButtonText(DialogResult.OK);
                button2.DialogResult = DialogResult.OK;
                button3.Visible = true;
                button3.Text = GetButtonText(DialogResult.Cancel);
                button3.DialogResult = DialogResult.Cancel;

                visibleButtonsCount = 2;
                CancelButton = button3;
                break;
            case MessageBoxButtons.RetryCancel:
                button2.Visible = true;
                button2.Text = GetButtonText(DialogResult.Retry);
                button2.DialogResult = DialogResult.Retry;
                button3.Visible = true;
                button3.Text = GetButtonText(DialogResult.Cancel);
                button3.DialogResult = DialogResult.Cancel;

                visibleButtonsCount = 2;
                CancelButton = button3;
                break;
            case MessageBoxButtons.YesNo:
                button2.Visible = true;
                button2.Text = GetButtonText(DialogResult.Yes);
                button2.DialogResult = DialogResult.Yes;
                button3.Visible = true;
                button3.Text = GetButtonText(DialogResult.No);
                button3.DialogResult = DialogResult.No;

                visibleButtonsCount = 2;
                // YesNo and AbortRetryIgnore have no cancel choice, so the close box is removed
                // and no CancelButton is set.
                ControlBox = false;
                break;
            case MessageBoxButtons.AbortRetryIgnore:
                button1.Visible = true;
                button1.Text = GetButtonText(DialogResult.Abort);
                button1.DialogResult = DialogResult.Abort;
                button2.Visible = true;
                button2.Text = GetButtonText(DialogResult.Retry);
                button2.DialogResult = DialogResult.Retry;
                button3.Visible = true;
                button3.Text = GetButtonText(DialogResult.Ignore);
                button3.DialogResult = DialogResult.Ignore;

                visibleButtonsCount = 3;
                ControlBox = false;
                break;
            // Matched through a guard instead of a constant pattern. Here Cancel is on the left
            // (button1) and is also the CancelButton.
            case var _ when buttons == MessageBoxButtons.CancelTryContinue:
                button1.Visible = true;
                button1.Text = GetButtonText(DialogResult.Cancel);
                button1.DialogResult = DialogResult.Cancel;
                button2.Visible = true;
                button2.Text = GetButtonText(DialogResult.TryAgain);
                button2.DialogResult = DialogResult.TryAgain;
                button3.Visible = true;
                button3.Text = GetButtonText(DialogResult.Continue);
                button3.DialogResult = DialogResult.Continue;
                visibleButtonsCount = 3;
                CancelButton = button1;
                break;
            // OK and any value not listed above give a single OK button.
            default:
                button3.Visible = true;
                button3.Text = GetButtonText(DialogResult.OK);
                button3.DialogResult = DialogResult.OK;

                visibleButtonsCount = 1;
                CancelButton = button3;
                break;
        }
        // Only stored here; it is applied in the Shown handler.
        this.defaultButton = defButton;
    }

    /// <summary>
    /// Measures by putting the text into the real text box and asking for its preferred size, so
    /// the box's own font and settings apply. It overwrites the box's Text and WordWrap, which
    /// SetSize later restores. With no size given, the proposal is zero width and unbounded height.
    /// </summary>
    Size MeasureString(string text, bool wordWrap = false, Size? proposedSize = default)
    {
        proposedSize ??= new Size(0, int.MaxValue);

        textBoxMessage.WordWrap = wordWrap;
        textBoxMessage.Text = text;
        return textBoxMessage.GetPreferredSize(proposedSize.Value);
    }

    /// <summary>
    /// Estimates one dialog unit in pixels from the alphabet's measured width. For example, a width
    /// of 312 px gives 312 / 26 = 12, and (12 + 1) / 2 = 6.5.
    /// </summary>
    private float GetDluInPixels()
    {
        var alphabetWidth = MeasureString("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz").Width;
        var avgLetterWidth = alphabetWidth / 26f;
        // https://stackoverflow.com/questions/188418/winforms-control-size-in-pixels
        return (avgLetterWidth + 1) / 2;
    }

    /// <summary>
    /// Picks the narrowest of several candidate widths at which the wrapped text fits the screen
    /// height, and falls back to the widest candidate plus scroll bar room when none fits.
    /// </summary>
    void SetSize(IWin32Window? owner, string text)
    {
        // Saved because MeasureString overwrites both, and they are put back at the end.
        bool initialWrap = textBoxMessage.WordWrap;
        string initialText = textBoxMessage.Text;

        // Capped to the working area of the owner's screen, or to the primary working area when
        // there is no owner.
        this.MaximumSize = owner switch
        {
            not null => Screen.FromHandle(owner.Handle).WorkingArea.Size,
            _ => SystemInformation.WorkingArea.Size
        };

        // Form size minus text box size, used to convert between text box sizes and form sizes.
        Size marginBetweenTheTextBoxAndFormEdges = new Size(Width - textBoxMessage.Width, Height - textBoxMessage.Height);

        // Width of the widest single line, unwrapped. Only Environment.NewLine splits lines, and
        // empty text still yields one empty line, so Max has input.
        int maxWidthForOneLineOfTheText = text.Split([Environment.NewLine], StringSplitOptions.None)
            .Max(x => MeasureString(x).Width);

        // Candidates are the natural width, a quarter of 278 dialog units, and 5/8, 6/8 and 7/8 of
        // the maximum width. For a 1920 px working area these are 1200, 1440 and 1680. Each then
        // has the margin subtracted so it becomes a text box width.
        int[] widthSizesToTry = new[]
        {
            maxWidthForOneLineOfTheText + marginBetweenTheTextBoxAndFormEdges.Width,
            // 1/4 of message box recommend size (278 dlu)
            (int)Math.Round(GetDluInPixels() * 278 / 4, MidpointRounding.AwayFromZero),
            (int)Math.Round(this.MaximumSize.Width * 5d / 8, MidpointRounding.AwayFromZero),
            (int)Math.Round(this.MaximumSize.Width * 6d / 8, MidpointRounding.AwayFromZero),
            (int)Math.Round(this.MaximumSize.Width * 7d / 8, MidpointRounding.AwayFromZero),
        }.Select(x => x - marginBetweenTheTextBoxAndFormEdges.Width).ToArray();
        // Sorted ascending so the search below prefers the narrowest width that fits.
        Array.Sort(widthSizesToTry);
        //Each text of the text box will be clipped +- to the width of the text box, so we encounter the more automatic wraps as it need to fit more readable
        var messageTextPossibleSize = widthSizesToTry.Select(x =>
        {
            Size proposedSize = new Size(x, int.MaxValue);
            // Each candidate is measured with the box's original word-wrap setting, and narrower
            // widths wrap more and grow taller.
            return MeasureString(text, initialWrap, proposedSize);
        }).ToList();

        bool needToIncludeScrollBarWidth = false;
        //Try to fit on the screen vertically...
        Size? messageTextOptimalSize = messageTextPossibleSize.FirstOrDefault(x => x.Height < this.MaximumSize.Height - marginBetweenTheTextBoxAndFormEdges.Height);
        if (messageTextOptimalSize is null || messageTextOptimalSize.Value.IsEmpty)
        {
            //If we are not able on vertical, then try to select the max available width
            // We select the max available width
            messageTextOptimalSize = messageTextPossibleSize.MaxBy(x => x.Width);
            // The text will overflow vertically, so room is added for the vertical scroll bar.
            needToIncludeScrollBarWidth = true;
        }

        // Adding the margin back turns the text size into a form size.
        Size messageTextOptimalSizeWithMargin = messageTextOptimalSize.Value + marginBetweenTheTextBoxAndFormEdges;
        // Mono keeps the vertical scroll bar's width free in the text box even while the bar is hidden, and shows
        // the bar unless the box is a pixel taller than its text.
        bool mono = Type.GetType("Mono.Runtime") != null;
        if (needToIncludeScrollBarWidth || mono)
        {
            messageTextOptimalSizeWithMargin.Width += SystemInformation.VerticalScrollBarWidth;
        }
        messageTextOptimalSizeWithMargin.Height += mono ? 1 : 0;

        //The width should not be less, then position the left edge of the most right button + the buttons offset from the left of the window
        int measuredButtonWidth = visibleButtonsCount * (Width - button3.Left);
        if (messageTextOptimalSizeWithMargin.Width < measuredButtonWidth)
        {
            messageTextOptimalSizeWithMargin.Width = measuredButtonWidth;
        }

        // The form clamps this to its MaximumSize and MinimumSize.
        Size = messageTextOptimalSizeWithMargin;

        // https://stackoverflow.com/questions/2125338/how-do-i-automatically-resize-a-form-to-fit-rich-text-box-text
        //Restore wordwrap
        textBoxMessage.WordWrap = initialWrap;
        // Restores the message text that Show set before calling SetSize.
        textBoxMessage.Text = initialText;
    }

    private string? GetButtonText(DialogResult command)
    {
        // The string index is the DialogResult value minus one. For example, Cancel (2) asks for
        // index 1.
        return NativeMethods.MB_GetString(Convert.ToInt32(command) - 1);
    }

    private void ScrollableMessageBoxForm_KeyUp(object? sender, KeyEventArgs e)
    {
        // Matches Ctrl together with either C or Insert.
        if (e is { Control: true, KeyCode: Keys.C or Keys.Insert })
        {
            StringBuilder copyString = new StringBuilder();

            copyString.AppendLine("---------------------------");
            copyString.AppendLine(Text);
            copyString.AppendLine("---------------------------");
            copyString.AppendLine(textBoxMessage.Text);
            copyString.AppendLine("---------------------------");
            var buttons = new[] { button1, button2, button3 };
            // Ampersands mark mnemonics in button text, so they are dropped from the copied
            // labels.
            var visibleButtonLabels = buttons.Where(x => x.Visible).Select(x => x.Text.Replace("&", string.Empty));
            copyString.AppendLine(string.Join("   ", visibleButtonLabels));
            copyString.AppendLine("---------------------------");
            Clipboard.SetText(copyString.ToString());
        }
    }

    private void ScrollableMessageBoxForm_Shown(object? sender, EventArgs e)
    {
        //Confirmed, that on MessageBoxDefaultButton.Button1 the actual first button is used as default
        Button[] buttons = new[] { button1, button2, button3 }.Where(x => x.Visible).ToArray();
        // Button1 to Button3 count among the visible buttons only. With OKCancel, Button1 picks
        // OK, which is button2, and any other value picks the first.
        int index = defaultButton switch
        {
            MessageBoxDefaultButton.Button1 => 0,
            MessageBoxDefaultButton.Button2 => 1,
            MessageBoxDefaultButton.Button3 => 2,
            _ => 0
        };
        // An index past the visible buttons falls back to the first. For example, Button3 with
        // only OK shown gives 0.
        if (index >= buttons.Length)
        {
            index = 0;
        }
        var defaultBtn = buttons[index];
        defaultBtn.Focus();
        // AcceptButton makes Enter click the default button.
        AcceptButton = defaultBtn;

        // https://stackoverflow.com/questions/2966860/centering-modal-dialog-in-chrome-windows-form-does-not-work-process-timing-re
        // When Windows Forms invokes Form.ShowDialog() to display a form, Windows Forms creates a new
        // modal message loop. As other messages continue to be processed in the original loop, you
        // may see inconsistent behavior, such as Windows messages related to the form being shown
        // before the Load or Shown events are raised.
        //To address this inconsistency, it is recommended that all initialization and processing
        //code be moved from the Load event to the Shown event whenever possible.
        if (Owner is null)
        {
            // The form is centered again here, after SetSize has changed its size.
            CenterToScreen();
        }
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// https://learn.microsoft.com/en-us/windows/win32/dlgbox/using-dialog-boxes#creating-message-boxes-without-using-functions-provided-by-the-system
    /// 
    /// https://stackoverflow.com/questions/49068280/how-to-access-the-resources-inside-user32-dll-from-c-sharp-net
    /// </summary>
    private static class NativeMethods
    {

        [DllImport("user32.dll", EntryPoint = "MB_GetString", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr MB_GetStringNative(int strId);

        /// <summary>
        /// Gives callers a managed string instead of the raw pointer from user32.
        /// </summary>
        public static string? MB_GetString(int cmdId)
            => Marshal.PtrToStringAuto(MB_GetStringNative(cmdId));
    }
}
