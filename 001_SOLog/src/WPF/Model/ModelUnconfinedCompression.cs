/*
 * Holds the qu input for a test record built on BaseTest and derives cu from it. XML conversion is
 * delegated to Parser.
 */
namespace IxvoLia.Model
{
    using System.Windows;
    using IxvoLia.Shared;
    using System.Xml;

    public class ModelUnconfinedCompression : BaseTest
    {
        #region Properties

        #region QU

        private TextDouble quValue;
        [Validator(true, true)]
        public TextDouble qu
        {
            get { return this.quValue; }
            set
            {
                this.quValue = value;
                this.OnPropertyChanged("qu");
                // cu has no field or setter of its own, so its change notice has to be raised here
                // whenever qu changes.
                this.OnPropertyChanged("cu");
                this.ValidateModel("qu");
            }
        }
        #endregion QU

        #region CU

        /// <summary>
        /// Half of qu when qu is present and valid, e.g. 120 gives 60; otherwise null. A new
        /// TextDouble is built on each read.
        /// </summary>
        public TextDouble cu => qu == null || !qu.IsValid ? null : new TextDouble(qu.DoubleValue / 2);


        #endregion CU

        #endregion Properties

        public override void ValidateModel(string propertyName)
        {
            SetControlValidationStatus(propertyName, this.ValidateSingleProperty(propertyName));
        }

        public override bool ValidateModelTotal()
        {
            // Only qu is checked, since cu is derived from it; a null result counts as valid.
            bool? quValidation = this.ValidateSingleProperty("qu");
            return (quValidation ?? true);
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
