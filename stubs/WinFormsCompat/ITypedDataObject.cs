// Stand-in for .NET 9's typed data object interface, which Mono's WinForms lacks (see README, 'Stand-ins').
namespace System.Windows.Forms;

/// <summary>A data object whose data can be read as a given type.</summary>
public interface ITypedDataObject : IDataObject
{
    bool TryGetData<T>(out T data);
    bool TryGetData<T>(string format, out T data);
}
