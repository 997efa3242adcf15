using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.Foundation;

[DebuggerDisplay("{" + nameof(Value) + "}")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal readonly unsafe struct HANDLE : IEquatable<HANDLE>
{
    internal readonly void* Value;

    internal HANDLE(void* value)
    {
        Value = value;
    }

    internal HANDLE(nint value)
        : this((void*)value)
    {
    }

    internal static HANDLE Null => default;

    internal bool IsNull => (nuint)(nint)Value == 0U;

    public static implicit operator void*(HANDLE value) => value.Value;

    public static explicit operator HANDLE(void* value) => new(value);

    public static bool operator ==(HANDLE left, HANDLE right) => left.Value == right.Value;

    public static bool operator !=(HANDLE left, HANDLE right) => !(left == right);

    public bool Equals(HANDLE other) => Value == other.Value;

    public override bool Equals(object? obj) => obj is HANDLE other && Equals(other);

    public override int GetHashCode() => (int)Value;

    public override string ToString() => $"0x{(nuint)Value:x}";

    public static implicit operator nint(HANDLE value) => (nint)value.Value;

    public static explicit operator HANDLE(nint value) => new((void*)value);

    public static explicit operator HANDLE(nuint value) => new((void*)value);
}
