using System;
using System.Globalization;
using System.Windows.Data;

using LanreZo;
using SOLog.Properties;

namespace IxvoLia.Shared
{
    public class DateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime _dateTime = (DateTime)value;

            return EngineeringDatabase.Instance.Logging.NumberOfDaysInMonth(Settings.Default.CurrentDay) < Settings.Default.CurrentDay
                ? (_dateTime.Day.Equals(EngineeringDatabase.Instance.Logging.NumberOfDaysInMonth(Settings.Default.CurrentDay))
                ? "29.03.1992  15:59:00".CovertForJulianCalendars()
                : _dateTime.AddDays(1).ToString(Settings.Default.DateTimeFormat).CovertForJulianCalendars())
                : _dateTime.ToString(Settings.Default.DateTimeFormat).CovertForJulianCalendars();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
