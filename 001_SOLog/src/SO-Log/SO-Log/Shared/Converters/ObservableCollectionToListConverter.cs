/*
 * Turns bound collections into plain sequences for display: samples are copied into a list, and
 * bores become text/value items; converting back returns null.
 */
using IxvoLia.Model;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace IxvoLia.Shared
	{
	public class ObservableCollectionToListConverter : IValueConverter
		{
		public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
			{
			if( value is ObservableCollection<IxvoLia.Model.Sample> )
				return ( ( ObservableCollection<IxvoLia.Model.Sample> )value ).ToList();
			if ( value is ObservableCollection<Bore> )
				return ( ( ObservableCollection<Bore> )value ).Select( c => new { Text = c.Name + " - " + c.SampleList.Count + " " + (c.SampleList.Count == 1 ? "protocol" : "protocols"), Value = c.SampleList.Count } );			
			
			// Other types, including null, give null.
			return null;
			}
		public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
			{
			return null;
			}
		}
	}
