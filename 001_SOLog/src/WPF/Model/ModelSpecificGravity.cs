/*
 * Holds the single GammaS input for a test record built on BaseTest, revalidating it on every
 * assignment, and hands XML conversion to Parser.
 */
namespace IxvoLia.Model
{
    using System.Windows;
    using IxvoLia.Shared;
    using System.Xml;

    public class ModelSpecificGravity : BaseTest
    {
        #region Properties

        #region GammaS

        private TextDouble gammaS;
        [Validator(true, true)]
        public TextDouble GammaS
        {
            get { return this.gammaS; }
            set
            {
                this.gammaS = value;
                this.OnPropertyChanged("GammaS");
                // Validation runs after the field is stored and notification is raised, so the
                // control status reflects the value just assigned.
                this.ValidateModel("GammaS");
            }
        }
        #endregion GammaS

        #endregion Properties

        public override void ValidateModel(string propertyName)
        {
            SetControlValidationStatus(propertyName, this.ValidateSingleProperty(propertyName));
        }

        public override bool ValidateModelTotal()
        {
            bool? gsValidation = this.ValidateSingleProperty("GammaS");
            // A null validation result is treated as valid, so the model fails only when GammaS
            // yields false.
            return gsValidation ?? true;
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
