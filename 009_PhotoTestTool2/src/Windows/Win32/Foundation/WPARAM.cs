using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.Foundation;

[DebuggerDisplay("{" + nameof(Value) + "}")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal readonly struct WPARAM : IEquatable<WPARAM>
{
    internal readonly nuint Value;

    internal WPARAM(nuint value)
    {
        Value = value;
    }

    public static implicit operator nuint(WPARAM value) => value.Value;

    public static implicit operator WPARAM(nuint value) => new(value);

    public static bool operator ==(WPARAM left, WPARAM right) => left.Value == right.Value;

    public static bool operator !=(WPARAM left, WPARAM right) => !(left == right);

    public bool Equals(WPARAM other) => Value == other.Value;

    public override bool Equals(object? obj) => obj is WPARAM other && Equals(other);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => $"0x{Value:x}";
}
