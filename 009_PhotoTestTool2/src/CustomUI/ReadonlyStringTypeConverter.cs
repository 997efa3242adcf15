/*
 * Type converter that reports no conversion to string and hands every other target type to the
 * base TypeConverter.
 */
using System;
using System.ComponentModel;

namespace PhotoTestTool2.CustomUI
{
    public class ReadonlyStringTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
        {
            if (destinationType == typeof(string))
            {
                return false; // not editable
            }

            return base.CanConvertTo(context, destinationType);
        }
    }
}
