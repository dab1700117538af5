/*
 * Supplies the bore technique image button styles, ignoring the bound value. It reuses the copy
 * already merged into the application resources when there is one, and otherwise returns a new
 * dictionary loaded from the same relative path.
 */
using System;
using System.Windows;
using System.Windows.Data;

using LanreZo;

namespace IxvoLia.Shared
{
    public class BoreTechniqueStylesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var uri = new Uri("Content/Styles/ButtonStylesBoreTechniqueImage.xaml", UriKind.Relative);
            ResourceDictionary resourceDictionary = Application.Current.Resources;
            // Matching is by Source URI equality, so a dictionary merged under a different URI
            // form, such as an absolute pack URI, is not found and a new dictionary is built.
            foreach (ResourceDictionary dict in resourceDictionary.MergedDictionaries)
                if (dict.Source != null && dict.Source.Equals(uri))
                    return dict;

            return new ResourceDictionary() { Source = uri };
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
