namespace SystemDialogs;

/// <summary>
/// Forwards each call to the service given for it.
/// </summary>
public abstract class UserInteractionProvider : IUserInteractionProvider
{
    protected readonly IMessageBoxProvider msgBoxProvider;
    protected readonly IFileSelectionService fileSelectionService;
    protected readonly IShowInExplorer showInExplorerImpl;

    protected UserInteractionProvider(IMessageBoxProvider msgBoxProvider, IFileSelectionService fileSelectionService,
        IShowInExplorer showInExplorer)
    {
        this.msgBoxProvider = msgBoxProvider;
        this.fileSelectionService = fileSelectionService;
        this.showInExplorerImpl = showInExplorer;
    }

    public UserResponse Show(string text, string? caption = null, UserResponseOption buttons = UserResponseOption.OK,
        MessageType icon = MessageType.None, MessageDefaultButton defaultButton = MessageDefaultButton.Button1,
        string? helpFilePath = null)
        => msgBoxProvider.Show(text, caption, buttons, icon, defaultButton, helpFilePath);

    public string[]? SelectFileToRead(SelectFileToReadOptions? options = null) => fileSelectionService.SelectFileToRead(options);

    public string? SelectFileToWrite(SelectFileToWriteOptions? options = null) => fileSelectionService.SelectFileToWrite(options);

    public string[]? SelectFolder(SelectFolderOptions? options = null) => fileSelectionService.SelectFolder(options);

    public void ShowInExplorer(string path, bool openTarget) => showInExplorerImpl.ShowInExplorer(path, openTarget);
}
