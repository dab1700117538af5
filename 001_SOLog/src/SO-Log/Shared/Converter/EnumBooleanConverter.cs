/*
 * Links checkable controls to an enum. A control is checked when the bound value's name equals the
 * converter parameter, and checking it writes the parsed parameter back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IxvoLia.Shared
{
    public class EnumBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Undefined values, such as out-of-range casts, and a missing parameter read as
            // unchecked.
            if (value == null || parameter == null || !Enum.IsDefined(value.GetType(), value))
                return false;

            return value.ToString() == parameter.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unchecking returns Binding.DoNothing, so only the control that becomes checked
            // updates the source.
            return (bool)value ? Enum.Parse(targetType, (string)parameter) : Binding.DoNothing;
        }
    }
}
