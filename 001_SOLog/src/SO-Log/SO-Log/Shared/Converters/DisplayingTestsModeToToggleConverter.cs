/*
 * Returns true when the bound DisplayingTestsMode equals the mode named by the string parameter,
 * so each toggle is on for its own mode; converting back returns null.
 */
using IxvoLia.View.Shared;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class DisplayingTestsModeToToggleConverter : IValueConverter
		{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
			{
			// A value that is not a DisplayingTestsMode, including null, gives false without
			// parsing the parameter.
			return value is DisplayingTestsMode && ( DisplayingTestsMode )value == ( DisplayingTestsMode )EnumHelper.ParseEnumFromString( typeof( DisplayingTestsMode ), ( string )parameter );
			}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
			{
			return null;
			}
		}
	}
