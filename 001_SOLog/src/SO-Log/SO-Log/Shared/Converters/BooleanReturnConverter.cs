/*
 * A WPF value converter that returns true for every input, ignoring value, parameter and culture;
 * converting back returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class BooleanReturnConverter : IValueConverter
		{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
			{
			return true;
			}
		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
			{
			return null;
			}
		}
	}
