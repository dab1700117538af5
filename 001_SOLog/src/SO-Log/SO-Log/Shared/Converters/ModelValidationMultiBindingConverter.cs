/*
 * Picks one of two bound values by a status flag carried in the third binding; converting back
 * returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class ModelValidationMultiBindingConverter : IMultiValueConverter
		{
		public object Convert( object[] values, Type targetType, object parameter, CultureInfo culture )
			{
			// The converter needs exactly three values: two candidates and the status.
			if ( values.Length != 3 )
				throw new ArgumentException( nameof( values ) );

			// Bit 1 of the status decides: status 3 (binary 11) returns values[1], status 1
			// returns values[0]. A non-int status fails the unboxing.
			return ( ( 2 & ( int ) values[ 2 ] ) == 0 ? values[ 0 ] : values[ 1 ] );
			}
		public object[] ConvertBack( object value, Type[] targetTypes, object parameter, CultureInfo culture )
			{
			return null;
			}
		}
	}
