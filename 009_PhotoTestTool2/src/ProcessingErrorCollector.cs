/*
 * Sends each reported error to one error window, which is made on first use and shown as owned by
 * the given form. The window collects the messages, and it is shown again whenever it is hidden.
 */
namespace PhotoTestTool2;

/// <summary>
/// Раскидывает ошибки. В сообщения.
/// </summary>
internal class ProcessingErrorCollector : IErrorCollector, IDisposable
{
    private ProcessingErrorsForm? errorsDlg;
    private Form ownerWindow;

    public ProcessingErrorCollector(Form owner)
    {
        this.ownerWindow = owner;
    }

    public void ReportError(string message)
    {
        // Made only once and then reused, so later errors append to the same text.
        if (errorsDlg == null)
        {
            errorsDlg = new ProcessingErrorsForm();
        }

        if (!errorsDlg.Visible)
        {
            errorsDlg.Show(this.ownerWindow);
        }

        errorsDlg.ReportError(message);
    }

    public void Reset()
    {
        errorsDlg?.Reset();
        errorsDlg?.Close();
    }

    private bool disposedValue;

    /// <summary>
    /// The disposedValue flag makes repeated Dispose calls do nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                errorsDlg?.Dispose();
            }

            disposedValue = true;
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
