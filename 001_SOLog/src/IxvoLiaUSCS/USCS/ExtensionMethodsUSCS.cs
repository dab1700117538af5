namespace IxvoLia.Shared
{
    public static class ExtensionMethodsUSCS
    {
#region ToString (Customized)

        public static string ToString(this USCS uscs, USCSFormat format, USCSType type = USCSType.Normal) { return null; }

#endregion

#region ToTextValue

        public static TextValueItem ToTextValue(this USCS uscs, USCSFormat format, USCSType type = USCSType.Normal) { return null; }

#endregion


    }
}
