/*
 * Copies an object's public instance properties into an ExpandoObject, so they can be read by
 * name, either dynamically or through the dictionary interface.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;

namespace IxvoLia
{
    public static class DynamicDictionaryTools
    {
        /// <summary>
        /// An ExpandoObject holding the public readable properties of the object.
        /// </summary>
        public static dynamic ToDynamic(object value)
        {
            IDictionary<string, object> expando = new ExpandoObject();

            foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Indexers are skipped because GetValue without index arguments throws for them.
                // Write-only properties are skipped as well.
                if (property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    expando[property.Name] = property.GetValue(value);
                }
            }

            return expando;
        }
    }
}
