/*
 * A value converter whose Convert and ConvertBack both ignore their inputs and return null.
 */
using System;
using System.Windows.Data;

namespace IxvoLia.Shared {
	public class ToggleButtonToCheckConverter : System.Windows.Data.IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			return null;
		}
	}
}
