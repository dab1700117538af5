/*
 * Shows an element only when the bound PageView equals the PageView named by the string parameter,
 * and collapses it otherwise; converting back returns null.
 */
using IxvoLia.Shared;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class CurrentPageViewToVisibilityConverter : IValueConverter
		{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
			{
			// Collapsed rather than Hidden, so a non-matching element takes up no layout space. A
			// value that is not a PageView, including null, collapses the element without parsing
			// the parameter.
			return value is PageView && ( PageView )value == ( PageView )EnumHelper.ParseEnumFromString( typeof( PageView ), ( string )parameter ) ? Visibility.Visible : Visibility.Collapsed;
			}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
			{
			return null;
			}
		}
	}
