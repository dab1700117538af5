using System;
using System.Collections.Generic;
using System.Linq;

namespace IxvoLia.Shared
{
    public static class ExtensionMath
    {

        public static double StandardDeviation(this IEnumerable<double> values) { double average = values.Average(); return Math.Sqrt(values.Average(v => (v - average) * (v - average))); }

        public static bool EqualEpsilon(this double curValue, double value, double epsilon = 1e-8) { return Math.Abs(curValue - value) <= epsilon; }
        public static int CompareEpsilon(this double curValue, double value, double epsilon = 1e-8) { return curValue.EqualEpsilon(value, epsilon) ? 0 : curValue.CompareTo(value); }

    }

}
