/*
 * A test model that checks one property at a time, requires a valid Depth and no false
 * attribute-checked property for completeness, and exposes the inherited Status as
 * ValidationStatus.
 */
using System.Linq;
namespace IxvoLia.Model
{
    public class ModelPLT : BaseTest
    {
        public int ValidationStatus => Status;

        public override void ValidateModel(string propertyName)
        {
            SetControlValidationStatus(propertyName, ValidateSingleProperty(propertyName));
        }

        public override bool ValidateModelTotal()
        {
            return Depth != null && Depth.IsValid && validatorAttributesCache.Keys.All(c => ValidateSingleProperty(c) != false);
        }
    }
}
