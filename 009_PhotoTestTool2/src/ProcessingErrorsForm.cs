/*
 * Tool window that gathers error messages in a read-only text box. When the user closes it or
 * presses Escape it hides instead of closing, so its owner can show it again with the text kept.
 */
using CoreUI.GoogleAnalytics;
using PhotoTestTool2.Properties;

namespace PhotoTestTool2;

public partial class ProcessingErrorsForm : GATrackedForm, IErrorCollector
{
    public ProcessingErrorsForm()
    {
        InitializeComponent();

        this.Text = StringResources.MBTitleError;
    }

    public void ReportError(string message)
    {
        // The first message goes in without a divider. Text that is only whitespace counts as
        // empty. Reporting "A" and then "B" gives "A", a line break, the divider, a line break,
        // then "B".
        if (string.IsNullOrWhiteSpace(txtErrors.Text))
        {
            txtErrors.Text = message;
            return;
        }

        txtErrors.AppendText(Environment.NewLine + StringResources.AccumulatedErrorsDivider
            + Environment.NewLine + message);
    }

    public void Reset()
    {
        txtErrors.Text = string.Empty;
    }

    private void ProcessingErrorsForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Only user closes become a hide. Other close reasons, such as the owner or the
        // application closing, go ahead.
        if (e.CloseReason == CloseReason.UserClosing)
        {
            this.Hide();
            e.Cancel = true;
        }
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        if (keyData == Keys.Escape)
        {
            this.Hide();
            return true;
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }
}
