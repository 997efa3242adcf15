namespace PhotoTestTool2.CustomUI.CollectionEditor;

/// <summary>
/// Gives editors run from the collection editor its working list.
/// </summary>
public interface ICurrentListService<T>
{
    IReadOnlyList<T> CurrentList { get; }
}
