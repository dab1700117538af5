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
            { "notification", "A test of the same kind already exists for this sample at depth @depth." }
        };

        public static string GetResource(this string key)
        {
            string text;
            return Strings.TryGetValue(key, out text) ? text : key;
        }
    }
}
