/*
 * Turns enum values into display text by reading attributes on the member's field through
 * reflection. GetDescription prefers a DescriptionAttribute, then an EnumExtension, then the
 * member name. GetAbbreviated prefers EnumExtension.Abbreviated and otherwise falls back to
 * GetDescription, as the symbol, unit and TextValueItem helpers also do.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace IxvoLia.Shared
{
    public static class ExtensionMethodsEnum
    {
#region GetEnumDescription (Extension)

        public static string GetDescription(this Enum enumItem)
        {
            // A combined flags value or an undefined number has no single field of that name, so
            // GetField yields null and the raw ToString text is returned.
            FieldInfo field = enumItem.GetType().GetField(enumItem.ToString());
            if (field == null)
                return enumItem.ToString();
            DescriptionAttribute description = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            EnumExtension extension = (EnumExtension)Attribute.GetCustomAttribute(field, typeof(EnumExtension));
            // When a field carries both attributes, the DescriptionAttribute text wins.
            return description != null ? description.Description : extension != null ? extension.Description : enumItem.ToString();
        }

#endregion

#region GetEnumAbbreviated (Extension)

        public static string GetAbbreviated(this Enum enumItem)
        {
            FieldInfo field = enumItem.GetType().GetField(enumItem.ToString());
            EnumExtension extension = field == null ? null : (EnumExtension)Attribute.GetCustomAttribute(field, typeof(EnumExtension));
            // Without an EnumExtension this falls back to the description, and so finally to the
            // member name.
            return extension != null ? extension.Abbreviated : enumItem.GetDescription();
        }

#endregion

#region Symbol / Code (extension properties)

        /// <summary>
        /// Substring(0, 1) needs a non-empty description; None is filtered out before it is
        /// reached.
        /// </summary>
        extension(Granularity granularity)
        {
            /// <summary>First letter of the granularity ("F", "C"); none for Granularity.None.</summary>
            public string Symbol => granularity == Granularity.None ? string.Empty : granularity.GetDescription().Substring(0, 1);
        }

        extension(TestCategory testCategory)
        {
            /// <summary>Prefix of the bore's test lists: FT (field tests), LT (laboratory tests).</summary>
            public string Code => testCategory == TestCategory.Field ? "FT" : "LT";
        }

#endregion

#region GetValue (Unit)

        /// <summary>The unit's text (its description).</summary>
        public static string GetValue(this Unit unit)
        {
            return unit.GetDescription();
        }

#endregion

#region HumanReadableModelValidationStatus

        /// <summary>The words of a validation status (0 valid, 1 repeated test, 255 not valid, -99 no rows).</summary>
        public static string HumanReadableModelValidationStatus(this int status)
        {
            // Any status other than 0, 1 or 255, not only -99, maps to "none".
            return status == 0 ? "valid" : status == 1 ? "repeated" : status == 255 ? "not valid" : "none";
        }

#endregion

#region ToTextValue

        public static TextValueItem ToTextValue(this Enum enumItem)
        {
            // Convert.ToInt32 throws OverflowException for enums whose underlying value does not
            // fit in an int.
            return new TextValueItem(Convert.ToInt32(enumItem), enumItem.GetDescription()).SetValue(enumItem);
        }

#endregion
    }

    public static class EnumHelper
    {
        public static object ParseEnumFromString(Type enumType, string text)
        {
            // Enum.Parse is case-sensitive here, also accepts numeric text and comma-separated
            // names, and throws ArgumentException when nothing matches.
            return Enum.Parse(enumType, text);
        }
    }
}
