/*
 * Turns a bound depth number into text with four decimals and a unit suffix, after scaling it by
 * the depth factor for the active project's unit system.
 */
using System;
using System.Windows.Data;

namespace IxvoLia.Shared
{
    public class DepthValueToTextUnitConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With no active project or no settings, Metric is assumed, so text is still produced.
            UnitSystem unitSystem = ProjectManager.ActiveProject == null || ProjectManager.ActiveProject.Setting == null ? UnitSystem.Metric : ProjectManager.ActiveProject.Setting.UnitSystem;

            // Math.Round rounds exact midpoints to even. A scaled value of 2.5 renders as "2.5000"
            // plus a suffix, which is "ft" for psi or ksf and the metre description otherwise.
            return string.Format("{0:0.0000} {1}", this.RoundDouble(
            System.Convert.ToDouble(value) * SoilStratigraphyDrawer.GetDepthFactor(unitSystem), 4), unitSystem == UnitSystem.psi || unitSystem == UnitSystem.ksf ? "ft" : Unit.m.GetDescription());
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
