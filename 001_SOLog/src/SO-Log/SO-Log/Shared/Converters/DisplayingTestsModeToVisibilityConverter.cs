/*
 * Maps a DisplayingTestsMode to Visible or Collapsed, either for any mode or for one named mode
 * given as the parameter; converting back returns null.
 */
using IxvoLia.View.Shared;
using System;
using System.Windows;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class DisplayingTestsModeToVisibilityConverter : IValueConverter
		{
		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
			{
			// With no parameter, any DisplayingTestsMode value shows the element, so only null or
			// a non-mode value collapses it.
			if ( parameter == null ) return value is DisplayingTestsMode ? Visibility.Visible : Visibility.Collapsed;

			// With a parameter, the element is visible only when the mode equals the parsed name,
			// e.g. parameter "X" shows it just for mode X.
			return value is DisplayingTestsMode && ( DisplayingTestsMode )value == (DisplayingTestsMode)EnumHelper.ParseEnumFromString( typeof( DisplayingTestsMode ), ( string )parameter ) ? Visibility.Visible : Visibility.Collapsed;
			}
		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
			{
			return null;
			}
		}
	}
