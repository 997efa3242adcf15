namespace IOLib;

/// <summary>
/// The resolver WebControl names: resource paths against the folder the program runs from.
/// </summary>
public class WinResolver : AppFolderResourcesPathResolver
{
}
