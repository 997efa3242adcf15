namespace SystemDialogs;

/// <summary>
/// File and folder pickers shown over the provider's current window.
/// </summary>
public class FileSelectionServiceWinForms : IFileSelectionService
{
    private readonly IParentWindowProviderWinForms parentProvider;

    public FileSelectionServiceWinForms(IParentWindowProviderWinForms parentProvider)
    {
        this.parentProvider = parentProvider;
    }

    public string[]? SelectFileToRead(SelectFileToReadOptions? options = null)
    {
        options ??= new SelectFileToReadOptions();
        using var dlg = new OpenFileDialog { Multiselect = options.MultiSelect };
        return Show(dlg, options) ? dlg.FileNames : null;
    }

    public string? SelectFileToWrite(SelectFileToWriteOptions? options = null)
    {
        options ??= new SelectFileToWriteOptions();
        using var dlg = new SaveFileDialog();
        if (!string.IsNullOrEmpty(options.DefaultExtension))
        {
            dlg.DefaultExt = options.DefaultExtension;
            dlg.AddExtension = true;
        }
        return Show(dlg, options) ? dlg.FileName : null;
    }

    /// <summary>
    /// The WinForms folder browser picks one folder, so the array holds one path.
    /// </summary>
    public string[]? SelectFolder(SelectFolderOptions? options = null)
    {
        options ??= new SelectFolderOptions();
        using var dlg = new FolderBrowserDialog
        {
            Description = options.Description ?? string.Empty,
            SelectedPath = options.InitialDir ?? string.Empty,
            ShowNewFolderButton = options.AllowCreateFolder,
        };
        return dlg.ShowDialog(parentProvider.CurrentWindow) == DialogResult.OK ? [dlg.SelectedPath] : null;
    }

    private bool Show(FileDialog dlg, SelectFileOptionsBase options)
    {
        if (options.InitialDir is not null)
            dlg.InitialDirectory = options.InitialDir;
        if (options.FileName is not null)
            dlg.FileName = options.FileName;
        if (options.Filter is not null)
            dlg.Filter = options.Filter;
        // Runs before the dialog closes; Cancel keeps it open so the user can pick again.
        if (options.ValidatePath is not null)
        {
            dlg.FileOk += (_, e) =>
            {
                if (!options.ValidatePath(options, dlg.FileNames, out string error))
                {
                    MessageBox.Show(error, null, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                }
            };
        }
        return dlg.ShowDialog(parentProvider.CurrentWindow) == DialogResult.OK;
    }
}
