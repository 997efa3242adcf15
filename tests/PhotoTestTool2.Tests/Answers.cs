using SystemDialogs;

/// <summary>
/// The user as the tests answer: each message kept and answered with <paramref name="answer"/>, the file to write and the
/// folder given (null: the user cancels), no file to read.
/// </summary>
internal sealed class Answers(string? fileToWrite = null, UserResponse answer = UserResponse.OK, string? folder = null) : IUserInteractionProvider
{
    public List<string> Messages { get; } = [];
    public int FilesAsked { get; private set; }
    public string? FolderAskedAt { get; private set; }

    public UserResponse Show(string text, string? caption = null, UserResponseOption buttons = UserResponseOption.OK,
        MessageType icon = MessageType.None, MessageDefaultButton defaultButton = MessageDefaultButton.Button1, string? helpFilePath = null)
    {
        Messages.Add(text);
        return answer;
    }

    public string[]? SelectFileToRead(SelectFileToReadOptions? options = null) => null;

    public string? SelectFileToWrite(SelectFileToWriteOptions? options = null)
    {
        FilesAsked++;
        return fileToWrite;
    }

    public string[]? SelectFolder(SelectFolderOptions? options = null)
    {
        FolderAskedAt = options?.InitialDir;
        return folder == null ? null : [folder];
    }

    public void ShowInExplorer(string path, bool openTarget) { }
}
