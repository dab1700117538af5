/*
 * Shows a date-time picker only when its bound value is non-null, whatever its type, and collapses
 * it so it takes no layout space otherwise.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace IxvoLia.Shared
{
    public class DateTimePickerVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null ? Visibility.Visible : Visibility.Collapsed;
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
