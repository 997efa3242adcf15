using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.Foundation;

[DebuggerDisplay("{" + nameof(Value) + "}")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal readonly unsafe struct HWND : IEquatable<HWND>
{
    internal readonly void* Value;

    internal HWND(void* value)
    {
        Value = value;
    }

    internal HWND(nint value)
        : this((void*)value)
    {
    }

    internal static HWND Null => default;

    internal bool IsNull => (nuint)(nint)Value == 0U;

    public static implicit operator void*(HWND value) => value.Value;

    public static explicit operator HWND(void* value) => new(value);

    public static bool operator ==(HWND left, HWND right) => left.Value == right.Value;

    public static bool operator !=(HWND left, HWND right) => !(left == right);

    public bool Equals(HWND other) => Value == other.Value;

    public override bool Equals(object? obj) => obj is HWND other && Equals(other);

    public override int GetHashCode() => (int)Value;

    public override string ToString() => $"0x{(nuint)Value:x}";

    public static implicit operator nint(HWND value) => (nint)value.Value;

    public static explicit operator HWND(nint value) => new((void*)value);

    public static explicit operator HWND(nuint value) => new((void*)value);

    public static implicit operator HANDLE(HWND value) => new(value.Value);
}
