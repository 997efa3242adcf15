namespace SystemDialogs;

public interface IUserInteractionProvider : IMessageBoxProvider, IFileSelectionService, IShowInExplorer
{
}
