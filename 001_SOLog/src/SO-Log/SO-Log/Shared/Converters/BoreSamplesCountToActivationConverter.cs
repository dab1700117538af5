/*
 * Tells whether a sample collection holds at least as many items as the integer given as the
 * converter parameter; converting back returns null.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class BoreSamplesCountToActivationConverter : IValueConverter
		{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
			{
			// With 3 samples and parameter "2", 3 >= 2 gives true. A value of another type fails
			// the cast, and a null value fails on Count.
			return ( ( ObservableCollection<IxvoLia.Model.Sample> )value ).Count >= System.Convert.ToInt32( parameter );
			}
		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
			{
			return null;
			}
		}
	}
