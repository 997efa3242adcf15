/*
 * A source of items of type T, read through GetItems.
 */
namespace PhotoTestTool2.CustomUI;

public interface IItemsProvider<T>
{
    IEnumerable<T> GetItems();
}
