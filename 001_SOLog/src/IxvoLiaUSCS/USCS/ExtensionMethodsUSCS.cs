/*
 * Formats USCS enum members as text from the AttributeUSCS on each member's field. The USCSType
 * selects which abbreviation/description pair is used, and the USCSFormat selects how title,
 * abbreviation, description, code or layering category are combined. ToTextValue wraps that text
 * together with the member's int value.
 */
namespace IxvoLia.Shared
{
    public static class ExtensionMethodsUSCS
    {
#region ToString (Customized)

        public static string ToString(this USCS uscs, USCSFormat format, USCSType type = USCSType.Normal)
        {
            System.Reflection.FieldInfo field = typeof(USCS).GetField(uscs.ToString());
            AttributeUSCS attribute = field == null ? null : (AttributeUSCS)System.Attribute.GetCustomAttribute(field, typeof(AttributeUSCS));
            // Members without an AttributeUSCS, and values with no matching field, fall back to
            // the plain enum name.
            if (attribute == null)
                return uscs.ToString();

            // Normal and any unlisted type use the N pair.
            string abbreviated = type == USCSType.Cobble ? attribute.AbbreviatedC : type == USCSType.Boulder ? attribute.AbbreviatedB : type == USCSType.CobbleBoulder ? attribute.AbbreviatedCB : attribute.AbbreviatedN;
            string description = type == USCSType.Cobble ? attribute.DescriptionC : type == USCSType.Boulder ? attribute.DescriptionB : type == USCSType.CobbleBoulder ? attribute.DescriptionCB : attribute.DescriptionN;
            switch (format)
            {
                case USCSFormat.Title: return attribute.Title;
                case USCSFormat.Abbreviated: return abbreviated;
                case USCSFormat.TitleAbbreviated: return attribute.Title + " (" + abbreviated + ")";
                case USCSFormat.TitleDescription: return attribute.Title + " - " + description;
                case USCSFormat.Description: return description;
                case USCSFormat.AbbreviatedDescription: return abbreviated + " - " + description;
                case USCSFormat.Code: return attribute.Code.ToString();
                case USCSFormat.LayeringCategory: return attribute.CategoryLayeringUSCS;
                // With title T, abbreviation A and description D, the default gives "T (A) - D".
                default: return attribute.Title + " (" + abbreviated + ") - " + description;
            }
        }

#endregion

#region ToTextValue

        public static TextValueItem ToTextValue(this USCS uscs, USCSFormat format, USCSType type = USCSType.Normal)
        {
            return new TextValueItem((int)uscs, uscs.ToString(format, type)).SetValue(uscs);
        }

#endregion


    }
}
