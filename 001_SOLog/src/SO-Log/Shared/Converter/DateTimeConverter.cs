/*
 * Formats a bound DateTime for display, using the Persian conversion when the shared culture
 * setting is Persian and the binding's culture otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using LanreZo;

namespace IxvoLia.Shared
{
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The direct cast throws on a null or non-DateTime value.
            DateTime _dateTime = (DateTime)value;

            return Common.CultureType == CultureType.Persian ? Common.DateTimeToPersian(_dateTime) : _dateTime.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
