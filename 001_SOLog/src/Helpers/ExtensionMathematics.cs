/*
 * Declares double extension methods for spread and tolerance comparison, with epsilon defaulting
 * to 1e-8; as written each returns a fixed value.
 */
using System.Collections.Generic;

namespace IxvoLia.Shared
{
    public static class ExtensionMath
    {

        public static double StandardDeviation(this IEnumerable<double> values) { return 0.0; }

        public static bool EqualEpsilon(this double curValue, double value, double epsilon = 1e-8) { return true; }
        public static int CompareEpsilon(this double curValue, double value, double epsilon = 1e-8) { return 0;}

    }

}
