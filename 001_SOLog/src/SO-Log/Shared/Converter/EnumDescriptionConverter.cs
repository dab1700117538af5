/*
 * Displays an enum value as the text of its Description attribute, falling back to the member
 * name. A null value passes through, and converting back returns null.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Data;

namespace IxvoLia.Shared
{
    public class EnumDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            object enumItem = value;
            // An enum's public static fields are its members, so this finds the member whose value
            // equals the input and takes the first Description attribute on it, if any.
            var descriptionAttribute = enumItem.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.GetValue(null).Equals(value)).Select(
                    f => f.GetCustomAttributes(typeof(DescriptionAttribute), true).FirstOrDefault())
                .FirstOrDefault();
            // A value that matches no member, such as an undefined number, falls back to ToString,
            // which prints the number.
            return descriptionAttribute != null ? ((DescriptionAttribute)descriptionAttribute).Description : enumItem.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
