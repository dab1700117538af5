/*
 * Shows a numeric validation status as the number followed by the text from the
 * HumanReadableModelValidationStatus extension; converting back returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IxvoLia.Shared
    {
    public class ValidationStatusDisplayConverter : IValueConverter
        {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
            // The value must be a boxed int; null or another type fails the cast.
            return value + " " + ((int)value).HumanReadableModelValidationStatus();
            }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
            return null;
            }
        }
    }
