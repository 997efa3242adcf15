using SystemDialogs;

/// <summary>
/// The user as the tests answer: each message kept and answered with <paramref name="answer"/>, the file to write and the
/// folder given (null: the user cancels), the files to read queued in <see cref="FilesToRead"/>.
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

    /// <summary>The answers to the next questions for a file to read, in order; none is a cancel.</summary>
    public Queue<string> FilesToRead { get; } = new();

    public string[]? SelectFileToRead(SelectFileToReadOptions? options = null) => FilesToRead.Count > 0 ? [FilesToRead.Dequeue()] : null;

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
