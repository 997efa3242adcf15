using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace Windows.Win32.Foundation;

[DebuggerDisplay("{" + nameof(Value) + "}")]
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal readonly struct LRESULT : IEquatable<LRESULT>
{
    internal readonly nint Value;

    internal LRESULT(nint value)
    {
        Value = value;
    }

    public static implicit operator nint(LRESULT value) => value.Value;

    public static implicit operator LRESULT(nint value) => new(value);

    public static bool operator ==(LRESULT left, LRESULT right) => left.Value == right.Value;

    public static bool operator !=(LRESULT left, LRESULT right) => !(left == right);

    public bool Equals(LRESULT other) => Value == other.Value;

    public override bool Equals(object? obj) => obj is LRESULT other && Equals(other);

    public override int GetHashCode() => Value.GetHashCode();

    public override string ToString() => $"0x{Value:x}";
}
