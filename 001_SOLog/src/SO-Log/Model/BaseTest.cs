using IxvoLia.Shared;
using System;
using System.Linq;
using static IxvoLia.Shared.Functions;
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
                return uscs(this);
            }
        }

        public string NumberWithGranularity {
            get
            {
                return number + granularity.Symbol;
            }
        }

        public bool IsDuplicate
        {
            get
            {
                return listTest(Bore).Where(t => Depth.NumericValue == t.Depth.NumericValue &&
                t.Sample != null && bore != null && sample.Code == t.Sample.Code && !ReferenceEquals(this, t) &&
                t.Granularity == granularity && t.bore.Code == bore.Code).Any();
            }
        }

        public override void ValidateModel(string propertyName)
        {

            switch (propertyName)
            {
                case "Sample":
                    Sample sample = ((BaseTest)DataContext).Sample;


                    IsValid = sample != null && sample.SampleType == SampleType.NX &&
                    (testCategory == null || testCategory.Code != "CA" || listStratum(sample).Any(t => t.HoleDiameter == 47.4));

                    break;
                case "TestCategory":

                    BaseTest test = (BaseTest)DataContext;

                    test.Sample = test.Sample;

                    IsValid = true;

                    break;
                case "Number":
                case "Depth":
                    test = (BaseTest)DataContext;


                    IsValid = test.Depth != null && test.Depth.NumericValue >= 0 && test.Number > 0;

                    break;
            }
        }

        public override bool ValidateModelTotal()
        {
            return true;
        }

        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();

            if (listTest(Bore).Where(t => Depth.NumericValue == t.Depth.NumericValue &&
                t.Sample != null && bore != null && sample.Code == t.Sample.Code && !ReferenceEquals(this, t) &&
                t.Granularity == granularity && t.bore.Code == bore.Code).Any())
            {
                AddNotification(t("notification").Replace("@depth", Decimal.Round(depth.NumericValue, 2).ToString()), NotificationType.Warning, "Repeated Test;" + Bore.Code);
            }
            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            return true;
        }
    }
}
