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

        [Validator(true, true)]
        public bool TestRefusal
        {
            get 
            {
                return _TestRefusal;
            }
            set
            {
                AddModel(ref _TestRefusal, value);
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
                AddModel(ref _Value, value);
            }
        }
        public SptPenetrationUnit PenetrationUnit => _Value?.Unit as SptPenetrationUnit;

        public int NumberOfBlows => _NumberOfBlows;

        public string Results
        {
            get
            {
                return _Results;
            }
            set
            {
                AddModel(ref _Results, value);
            }
        }

        public string RelativeDensityConsistencyResult => _PenetrationTestType.HasValue && _Value != null ? 
            ((SptResultsLimitation)_PenetrationTestType.Value.GetValue()).NValueToRelativeDensityConsistency(_Unit.GetValue(_Value.Value, _UnitSystem.GetValue())).GetDescription() : default(string);

        public PenetrationTestType? PenetrationTestType
        {
            get
            {
                return _PenetrationTestType;
            }
            set
            {
                AddModel(ref _PenetrationTestType, value);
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
                AddModel(ref _BoreTechniques, value);
            }
        }

        public int ValidationStatus => 0;

        public string CalculateResult()
        {
            string[] _CalculateResult = new string[5] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };

            _CalculateResult[1] = (NumberOfBlows < 0) ? "ModelDynamicPenetrationTesting_WasNotTested".GetResource() : ((NumberOfBlows == 0) ? "ModelDynamicPenetrationTesting_TooEasyToCalculate".GetResource() : NumberOfBlows.ToString());
            _CalculateResult[4] = ((SptPenetrationUnit)((TextDouble)AddOrGetFromCenterResources(Unit.SPTResult, new TextDouble(Unit.SPTResult, _UnitSystem.GetValue()))).Unit).NValueLimitationConvert((SptResultsLimitation)_PenetrationTestType.GetValue().GetValue()).GetValue();
            _CalculateResult[2] = string.Format(_CalculateResult[1], _CalculateResult[2], _CalculateResult[4]);

            if (_PenetrationTestType.HasValue)
            {
                string rcResult = ((SptResultsLimitation)_PenetrationTestType.Value.GetValue()).NValueToRelativeDensityConsistency(_Unit.GetValue(_Value.Value, _UnitSystem.GetValue())).GetDescription();
                _CalculateResult[3] = string.Format(rcResult, _CalculateResult[3]);
            }

            return string.Format("ModelDynamicPenetrationTesting_CalculateResult1".GetResource(),
                _PenetrationTestType.GetValue().GetDescription(), GetResource((Value?.Unit as SptPenetrationUnit).Unit.GetDescription()), NValueLimitationConvert(ResultsLimitation.LessThan).GetValue(), 
                ResultsLimitation.GreaterThan.GetDescription(), NValueLimitationConvert(ResultsLimitation.GreaterThan).GetValue(), NValueLimitationConvert(ResultsLimitation.None).GetValue(), GetResource(BoreTechniques.GetDescription(), false),
                CalculateNValueForField().CalcValue.GetValue(2).ToString() + " " + CalculateNValueForField().Unit.GetDescription(), Value?.Text + " " + Value?.Unit.GetDescription(), TestRefusal ? "ModelDynamicPenetrationTesting_CalculateResultValuesRefusal".GetResource() : "ModelDynamicPenetrationTesting_CalculateResultValuesAdvance".GetResource(),
                _CalculateResult[4] + " " + _CalculateResult[1], _CalculateResult[0], _CalculateResult[2], _CalculateResult[3]);
        }

        public void ExceptionValidateModel()
        {
            removeMessage("TextDouble_OutOfRange");
        }

        public override void ValidateModel(string propertyName)
        {
            if (propertyName == "renewValidate") propertyName = string.Empty;
            if (propertyName == "Value" || propertyName == String.Empty)
            {
                removeMessage("TextDouble_OutOfRange");
                if ((Value != null) && (Value.IsCorrect == true))
                {
                    if (PenetrationUnit.Unit == Unit.SPTResult)
                    {
                        if (Value.Value == 0)
                        {
                            Results = "HorizontalDistanceCalculateForTheExperience";
                            int nValue = 0;
                            TextDouble calculateNValue = null;
                            if (BoreTechniques == BoreTechniques.Direct) calculateNValue = new TextDouble(nValue, "SPTGraphicDataDirect".GetResource());
                            if (BoreTechniques == BoreTechniques.Wash) calculateNValue = new TextDouble(nValue, "SPTGraphicDataWash".GetResource());
                            if (Value.Compare(calculateNValue) == 0) Value = calculateNValue;
                            _NumberOfBlows = -1;
                            out_of_range_exception("TextDouble_OutOfRange", "ModelDynamicPenetrationTesting_MinimumValue".GetResource(), calculateNValue?.Text);
                        }
                        else
                        {
                            if (!PenetrationTestType.HasValue || PenetrationTestType.Value == default(PenetrationTestType)) out_of_range_exception("ModelDynamicPenetrationTesting_ExceptionPenetrationTestTypeNotSelected");
                            if (BoreTechniques == default(BoreTechniques)) out_of_range_exception("ModelDynamicPenetrationTesting_ExceptionBoreTechniquesNotSelected");
                            double value = _Unit.GetValue(Value.Value, _UnitSystem.GetValue());
                            _NumberOfBlows = ((int)(value + 0.5));
                            if (_NumberOfBlows < 0) _NumberOfBlows = ((int)(-value + 0.5));
                            double result = ((double)_NumberOfBlows) * PenetrationUnit.PenetrationNValue;
                            Results = (((result > PenetrationTestType?.GetLifeLimit().Value.GetValue() || PenetrationTestType?.GetLifeLimit().Compare(0.0) != 0) && result < 500) || (NumberOfBlows < 0 && result < (double)0.023)) ? "HorizontalDistanceCalculateForTheExperience" : ((NumberOfBlows < 0 && result >= (double)0.023) ? string.Format("ModelDynamicPenetrationTesting_MinimumResult".GetResource(), AddOrGetFromCenterResources(Unit.SPTResult, new TextDouble(Unit.SPTResult, _UnitSystem.GetValue())).Text) : "ModelDynamicPenetrationTesting_ResultGreaterThan".GetResource());
                        }
                    }
                    else
                        Results = "HorizontalDistanceCalculateForTheExperience";
                }
            }
        }

        public override bool ValidateModelTotal()
        {
            return true;
        }

        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlNode = xmlDocument.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(ModelSptDp)));
            xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(PenetrationTestType), (PenetrationTestType?.GetValue())));
            if (!string.IsNullOrEmpty(_Unit)) xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(Unit), _Unit));
            xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(Value), Value));
            xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(TestRefusal), TestRefusal));
            xmlNode.AppendChild(XmlExtension.CreateEntryXml(xmlDocument, nameof(BoreTechniques), _BoreTechniques.GetValue()));

            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            return true;
        }
    }
}
