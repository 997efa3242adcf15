/*
 * Shows WPF open and save file dialogs and an Ookii folder browser, each set up from an options
 * object that falls back to a default-constructed one when null. Each dialog is shown modal to the
 * provider's current window when there is one, and unowned otherwise. Any dialog result other than
 * true counts as a cancel and returns null. When ValidatePath is set, a FileOk handler runs it on
 * the chosen names before the dialog closes; if it fails, it shows an error box and keeps the
 * dialog open.
 */
using System.Windows;
using Microsoft.Win32;
using Ookii.Dialogs.Wpf;

namespace SystemDialogs;

public class FileSelectionService : IFileSelectionService
{
    /// <summary>
    /// Read again on every ShowDialog call, so the owner window is the one current when the dialog
    /// opens, not when this service was built.
    /// </summary>
    private readonly IParentWindowProviderWPF parentProvider;

    public FileSelectionService(IParentWindowProviderWPF parentProvider)
    {
        this.parentProvider = parentProvider;
    }

    public string?[] SelectFileToRead(SelectFileToReadOptions? options)
    {
        options ??= new SelectFileToReadOptions();
        
        var dlg = new OpenFileDialog { Multiselect = options.MultiSelect };

        if (options.InitialDir is not null)
            dlg.InitialDirectory = options.InitialDir;

        if (options.FileName is not null) 
            dlg.FileName = options.FileName;
        
        if (options.Filter is not null)
            dlg.Filter = options.Filter;

        if (options.ValidatePath is not null)
            dlg.FileOk += (sender, e) => DlgOnFileOk(dlg, e, options);

        // ShowDialog returns bool?, so both false and null take the cancel path.
        if ((parentProvider.CurrentWindow == null ? dlg.ShowDialog() : dlg.ShowDialog(parentProvider.CurrentWindow)) !=
            true) return null;

        // With MultiSelect off, FileNames still holds the single chosen path as a one-element
        // array.
        return dlg.FileNames!;
    }

    public string? SelectFileToWrite(SelectFileToWriteOptions? options)
    {
        options ??= new SelectFileToWriteOptions();
        
        var dlg = new SaveFileDialog();
        
        if (options.InitialDir is not null)
            dlg.InitialDirectory = options.InitialDir;

        if (options.FileName is not null) 
            dlg.FileName = options.FileName;
        
        if (options.Filter is not null)
            dlg.Filter = options.Filter;
        
        if (!string.IsNullOrEmpty(options.DefaultExtension))
        {
            dlg.DefaultExt = options.DefaultExtension;
            // With AddExtension on, a name typed without an extension gets DefaultExt appended,
            // e.g. "report" with DefaultExt "txt" becomes "report.txt".
            dlg.AddExtension = true;
        }

        if (options.ValidatePath is not null)
            dlg.FileOk += (sender, e) => DlgOnFileOk(dlg, e, options);

        if ((parentProvider.CurrentWindow == null ? dlg.ShowDialog() : dlg.ShowDialog(parentProvider.CurrentWindow)) != true)
            return null;

        return dlg.FileName!;
    }

    public string?[] SelectFolder(SelectFolderOptions? options)
    {
        options ??= new SelectFolderOptions();

        var dialog = new VistaFolderBrowserDialog
        {
            Description = options.Description,
            SelectedPath = options.InitialDir,
            ShowNewFolderButton = false,
            Multiselect = options.Multiselect
        };

        if ((parentProvider.CurrentWindow == null ? dialog.ShowDialog() : dialog.ShowDialog(parentProvider.CurrentWindow)) != true)
            return null;

        // A single selection is wrapped in a one-element array, so callers get the same array
        // shape in both modes.
        if (!options.Multiselect)
            return [dialog.SelectedPath];
        
        return dialog.SelectedPaths!;
    }

    /// <summary>
    /// The validator gets the options and every selected name; true lets the dialog close.
    /// Otherwise the error text is shown with no caption, and setting Cancel keeps the dialog open
    /// so the user can choose again.
    /// </summary>
    private void DlgOnFileOk(FileDialog dlg, System.ComponentModel.CancelEventArgs e, SelectFileOptionsBase options)
    {
        if (options.ValidatePath!(options, dlg.FileNames!, out var error)) return;
        
        MessageBox.Show(error, null, MessageBoxButton.OK, MessageBoxImage.Error);
        e.Cancel = true;
    }
}
