namespace SystemDialogs;

/// <summary>
/// Each method returns null when the user cancels.
/// </summary>
public interface IFileSelectionService
{
    string[]? SelectFileToRead(SelectFileToReadOptions? options = null);
    string? SelectFileToWrite(SelectFileToWriteOptions? options = null);
    string[]? SelectFolder(SelectFolderOptions? options = null);
}
