/*
 * Holds a nullable triaxial test type plus three pairs of values, PhiUU/cUU, PhiCU/cCU and
 * PhiCD/cCD, for a test record built on BaseTest. Each setter stores its value, raises change
 * notification and revalidates its own property. Changing the test type also revalidates all six
 * value properties. ValidateModelTotal runs every per-property check and passes only if none
 * returns false. XML conversion is delegated to Parser with this instance.
 */
namespace IxvoLia.Model
{
    using System.Windows;
    using IxvoLia.Shared;
    using System.Xml;

    public class ModelTriaxialCompression : BaseTest
    {
        #region Fields

        /// <summary>
        /// Nullable, so the test type can stay unset; the setter stores null like any other value.
        /// </summary>
        private TriaxialTestType? triaxialTest;

        /// <summary>
        /// Several backing fields are exposed under different names, such as cohesionUU as cUU. The
        /// strings passed to notification and validation must match the property names, not the
        /// field names.
        /// </summary>
        private TextDouble phiUU;

        private  TextDouble cohesionUU;

        private  TextDouble phiCU;

        private TextDouble cohesionCU;

        private TextDouble phiCD;

        private  TextDouble cohesionCD;
        #endregion Fields

        #region Properties

        #region TriaxialTestType
        [Validator(true, true)]
        public TriaxialTestType? TriaxialTestType
        {
            get { return this.triaxialTest; }
            set
            {
                this.triaxialTest = value;
                this.OnPropertyChanged("TriaxialTestType");
                this.ValidateModel("TriaxialTestType");
                // Every value property is rechecked here so each bound control's status is
                // refreshed after a type change. These strings must stay in step with the property
                // names declared below.
                this.ValidateModel("PhiUU");
                this.ValidateModel("cUU");
                this.ValidateModel("PhiCU");
                this.ValidateModel("cCU");
                this.ValidateModel("PhiCD");
                this.ValidateModel("cCD");
            }
        }
        #endregion TriaxialTestType

        #region Phi

        [Validator(true, true)]
        public TextDouble PhiUU
        {
            get { return this.phiUU; }
            set
            {
                this.phiUU = value;
                this.OnPropertyChanged("PhiUU");
                this.ValidateModel("PhiUU");
            }
        }

        [Validator(true, true)]
        public TextDouble cUU
        {
            get { return this.cohesionUU; }
            set
            {
                this.cohesionUU = value;
                this.OnPropertyChanged("cUU");
                this.ValidateModel("cUU");
            }
        }

        [Validator(true, true)]
        public TextDouble PhiCU
        {
            get { return this.phiCU; }
            set
            {
                this.phiCU = value;
                this.OnPropertyChanged("PhiCU");
                this.ValidateModel("PhiCU");
            }
        }

        [Validator(true, true)]
        public TextDouble cCU
        {
            get { return this.cohesionCU; }
            set
            {
                this.cohesionCU = value;
                this.OnPropertyChanged("cCU");
                this.ValidateModel("cCU");
            }
        }

        [Validator(true, true)]
        public TextDouble PhiCD
        {
            get { return this.phiCD; }
            set
            {
                this.phiCD = value;
                this.OnPropertyChanged("PhiCD");
                this.ValidateModel("PhiCD");
            }
        }

        [Validator(true, true)]
        public TextDouble cCD
        {
            get { return this.cohesionCD; }
            set
            {
                this.cohesionCD = value;
                this.OnPropertyChanged("cCD");
                this.ValidateModel("cCD");
            }
        }
        #endregion Phi

        #endregion Properties

        public override void ValidateModel(string propertyName)
        {
            SetControlValidationStatus(propertyName, this.ValidateSingleProperty(propertyName));
        }

        public override bool ValidateModelTotal()
        {
            // All seven checks run before the results are combined, so none is skipped when an
            // earlier one fails. This differs from the short-circuiting chains in the other
            // models, where a failing first check stops later ones.
            bool? ValidationtriaxialTest = this.ValidateSingleProperty("TriaxialTestType");
            bool? ValidationphiUU = this.ValidateSingleProperty("PhiUU");
            bool? ValidationcUU = this.ValidateSingleProperty("cUU");
            bool? ValidationphiCU = this.ValidateSingleProperty("PhiCU");
            bool? ValidationcCU = this.ValidateSingleProperty("cCU");
            bool? ValidationphiCD = this.ValidateSingleProperty("PhiCD");
            bool? ValidationcCD = this.ValidateSingleProperty("cCD");
            return (ValidationtriaxialTest ?? true) && (ValidationphiUU ?? true) && (ValidationcUU ?? true) && (ValidationphiCU ?? true) && (ValidationcCU ?? true) && (ValidationphiCD ?? true) && (ValidationcCD ?? true);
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
