/*
 * Models a penetration-test reading: Value is entered either as a blow count or as a penetration
 * depth, together with a test type, a bore technique and a refusal flag. ValidateModel turns that
 * reading into an N-value through CalculateNValueForField and NValueLimit. It stores the rounded
 * count in _NumberOfBlows and sets Results to a soil classification or an over-limit message.
 * CalculateResult and RelativeDensityConsistencyResult build display text from the same state, so
 * the blow count they show is the one from the last ValidateModel run. ToXml and FromXml persist
 * only the entered fields, not Results or the blow count.
 */
using System;
using System.Xml;
using IxvoLia.Shared;

namespace IxvoLia.Model
{
    public class ModelSptDp : BaseTest
    {
        private bool _TestRefusal;
        private TextDouble _Value;
        private int _NumberOfBlows;
        private string _Results;
        private PenetrationTestType? _PenetrationTestType;
        private BoreTechniques _BoreTechniques;

        /// <summary>
        /// Only switches the refusal/advance wording in CalculateResult; the N-value calculation
        /// does not read it.
        /// </summary>
        [Validator(true, true)]
        public bool TestRefusal
        {
            get 
            {
                return _TestRefusal;
            }
            set
            {
                SetPropertyValue(ref _TestRefusal, value);
            }
        }

        [Validator(true, true)]
        public TextDouble Value
        {
            get 
            {
                return _Value;
            }
            set
            {
                SetPropertyValue(ref _Value, value);
            }
        }
        /// <summary>
        /// Decides how Value is read: with Depth it is a penetration that CalculateNValueForField
        /// converts, and with any other unit it is used as the count directly.
        /// </summary>
        [Validator(true, true)] public SptPenetrationUnit PenetrationUnit { get { return _PenetrationUnit; } set { SetPropertyValue(ref _PenetrationUnit, value); } }

        /// <summary>
        /// Only ValidateModel writes the backing field, so this stays 0 until a validation of Value
        /// has run; CalculateResult reads it.
        /// </summary>
        public int NumberOfBlows => _NumberOfBlows;

        public string Results
        {
            get
            {
                return _Results;
            }
            set
            {
                SetPropertyValue(ref _Results, value);
            }
        }

        /// <summary>
        /// Null until a test type is chosen and a Value exists; after that it classifies the
        /// computed N, which is 0 for an invalid Value.
        /// </summary>
        public string RelativeDensityConsistencyResult => _PenetrationTestType.HasValue && _Value != null ? 
            NValueToRelativeDensityConsistency(CalculateNValueForField()) : default(string);

        public PenetrationTestType? PenetrationTestType
        {
            get
            {
                return _PenetrationTestType;
            }
            set
            {
                SetPropertyValue(ref _PenetrationTestType, value);
            }
        }

        public BoreTechniques BoreTechniques
        {
            get
            {
                return _BoreTechniques;
            }
            set
            {
                SetPropertyValue(ref _BoreTechniques, value);
            }
        }

        public int ValidationStatus => Status;

        private SptPenetrationUnit _PenetrationUnit;

        public int Level1 { get; set; }

        public int Level3 { get; set; }

        public int CascadeDeviceNr { get; set; }

        // results above it are refusals: 50 blows when the project asks so, else the settings' limit
        public int NValueLimit
        {
            get
            {
                // A missing Bore or Project falls through to the default limit below.
                Project project = Bore == null ? null : Bore.Project;
                // SptDpTestResultTo50 gives 50; with no project or no settings the limit is
                // SptResultsLimitation._30 cast to int; otherwise it is the setting's
                // SptResultsLimitation.
                return project != null && project.SptDpTestResultTo50 ? 50 : (int)(project == null || project.Setting == null ? SptResultsLimitation._30 : project.Setting.SptResultsLimitation);
            }
        }

        // N: blows per 300 mm (EN ISO 22476-3); a refusal entered as the penetration (cm) of the limit blow count is extrapolated to 300 mm
        public double CalculateNValueForField()
        {
            // A null or invalid Value yields 0, which falls into the lowest class of either scale.
            if (Value == null || !Value.IsValid) return 0;
            // Example with a limit of 50: a Depth entry of 15 gives 50 * 30 / 15 = 100, and a
            // depth of zero or less gives 0 instead of dividing by it.
            return PenetrationUnit == SptPenetrationUnit.Depth ? (Value.DoubleValue > 0 ? NValueLimit * 30.0 / Value.DoubleValue : 0) : Value.DoubleValue;
        }

        // Terzaghi & Peck (1948): consistency of fine soils, relative density of coarse soils from the N-value
        string NValueToRelativeDensityConsistency(double n)
        {
            // Fine soils use the consistency bands, and every other granularity uses relative
            // density. Each bound is exclusive, so n = 4 is Medium and n = 30 is Hard.
            if (Granularity == Granularity.Fine)
                return (n < 2 ? Consistency.VerySoft : n < 4 ? Consistency.Soft : n < 8 ? Consistency.Medium : n < 15 ? Consistency.Stiff : n < 30 ? Consistency.VeryStiff : Consistency.Hard).GetDescription();
            // Example: n = 10 is Medium, n = 30 is Dense, and any n of 50 or more is VeryDense.
            return (n < 4 ? RelativeDensity.VeryLoose : n < 10 ? RelativeDensity.Loose : n < 30 ? RelativeDensity.Medium : n < 50 ? RelativeDensity.Dense : RelativeDensity.VeryDense).GetDescription();
        }

        /// <summary>
        /// Passing null clears the errors under this key, so ValidateModel can drop a stale message
        /// before checking again.
        /// </summary>
        void removeMessage(string key)
        {
            SetErrors(key, null);
        }

        /// <summary>
        /// Replaces any errors under the key with one message, using the key's resource as the
        /// format string with text as {0} and value as {1}.
        /// </summary>
        void addMessage(string key, string text = null, string value = null)
        {
            SetErrors(key, new System.Collections.Generic.List<string> { string.Format(key.GetResource(), text, value) });
        }

        public string CalculateResult()
        {
            // Five text slots: slot 0 stays empty, 1 holds the blow text, 2 is derived from slot
            // 1, 3 holds the classification and 4 holds the limit.
            string[] _CalculateResult = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

            // A negative count reads as not tested and zero as too easy; any other count is shown
            // as its number.
            _CalculateResult[1] = (NumberOfBlows < 0) ? "ModelDynamicPenetrationTesting_WasNotTested".GetResource() : ((NumberOfBlows == 0) ? "ModelDynamicPenetrationTesting_TooEasyToCalculate".GetResource() : NumberOfBlows.ToString());
            _CalculateResult[4] = NValueLimit.ToString();
            // Slot 1 serves as the format string here, so a plain number comes out unchanged,
            // while a resource text can take the empty slot 2 and the limit as {0} and {1}.
            _CalculateResult[2] = string.Format(_CalculateResult[1], _CalculateResult[2], _CalculateResult[4]);

            if (_PenetrationTestType.HasValue)
            {
                string rcResult = RelativeDensityConsistencyResult ?? string.Empty;
                _CalculateResult[3] = string.Format(rcResult, _CalculateResult[3]);
            }

            // The resource format receives fourteen arguments. For example, N = 33.33 shows as
            // "33" in the rounded slot and "33.3 blows/300 mm" in the formatted one. An unset test
            // type shows the description of the enum's default.
            return string.Format("ModelDynamicPenetrationTesting_CalculateResult1".GetResource(),
                _PenetrationTestType.GetValueOrDefault().GetDescription(), PenetrationUnit.GetDescription(), "0",
                ">", NValueLimit.ToString(), ((int)Math.Round(CalculateNValueForField())).ToString(), BoreTechniques.GetDescription(),
                CalculateNValueForField().ToString("0.#") + " blows/300 mm", Value?.Text + " " + PenetrationUnit.GetDescription(), TestRefusal ? "ModelDynamicPenetrationTesting_CalculateResultValuesRefusal".GetResource() : "ModelDynamicPenetrationTesting_CalculateResultValuesAdvance".GetResource(),
                _CalculateResult[4] + " " + _CalculateResult[1], _CalculateResult[0], _CalculateResult[2], _CalculateResult[3]);
        }

        /// <summary>
        /// Clears only the out-of-range message, leaving other error keys and Results unchanged.
        /// </summary>
        public void ExceptionValidateModel()
        {
            removeMessage("TextDouble_OutOfRange");
        }

        public override void ValidateModel(string propertyName)
        {
            // renewValidate is handled like an empty name, which means a full revalidation.
            if (propertyName == "renewValidate") propertyName = string.Empty;
            // Only a change to Value or a full pass recomputes; any other property name does
            // nothing here.
            if (propertyName == "Value" || propertyName == String.Empty)
            {
                removeMessage("TextDouble_OutOfRange");
                // A missing or incorrect Value leaves Results and _NumberOfBlows as the previous
                // run set them.
                if ((Value != null) && (Value.IsCorrect == true))
                {
                    // Any unit other than Blows skips the count and always reports the over-limit
                    // message with NValueLimit.
                    if (PenetrationUnit == SptPenetrationUnit.Blows)
                    {
                        // For zero blows, calculateNValue is a zero TextDouble for either listed
                        // technique and stays null otherwise, which also makes the message's value
                        // argument null.
                        if (Value.Value == 0)
                        {
                            Results = "ModelDynamicPenetrationTesting_TooEasyToCalculate".GetResource();
                            int nValue = 0;
                            TextDouble calculateNValue = null;
                            if (BoreTechniques == BoreTechniques.MachineExcavated) calculateNValue = new TextDouble(nValue);
                            if (BoreTechniques == BoreTechniques.HandExcavated) calculateNValue = new TextDouble(nValue);
                            if (Value.Compare(calculateNValue) == 0) Value = calculateNValue;
                            _NumberOfBlows = 0;
                            addMessage("TextDouble_OutOfRange", "ModelDynamicPenetrationTesting_MinimumValue".GetResource(), calculateNValue?.Text);
                        }
                        else
                        {
                            // These checks only add messages and do not stop the calculation
                            // below; the second one tests the bore's BoringMethod, not this
                            // model's BoreTechniques.
                            if (!PenetrationTestType.HasValue || PenetrationTestType.Value == default(PenetrationTestType)) addMessage("ModelDynamicPenetrationTesting_ExceptionPenetrationTestTypeNotSelected");
                            if (Bore == null || Bore.BoringMethod == null) addMessage("ModelDynamicPenetrationTesting_ExceptionBoreTechniquesNotSelected");
                            double value = CalculateNValueForField();
                            // Adding 0.5 and then truncating rounds halves up, so 33.5 becomes 34.
                            _NumberOfBlows = ((int)(value + 0.5));
                            // The cast truncates toward zero, so N = -3 first gives -2;
                            // recomputing from the magnitude gives 3, and no negative count is
                            // stored.
                            if (_NumberOfBlows < 0) _NumberOfBlows = ((int)(-value + 0.5));
                            double result = _NumberOfBlows;
                            // Example with a limit of 50: 51 blows gives the over-limit message,
                            // while 50 gives the classification.
                            Results = result > NValueLimit ? string.Format("ModelDynamicPenetrationTesting_ResultGreaterThan".GetResource(), NValueLimit) : RelativeDensityConsistencyResult;
                        }
                    }
                    else
                        Results = string.Format("ModelDynamicPenetrationTesting_ResultGreaterThan".GetResource(), NValueLimit);
                }
            }
        }

        public override bool ValidateModelTotal()
        {
            // Runs a full ValidateModel first for its effect on Results and the blow count.
            // Messages added by addMessage do not affect the returned value, which depends only on
            // Value, the test type and Depth.
            ValidateModel(string.Empty); return Value != null && Value.IsValid && PenetrationTestType.HasValue && Depth != null && Depth.IsValid;
        }

        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlNode = xmlDocument.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(ModelSptDp)));
            // Only entered fields are written; Results and the blow count can be recomputed from
            // them by ValidateModel.
            xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(PenetrationTestType), PenetrationTestType));
            xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(PenetrationUnit), PenetrationUnit));
            xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(Value), Value));
            xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(TestRefusal), TestRefusal));
            xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(BoreTechniques), _BoreTechniques));

            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            XmlElement element = xmlDocument[nameof(ModelSptDp)];
            // A missing root element returns false and leaves every property unchanged.
            if (element == null) return false;
            // The test type and Value use ?., so a missing node passes null to Parser.
            // PenetrationUnit, TestRefusal and BoreTechniques have no such guard, so their nodes
            // must exist or the member access throws.
            PenetrationTestType = (PenetrationTestType?)Parser.FromText(element[nameof(PenetrationTestType)]?.InnerText, typeof(PenetrationTestType?));
            PenetrationUnit = (SptPenetrationUnit)Parser.FromText(element[nameof(PenetrationUnit)].InnerText, typeof(SptPenetrationUnit));
            Value = (TextDouble)Parser.FromText(element[nameof(Value)]?.InnerText, typeof(TextDouble));
            TestRefusal = bool.Parse(element[nameof(TestRefusal)].InnerText);
            BoreTechniques = (BoreTechniques)Parser.FromText(element[nameof(BoreTechniques)].InnerText, typeof(BoreTechniques));
            return true;
        }
    }
}
