using System;
using System.Windows.Data;

namespace IxvoLia.Shared
{
    public class DepthValueToTextUnitConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            UnitSystem unitSystem = UnitSystem.Oilfield;

            return string.Format("{0:0.0000} {1}", this.RoundDouble(
            ConversionFactors.Convert(System.Convert.ToDouble(value), unitSystem), 4), unitSystem == UnitSystem.Oilfield ? Unit.F.ToString() : Unit.C.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        double RoundDouble(double value, int decimals)
        {
            return System.Convert.ToDouble(System.Math.Round(value, decimals));
        }
    }
}
