namespace PhotoTestTool2.CustomUI.CollectionEditor;

/// <summary>
/// Optional service of the collection editor: items it adds when it opens, and the items whose
/// property editor it runs at once.
/// </summary>
public interface IStartupService<T>
{
    T[] GetAdditionalItems(IItemDescriptor<T> descriptor);

    T[] GetItemsToEdit(T[] additionalItems, out string caption);
}
