/*
 * Represents one test taken in a bore on a sample, with a validity flag and a duplicate check
 * against the other tests of the same bore. ValidateModel sets IsValid from rules chosen by the
 * changed property name. GetValidationStatus combines IsValid, the base total validation and
 * IsDuplicate into one code that Status exposes. ToXml writes no content: it returns an empty
 * document and only raises a warning when the test is repeated. FromXml reads nothing and reports
 * success.
 */
using IxvoLia.Shared;
using System;
using System.Linq;
using System.Xml;

namespace IxvoLia.Model
{
    public class BaseTest : BaseModel
    {
        #region Properties declaration

        private Bore bore;
        private Sample sample;
        private int number;
        private TextDouble depth;
        private TestCategory testCategory;
        private TestType testType;
        private int validationStatus;

        public Bore Bore
        {
            get
            {
                return bore;
            }

            set
            {
                bore = value;
            }
        }

        public Sample Sample
        {
            get
            {
                return sample;
            }

            set
            {
                sample = value;
            }
        }

        [Validator(false, true)]
        public int Number
        {
            get
            {
                return number;
            }

            set
            {
                number = value;
            }
        }

        [Validator(true, true)]
        public TextDouble Depth
        {
            get
            {
                return depth;
            }

            set
            {
                depth = value;
            }
        }
        public TestCategory TestCategory
        {
            get
            {
                return testCategory;
            }

            set
            {
                testCategory = value;
            }
        }
        public TestType TestType
        {
            get
            {
                return testType;
            }

            set
            {
                testType = value;
            }
        }
        public int ValidationStatus
        {
            get
            {
                return validationStatus;
            }

            set
            {
                validationStatus = value;
            }
        }

        #endregion      
        /// <summary>
        /// The Granularity setter raises a change for NumberWithGranularity because that display
        /// string is built from this field; it stays silent when the same value is assigned again.
        /// </summary>
        internal Granularity granularity;
        public Granularity Granularity
        {
            get
            {
                return granularity;
            }

            set
            {
                if (value != granularity)
                {
                    granularity = value;

                    OnPropertyChanged("NumberWithGranularity");
                }
            }
        }

        public string USCS {
            get
            {
                // Picks the first layer whose range contains the depth, with both bounds
                // inclusive, so depth 2.0 with layers 0–2 and 2–5 matches the first one. The
                // result is null when the bore or the depth is missing, or when no layer covers
                // the depth.
                Layer layer = Bore == null || Depth == null ? null : Bore.LayerCollection.FirstOrDefault(c => c.Ceil <= Depth.DoubleValue && Depth.DoubleValue <= c.Depth.DoubleValue);
                return layer?.USCS;
            }
        }

        public string NumberWithGranularity {
            get
            {
                // Needs granularity to be set, since its Symbol is appended to the number; for
                // example, number 3 becomes "3" followed by that symbol.
                return number + granularity.Symbol;
            }
        }

        public bool IsDuplicate
        {
            get
            {
                // Another test counts as a duplicate when it is a different instance in
                // Bore.TestList and has the same numeric depth, sample code, granularity and bore
                // name. A null depth or sample on either test, or a null bore on this test, rules
                // out a match.
                return (Bore?.TestList ?? Enumerable.Empty<BaseTest>()).Where(t => Depth != null && t.Depth != null && sample != null && Depth.NumericValue == t.Depth.NumericValue &&
                t.Sample != null && bore != null && sample.Code == t.Sample.Code && !ReferenceEquals(this, t) &&
                t.Granularity == granularity && t.bore.Name == bore.Name).Any();
            }
        }

        public override void ValidateModel(string propertyName)
        {

            // IsValid is a single flag, so whichever rule runs last overwrites the earlier result;
            // property names not listed here leave it unchanged.
            switch (propertyName)
            {
                case "Sample":
                    Sample sample = Sample;


                    // Valid only when a sample exists, its type is NX, and there is either no
                    // category or the category code is not "CA".
                    IsValid = sample != null && sample.SampleType == SampleType.NX &&
                    (testCategory == null || testCategory.Code != "CA");

                    break;
                case "TestCategory":

                    BaseTest test = this;

                    test.ValidateModel(nameof(Sample)); // the sample rule also reads the category

                    break;
                case "Number":
                case "Depth":
                    test = this;


                    // Depth must be present and non-negative, and Number must be positive: depth 0
                    // with number 1 passes, while number 0 fails.
                    IsValid = test.Depth != null && test.Depth.NumericValue >= 0 && test.Number > 0;

                    break;
            }
        }

        public override bool ValidateModelTotal()
        {
            return base.ValidateModelTotal();
        }

        public bool IsValid { get; set; } = true;

        public string ErrorMessage { get; set; }

        [Validator(false, true)]
        public bool Exclude { get; set; }

        public int Status => GetValidationStatus();

        /// <summary>255: not valid, 1: repeated test, 0: valid.</summary>
        public int GetValidationStatus()
        {
            // Invalidity takes priority over repetition. When IsValid is false, the result is 255
            // and ValidateModelTotal is never called; a valid test that is duplicated gives 1.
            return !IsValid || !ValidateModelTotal() ? 255 : IsDuplicate ? 1 : 0;
        }

        public string GetPropertyName(string name)
        {
            return name;
        }

        public void SetErrorMessage(string message)
        {
            ErrorMessage = message;
            OnPropertyChanged(nameof(ErrorMessage));
        }

        /// <summary>Runs the [Validator] rule of one property: null when the property is not validated.</summary>
        public bool? ValidateSingleProperty(string propertyName)
        {
            ValidatorAttribute validator;
            // Returns null when the base cache holds no validator for the name, or when its skip
            // flag is set; otherwise the property passes when Validate returns no messages.
            if (!validatorAttributesCache.TryGetValue(propertyName, out validator) || validator.ValidationMustBeSkipped)
                return null;
            return PropertyValidation.Validate(GetType().GetProperty(propertyName).GetValue(this), validatorAttributesCache, propertyName).Count == 0;
        }

        public void SetControlValidationStatus(string propertyName, bool? status)
        {
            // False stores one message such as "Depth is not valid.", while true or null clears
            // the errors. Status is then raised so displays bound to it recompute the code.
            SetErrors(propertyName, status == false ? new System.Collections.Generic.List<string> { string.Format("{0} is not valid.", propertyName) } : null);
            OnPropertyChanged(nameof(Status));
        }

        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();

            // This is the same condition as IsDuplicate.
            if ((Bore?.TestList ?? Enumerable.Empty<BaseTest>()).Where(t => Depth != null && t.Depth != null && sample != null && Depth.NumericValue == t.Depth.NumericValue &&
                t.Sample != null && bore != null && sample.Code == t.Sample.Code && !ReferenceEquals(this, t) &&
                t.Granularity == granularity && t.bore.Name == bore.Name).Any())
            {
                // The resource text has @depth replaced by the depth rounded to two decimals, so
                // 1.256 shows as 1.26. The notification is tagged "Repeated Test;" plus the bore
                // name.
                AddNotification("notification".GetResource().Replace("@depth", Decimal.Round(depth.NumericValue, 2).ToString()), NotificationType.Warning, "Repeated Test;" + Bore.Name);
            }
            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            return true;
        }
    }
}
