/*
 * Returns true when the bound PageView equals the PageView named by the string parameter, so a
 * checkable control is checked for its own page; converting back returns null.
 */
using IxvoLia.Shared;
using System;
using System.Globalization;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class CurrentPageViewToIsCheckedConverter : IValueConverter
		{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
			{
			// A value that is not a PageView, including null, gives false before the parameter is
			// parsed.
			return value is PageView && ( PageView )value == ( PageView )EnumHelper.ParseEnumFromString( typeof( PageView ), ( string )parameter ) ? true : false;
			}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
			{
			return null;
			}
		}
	}
