/*
 * Holds the two numeric inputs K and Diameter for a test record built on BaseTest. Each setter
 * stores the value, raises change notification and then revalidates that one property, so a bound
 * control's validation status follows every edit. A whole-model check combines both properties,
 * and XML reading and writing are handed to Parser with this instance.
 */
namespace IxvoLia.Model
{
    using System.Windows;
    using IxvoLia.Shared;
    using System.Xml;

    public class ModelPermeability : BaseTest
    {
        #region Properties

        #region K

        private TextDouble k;
        [Validator(true, true)]
        public TextDouble K
        {
            get { return this.k; }
            set
            {
                this.k = value;
                this.OnPropertyChanged("K");
                this.ValidateModel("K");
            }
        }
        #endregion K

        private TextDouble diameter;
        [Validator(true, true)]
        public TextDouble Diameter
        {
            get { return this.diameter; }
            set
            {
                this.diameter = value;
                this.OnPropertyChanged("Diameter");
                this.ValidateModel("Diameter");
            }
        }


        #endregion Properties

        public override void ValidateModel(string propertyName)
        {
            SetControlValidationStatus(propertyName, this.ValidateSingleProperty(propertyName));
        }

        public override bool ValidateModelTotal()
        {
            bool? kValidation = this.ValidateSingleProperty("K");
            // The && short-circuits, so if K fails, Diameter is not validated at all. A null
            // result from ValidateSingleProperty counts as passing.
            return (kValidation ?? true) && (this.ValidateSingleProperty("Diameter") ?? true);
        }

        public override XmlDocument ToXml()
        {
            return Parser.ModelToXml(this);
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            return Parser.ModelFromXml(this, xmlDocument);
        }
    }
}
