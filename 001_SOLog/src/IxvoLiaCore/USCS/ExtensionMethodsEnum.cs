using System;
using System.ComponentModel.DataAnnotations;

namespace IxvoLia.Shared
{
    public static class ExtensionMethodsEnum
    {
#region GetEnumDescription (Extension)

        public static string GetDescription(this Enum enumItem) { return null; }

#endregion

#region GetEnumAbbreviated (Extension)

        public static string GetAbbreviated(this Enum enumItem) { return null; }

#endregion

#region ToTextValue

        public static TextValueItem ToTextValue(this Enum enumItem) { return null; }

#endregion
    }
}
