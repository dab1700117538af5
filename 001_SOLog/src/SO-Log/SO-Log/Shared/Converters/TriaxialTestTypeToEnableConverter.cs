/*
 * Returns true when the bound TriaxialTestType equals the type named by the string parameter,
 * enabling a control for one test type; converting back returns null.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class TriaxialTestTypeToEnableConverter : IValueConverter
		{
		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
			{
			// A value that is not a TriaxialTestType, including null, gives false without parsing
			// the parameter.
			return value is TriaxialTestType && ( TriaxialTestType )value == ( TriaxialTestType )EnumHelper.ParseEnumFromString( typeof( TriaxialTestType ), ( string )parameter );
			}
		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
			{
			return null;
			}
		}
	}
