namespace TemplateDebugger.Core;

/// <summary>
/// Sets a value for the lifetime of a using scope and puts the previous value back on Dispose.
/// The two-argument form is for flags: it sets the negation of the current value.
/// </summary>
public sealed class ValueKeeper<T> : IDisposable
{
    private readonly Action<T> setter;
    private readonly T previous;

    public ValueKeeper(Func<T> getter, Action<T> setter, T value)
    {
        this.setter = setter;
        previous = getter();
        setter(value);
    }

    public ValueKeeper(Func<T> getter, Action<T> setter)
        : this(getter, setter, (T)(object)!(bool)(object)getter()!)
    {
    }

    public void Dispose() => setter(previous);
}
