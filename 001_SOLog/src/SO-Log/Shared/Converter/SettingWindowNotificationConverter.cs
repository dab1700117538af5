/*
 * Chooses a notification button resource from a boolean, using the merged setting-window style
 * dictionary.
 */
using System;
using System.Windows;
using System.Windows.Data;

using LanreZo;

namespace IxvoLia.Shared
{
    public class SettingWindowNotificationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var uri = new Uri("Content/Styles/ButtonStylesSettingNotificationWindow.xaml", UriKind.Relative);
            ResourceDictionary resourceDictionary = Application.Current.Resources;
            foreach (ResourceDictionary dict in resourceDictionary.MergedDictionaries)
                if (dict.Source != null && dict.Source.Equals(uri))
                {
                    // Convert.ToBoolean treats null as false, so a null value also selects
                    // HasNotificationConfigurationData, and a true value selects
                    // IsEmptyNotificationConfigurationData. An unparsable string throws.
                    if (!System.Convert.ToBoolean(value))
                        return dict["HasNotificationConfigurationData"];
                    else
                        return dict["IsEmptyNotificationConfigurationData"];
                }

            // When that dictionary is not merged into the application resources, a new dictionary
            // object is returned rather than a style.
            return new ResourceDictionary() { Source = uri };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
