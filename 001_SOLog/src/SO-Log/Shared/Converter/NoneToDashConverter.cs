/*
 * Shows a dash in place of the None output mode and passes every other value through unchanged.
 * The comparison is on text, and a null value throws on ToString.
 */
using System;
using System.Windows.Data;
using LanreZo;

namespace IxvoLia.Shared
{
    public class NoneToDashConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.ToString() == EnumOutputMode.None.ToString())
                return @"-";
            else
                return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
