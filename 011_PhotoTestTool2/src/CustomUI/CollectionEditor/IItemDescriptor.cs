using SystemDialogs;

namespace PhotoTestTool2.CustomUI.CollectionEditor;

/// <summary>What the collection editor needs to know about the items it edits.</summary>
public interface IItemDescriptor<T>
{
    void Init(IMessageBoxProvider messageBoxProvider);
    string GetItemSourceName();
    IEnumerable<Type> CreateNewItemTypes();
    T Create();
    T CreateSilent(Type type);
    string GetName(T item);
    string DocumentationId(T item);
    string DocumentationId(Type type);
    bool GetEnabled(T item);
    void SetEnabled(T item, bool enabled);
    bool CanCopy(T item);
    bool CanDelete(T item);
    bool CanDisable(T item);
    bool Validate(List<T> items);
    /// <summary>Items as the editor shows them (Unwrap) and as they are stored back (Wrap).</summary>
    IEnumerable<T> Wrap(IEnumerable<T> items);
    IEnumerable<T> Unwrap(IEnumerable<T> items);
    bool ClipboardHasItems();
    void CopyToClipboard(T[] items);
    T[] CopyFromClipboard();
}
