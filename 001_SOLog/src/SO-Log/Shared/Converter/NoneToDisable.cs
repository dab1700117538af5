/*
 * Returns false only when the bound value's text matches the None output mode and true for
 * anything else. A null value throws on ToString.
 */
using System;
using System.Windows.Data;
using LanreZo;

namespace IxvoLia.Shared
{
    public class NoneToDisable : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return  (value.ToString() == EnumOutputMode.None.ToString()) ? false : true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
