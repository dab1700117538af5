/*
 * Picks a style for an output mode button. The button whose parameter names the bound current mode
 * gets btnStyleButtons, and every other button gets btnStyleButtonsWithoutHover.
 */
using System;
using System.Windows;
using System.Windows.Data;

using LanreZo;

namespace IxvoLia.Shared
{
    public class OutputModeStylesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var uri = new Uri("Content/Styles/ButtonStylesOutputMode.xaml", UriKind.Relative);
            ResourceDictionary resourceDictionary = Application.Current.Resources;
            // Styles are read only from a dictionary that is already merged under the same
            // relative URI. If none is merged, a new dictionary is returned instead of a style.
            foreach (ResourceDictionary dict in resourceDictionary.MergedDictionaries)
                if (dict.Source != null && dict.Source.Equals(uri))
                {
                    // Enum.GetName gives the member name, such as CSV, so the parameter must spell
                    // the mode exactly. A null value gives null, which matches only a null
                    // parameter.
                    string currentStatus = value != null ? Enum.GetName(typeof(EnumOutputMode), value) : null;
                    if (currentStatus != ((string)parameter))
                        return dict["btnStyleButtonsWithoutHover"];
                    else
                        return dict["btnStyleButtons"];
                }

            return new ResourceDictionary() { Source = uri };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
