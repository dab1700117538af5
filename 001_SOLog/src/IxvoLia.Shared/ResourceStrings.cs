/*
 * Maps text keys to the English texts the model shows, through the GetResource extension on a key
 * string. An unknown key comes back unchanged, so a missing entry shows its key rather than
 * failing.
 */
using System.Collections.Generic;

namespace IxvoLia.Shared
{
    /// <summary>
    /// The texts the model shows, by key: "key".GetResource().
    /// </summary>
    public static class ResourceStrings
    {
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>
        {
            { "Coordinate_Seperator", ", " },
            { "notification", "A test of the same kind already exists for this sample at depth @depth." },
            { "ModelDynamicPenetrationTesting_CalculateResult1", "{0} ({6}): {8}, {9}. N = {7}: {13}. Limit: {3} {4} blows." },
            { "ModelDynamicPenetrationTesting_CalculateResultValuesRefusal", "refusal" },
            { "ModelDynamicPenetrationTesting_CalculateResultValuesAdvance", "advance" },
            { "ModelDynamicPenetrationTesting_WasNotTested", "not tested" },
            { "ModelDynamicPenetrationTesting_TooEasyToCalculate", "too easy to count (N = 0)" },
            { "ModelDynamicPenetrationTesting_ResultGreaterThan", "N > {0}" },
            { "TextDouble_OutOfRange", "{0} {1}" },
            { "ModelDynamicPenetrationTesting_MinimumValue", "The N-value must be greater than" },
            { "ModelDynamicPenetrationTesting_ExceptionPenetrationTestTypeNotSelected", "Select SPT or DP." },
            { "ModelDynamicPenetrationTesting_ExceptionBoreTechniquesNotSelected", "The row belongs to no bore, or its bore has no boring method." }
        };

        public static string GetResource(this string key)
        {
            string text;
            // A key with no entry, e.g. "Unknown_Key", is returned as its own text; a null key
            // makes TryGetValue throw.
            return Strings.TryGetValue(key, out text) ? text : key;
        }
    }
}
