/*
 * An item source that also exposes a Supported flag.
 */
namespace PhotoTestTool2.CustomUI;

public interface IItemsProviderEx<T> : IItemsProvider<T>
{
    bool Supported { get; }
}
