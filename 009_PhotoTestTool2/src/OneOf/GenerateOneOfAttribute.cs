/*
 * Marker attribute without data, allowed once per class, not inherited.
 */
using System;

namespace OneOf;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
internal sealed class GenerateOneOfAttribute : Attribute;
