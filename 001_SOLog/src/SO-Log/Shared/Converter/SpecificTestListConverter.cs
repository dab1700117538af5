/*
 * Decides per DataGrid row whether an element is visible, from three bound values: a flag, the row
 * itself and a selected index. Only the row whose position equals the index shows the element, and
 * only while the flag is true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace IxvoLia.Shared
{
    public class SpecificTestListConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a DataGridRow throws here, before the flag is checked.
            int rowIndex = ((DataGridRow)value[1]).GetIndex();

            if (System.Convert.ToBoolean(value[0]))
                switch ((Int32)value[2])
                {
                    case 0: return rowIndex == 0 ? Visibility.Visible : Visibility.Collapsed;
                    case 1: return rowIndex == 1 ? Visibility.Visible : Visibility.Collapsed;
                    case 2: return rowIndex == 2 ? Visibility.Visible : Visibility.Collapsed;
                    case 3: return rowIndex == 3 ? Visibility.Visible : Visibility.Collapsed;
                    default: return Visibility.Collapsed;
                }
            else
                return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
