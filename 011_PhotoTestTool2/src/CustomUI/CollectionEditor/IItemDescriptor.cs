namespace PhotoTestTool2.CustomUI.CollectionEditor;

public interface IItemDescriptor<T>
{
}
