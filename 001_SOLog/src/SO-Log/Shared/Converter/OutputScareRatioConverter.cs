/*
 * Builds a caption from six bound values: index 5 is an output mode, 4 a flag, 0 and 1 numbers,
 * and 2 and 3 text parts.
 */
using System;
using System.Windows.Data;
using LanreZo;

namespace IxvoLia.Shared
{
    public class OutputScareRatioConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null mode yields null, and any mode other than CSV yields an empty string.
            if (value[5] != null)
            {
                if (((EnumOutputMode)value[5]) == EnumOutputMode.CSV)
                {
                    // The fixed caption needs the flag set, value 0 nonzero, value 1 not equal to
                    // 1, and the two values different. For example, 0.5 and 2 qualify, while 0 and
                    // 2 fall back to joining texts a and b as "a.b".
                    if (((bool)value[4]) && System.Convert.ToDouble(value[0]) != 0 && System.Convert.ToDouble(value[1]) != 1 && System.Convert.ToDouble(value[0]) != System.Convert.ToDouble(value[1]))
                    {
                        return "Inspection output";
                    }
                    else
                        return ((string)value[2]) + "." + ((string)value[3]);
                }

                return "";
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
