/*
 * A sample record taken from a bore, with change-notifying properties, validation, list sources
 * for pickers, duplicate detection and XML round-tripping. Setters return early when the value is
 * unchanged and otherwise raise OnPropertyChanged; Number and Code also pass their own name to
 * ValidateModel. That override refreshes this sample and the other samples that share its depth.
 * Duplicates are found by scanning GlobalStandardData.SampleList for the same code at the same
 * depth, with the depth shifted by the global trench and pit depths when both are set.
 * ValidationStatus folds ValidateModelTotal and IsDuplicate into one code, which also decides
 * whether the category and type pickers show every option or only the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxvoLia.Shared;
using System.Windows;
using System.Xml;
using System.Windows.Controls;

namespace IxvoLia.Model
{
    public class Sample : BaseModel
    {
        /// <summary>
        /// May be null. It picks the sample-type table by bore technique and is asked to revalidate
        /// whenever NotifyParent runs.
        /// </summary>
        private Bore __bore__;

        /// <summary>
        /// Bore
        /// </summary>
        public Bore Bore
        {
            get
            {
                return __bore__;
            }
            set
            {
                Bore oldValue = __bore__;
                if (Equals(oldValue, value)) return;

                __bore__ = value;

                OnPropertyChanged();                
            }
        }

        private int __number__;

        /// <summary>
        /// Number
        /// </summary>
        [Validator(false, true)]
        public int Number
        {
            get
            {
                return __number__;
            }
            set
            {
                int oldValue = __number__;
                if (Equals(oldValue, value)) return;

                __number__ = value;

                OnPropertyChanged();                

                // Passing the name routes to the "Number" branch of the override, which refreshes
                // every sample with the same code at the same depth.
                ValidateModel(nameof(Number));
            }
        }

        private string __code__;

        /// <summary>
        /// Code
        /// </summary>
        [Validator(false, true)]
        public string Code
        {
            get
            {
                return __code__;
            }
            set
            {
                string oldValue = __code__;
                if (Equals(oldValue, value)) return;

                // Null is stored as an empty string, but the equality check compares the raw
                // value, so setting null over an empty code still raises notification and
                // validation.
                __code__ = value ?? string.Empty; ;

                OnPropertyChanged();                

                ValidateModel(nameof(Code));
            }
        }

        private TextDouble __depth__;

        /// <summary>
        /// Depth
        /// </summary>
        [Validator(true, true)]
        public TextDouble Depth
        {
            get
            {
                return __depth__;
            }
            set
            {
                TextDouble oldValue = __depth__;
                if (Equals(oldValue, value)) return;

                __depth__ = value;

                OnPropertyChanged();                

                ValidateModel();
            }
        }

        /// <summary>
        /// AvailableSampleCategories
        /// </summary>
        public List<TextValueItem> AvailableSampleCategories
        {
            get
            {
                // The table is keyed by bore technique, and MachineExcavated is used when there is
                // no bore.
                List<TextValueItem> sampleTypes = GlobalStandardData.SampleTypes[Bore == null ? BoreTechniques.MachineExcavated : Bore.BoreTechniques];

                // Only a valid, non-duplicate sample (status 0) or one without a category gets the
                // full list. Otherwise the list narrows to the entry whose Value parses to the
                // category's integer; for example, a category with value 3 keeps only the item
                // whose Value is "3". Every Value must be integer text, since int.Parse throws on
                // anything else.
                if (ValidationStatus == 0 || SampleCategory == null || string.IsNullOrEmpty(SampleCategory.ToString()))
                {
                    return sampleTypes;
                }

                return sampleTypes.Where(c => int.Parse(c.Value.ToString()) == (int)SampleCategory).ToList();
            }
        }

        private SampleCategory? __sampleCategory__;

        /// <summary>
        /// Sample Category
        /// </summary>
        [Validator(true, true)]
        public SampleCategory? SampleCategory
        {
            get
            {
                return __sampleCategory__;
            }
            set
            {
                SampleCategory? oldValue = __sampleCategory__;
                if (Equals(oldValue, value)) return;

                __sampleCategory__ = value;

                OnPropertyChanged();                

                ValidateModel();
            }
        }

        /// <summary>
        /// AvailableSampleType
        /// </summary>
        public List<TextValueItem> AvailableSampleTypes
        {
            get
            {
                List<TextValueItem> sampleTypes = GlobalStandardData.SampleTypes[Bore == null ? BoreTechniques.MachineExcavated : Bore.BoreTechniques];

                // Same rule as the category list, but the entries are matched against the integer
                // of SampleType.
                if (ValidationStatus == 0 || SampleType == null || string.IsNullOrEmpty(SampleType.ToString()))
                {
                    return sampleTypes;
                }

                return sampleTypes.Where(c => int.Parse(c.Value.ToString()) == (int)SampleType).ToList();
            }
        }

        private SampleType __sampleType__;

        /// <summary>
        /// SampleType
        /// </summary>
        [Validator(false, true)]
        public SampleType SampleType
        {
            get
            {
                return __sampleType__;
            }
            set
            {
                SampleType oldValue = __sampleType__;
                if (Equals(oldValue, value)) return;

                __sampleType__ = value;

                OnPropertyChanged();                

                ValidateModel();
            }
        }

        /// <summary>
        /// ColorList
        /// </summary>
        public List<TextValueItem> ColorList
        {
            get
            {
                // The list is rebuilt on every read, so IsChecked marks never carry over from an
                // earlier read.
                List<TextValueItem> listItems = BuildListItems();

                string colors = Color;

                if (colors != null)
                {
                    // Color holds comma-separated member names: "A, B" splits into "A" and " B",
                    // which trim to "A" and "B", and the items with those Values are checked.
                    // Names that match no item are ignored.
                    var items = listItems.Where(t => colors.Split(',').Select(c => c.Trim()).Contains(t.Value)).ToList();

                    foreach (var item in items)
                    {
                        item.IsChecked= true;
                    }
                }

                return listItems;
            }
        }

        private string __color__;

        /// <summary>
        /// Color
        /// </summary>
        [Validator(false, true)]
        public string Color
        {
            get
            {
                return __color__;
            }
            set
            {
                // Null and empty input both become an empty string, so Color is null only before
                // its first set, which is why ColorList checks for null. Unlike the other setters,
                // this one triggers no validation.
                string colors = string.Empty;

                if (value != null && value != string.Empty)
                {
                    colors = value;
                }              

                string oldValue = __color__;
                if (Equals(oldValue, colors)) return;

                __color__ = colors;

                OnPropertyChanged();                
            }
        }

        private string __note__;

        /// <summary>
        /// Note
        /// </summary>
        [Validator(false, true)]
        public string Note
        {
            get
            {
                return __note__;
            }
            set
            {
                string oldValue = __note__;
                if (Equals(oldValue, value)) return;

                __note__ = value;

                OnPropertyChanged();

                ValidateModel();
            }
        }

        public int ValidationStatus
        {
            get
            {
                // 255 means a required field fails, 1 means complete but duplicated, and 0 means
                // complete and unique. The completeness check takes precedence over duplication.
                return !ValidateModelTotal() ? 255 : IsDuplicate ? 1 : 0;
            }            
        }

        /// <summary>
        /// A plain flag with no change notification.
        /// </summary>
        public bool? Checked { get; set; }

        private List<TextValueItem> BuildListItems()
        {
            // Builds one item per SampleColor member, with text from GetDescription and value from
            // the member name, which are the names ColorList looks for in Color.
            return Enum.GetValues(typeof(SampleColor)).Cast<SampleColor>().Select(c => new TextValueItem(c.GetDescription()).SetValue(c.ToString())).ToList();
        }

        // the bore and the views learn that this sample changed
        private void NotifyParent()
        {
            // Raised by name because both are computed properties with no setter of their own to
            // raise them.
            OnPropertyChanged("IsDuplicate");
            OnPropertyChanged("ValidationStatus");
            if (Bore != null) Bore.ValidateModel(string.Empty);
        }

        public bool IsDuplicate
        {
            get
            {
                // An empty code is never a duplicate.
                if (!string.IsNullOrEmpty(Code))
                {
                    TextDouble depth = Depth;

                    if (GlobalStandardData.Trench != null && GlobalStandardData.Pit != null)
                    {
                        // When both global trench and pit are set, their depths converted to
                        // meters are added to this sample's depth only. The other samples' stored
                        // depths are compared as they are.
                        depth += DataUtility.BoreConvertToMeter(GlobalStandardData.Trench.Depth) + DataUtility.BoreConvertToMeter(GlobalStandardData.Pit.Depth);
                    }

                    var duplicateSamples = GlobalStandardData.SampleList.Where(s => (s.Code == Code && s.Depth != null && depth != null && s.Depth.Value == depth.Value)).ToList();

                    // Example: with code "S1" at depth 2.0, no trench or pit, and two list entries
                    // with code "S1" and depth 2.0, the count is 2 and the result is true; a
                    // single matching entry gives false.
                    return duplicateSamples.Count > 1;
                }

                return false;
            }
        }

        /// <summary>
        /// Only the "Number" and "Code" names do anything here; any other name falls through with
        /// no action.
        /// </summary>
        public override void ValidateModel(string propertyName)
        {
            if (propertyName == "Number")
            {
                // This sample is refreshed first, then every sample sharing its code at the
                // adjusted depth, so the duplicate markers on all copies agree.
                NotifyParent();

                if (!string.IsNullOrEmpty(Code))
                {
                    TextDouble depth = Depth;

                    if (GlobalStandardData.Trench != null && GlobalStandardData.Pit != null)
                    {
                        depth += DataUtility.BoreConvertToMeter(GlobalStandardData.Trench.Depth) + DataUtility.BoreConvertToMeter(GlobalStandardData.Pit.Depth);
                    }

                    var duplicateSamples = GlobalStandardData.SampleList.Where(s => (s.Code == Code && s.Depth != null && depth != null && s.Depth.Value == depth.Value)).ToList();

                    foreach (var tmpSample in duplicateSamples)
                    {
                        // Each match becomes GlobalStandardData.SelectedSample before it is
                        // notified, so after the loop the last match stays selected.
                        GlobalStandardData.SelectedSample = tmpSample;

                        tmpSample.NotifyParent();
                    }
                }
            }
            else if (propertyName == "Code")
            {
                // Unlike the Number branch, this one requires Depth rather than a code, so
                // clearing the code still refreshes the samples it used to match.
                NotifyParent();

                if (Depth != null) // the samples at this depth: those that now match the code and those that no longer do
                {
                    TextDouble depth = Depth;

                    if (GlobalStandardData.Trench != null && GlobalStandardData.Pit != null)
                    {
                        depth += DataUtility.BoreConvertToMeter(GlobalStandardData.Trench.Depth) + DataUtility.BoreConvertToMeter(GlobalStandardData.Pit.Depth);
                    }

                    var duplicateSamples = GlobalStandardData.SampleList.Where(s => (s.Depth != null && depth != null && s.Depth.Value == depth.Value)).ToList();

                    foreach (var tmpSample in duplicateSamples)
                    {
                        GlobalStandardData.SelectedSample = tmpSample;

                        tmpSample.NotifyParent();
                    }
                }
            }
        }

        public override bool ValidateModelTotal()
        {
            bool result = true;

            // All three checks run, and any failure makes the result false: Number must be at
            // least 1, Code non-empty, and Depth present with non-empty text.
            if (Number < 1)
            {
                result = false;
            }

            if (string.IsNullOrEmpty(Code))
            {
                result = false;
            }          

            if (Depth == null || string.IsNullOrEmpty(Depth.Text))
            {
                result = false;
            }

            return result;
        }

        public override XmlDocument ToXml()
        {
            // The sample is wrapped in a one-item list so that the list's ToXml does the
            // serializing.
            List<Sample> collections = new List<Sample>();

            collections.Add(this);

            return collections.ToXml();
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            // Each value goes through its setter, so notification and validation run field by
            // field. Code is set before Number so the Number duplicate refresh uses the new code,
            // while Depth is still the old one at that point.
            this.Code = xmlDocument["Sample"]["Code"]?.InnerText;

            this.SampleCategory = DataUtility.StringToEnum<SampleCategory?>(xmlDocument["Sample"]["SampleCategory"]?.InnerText);

            this.SampleType = DataUtility.StringToEnum<SampleType>(xmlDocument["Sample"]["SampleType"]?.InnerText);

            // A missing Number element gives null text, which Convert.ToInt32 turns into 0; the
            // sample then fails ValidateModelTotal until a number of at least 1 is set.
            this.Number = Convert.ToInt32(xmlDocument["Sample"]["Number"]?.InnerText);

            this.Depth = new TextDouble
            {
                Text = xmlDocument["Sample"]["Depth"]?.InnerText
            };

            // A missing element yields null, which Color stores as an empty string while Note
            // keeps it as null.
            this.Color = xmlDocument["Sample"]["Color"]?.InnerText;

            this.Note = xmlDocument["Sample"]["Note"]?.InnerText;

            // Returns true whenever every field has been read.
            return true;
        }
    }
}
