/*
 * Converts any value to a TextDouble by rendering it as invariant text and passing it through the
 * validating text setter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace IxvoLia.Shared
{

    public class TextDoubleConverter : TypeConverter  {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            return true;
        }

        /// <summary>
        /// A double 1E+20 renders as "1E+20", which fails the pattern and yields an invalid
        /// TextDouble.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            // You always have to return a value, even if it just null

            return value == null ? null : new TextDouble(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

    }
}
