namespace SystemDialogs;

public interface IShowInExplorer
{
    /// <summary>Opens the path when openTarget is set, else shows it selected in its folder.</summary>
    void ShowInExplorer(string path, bool openTarget);
}
