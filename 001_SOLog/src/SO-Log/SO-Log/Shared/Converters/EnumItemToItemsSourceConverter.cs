/*
 * Turns an enum value into the item list that Parser.EnumAsTextValueItems builds for its enum
 * type; converting back returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class EnumItemToItemsSourceConverter : IValueConverter
		{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
			{
			// Null or non-enum values give null rather than an empty list.
			if ( value == null || value is Enum == false )
				return null;			

			// The list depends only on the value's type, not on which member is selected.
			return Parser.EnumAsTextValueItems( value.GetType() );
			}

		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
			{
			return null;
			}
		}
	}
