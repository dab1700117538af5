/*
 * Gives a LayerValidationStatus its display text, which is the description read by GetDescription.
 */
namespace IxvoLia.Shared
{
    public static class ExtensionMethodsLayerValidationStatus
    {
        public static string ToValidationString(this LayerValidationStatus layerValidationStatus) { return layerValidationStatus.GetDescription(); }

    }

}
