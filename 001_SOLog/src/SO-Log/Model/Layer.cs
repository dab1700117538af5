/*
 * Models one soil layer of a bore: its number, ceiling and depth, USCS soil code, description,
 * attached test rows and a set of grading and cohesion figures, together with the checks and XML
 * round trip for them. Validation comes in two forms: ValidateModel and ValidateModelTotal write
 * flags and messages into the layer's own LayerStatus object, while Validate builds a fresh one
 * that UpdateLayerValidationStatus then stores. ToXml writes a "Lyr" element holding the layer's
 * values, its tests and the bore's SPT/DP rows that fall within its depth range. FromXml reads
 * that shape back and sends those SPT/DP rows to the matching bore of the active project.
 * Duplicate-number checks, NbElement, the bore of loaded tests and the saved SPT/DP rows all go
 * through LayerCollection, so that link should be set before validating, saving or loading.
 */
using IxvoLia.Shared;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;

namespace IxvoLia.Model
{
    /// <summary>
    /// A layer covers the depth range from Ceil down to Depth; an SPT/DP row counts as inside it
    /// when Ceil &lt; row depth &lt;= Depth.
    /// </summary>
    public class Layer : BaseModel, ICloneable
    {
        /// <summary>
        /// Back-link to the owning collection, null until the setter is called; the number checks,
        /// NbElement, and the Bore given to loaded tests and saved SPT rows all read through it.
        /// </summary>
        LayerCollection _layerCollection = null;

        public LayerCollection LayerCollection
        {
            get
            {
                return _layerCollection;
            }
            set
            {
                _layerCollection = value;
            }
        }
        public Layer() { }
        /// <summary>
        /// In the code shown, these grading and cohesion fields are only read or written by Stat,
        /// ToXml and FromXml; _totalsumgrading appears in Stat but is neither saved to nor read
        /// from XML.
        /// </summary>
        internal string _UscsMinus;
        internal string _UscsPlus;
        internal bool _hascohesive;
        internal bool _checkifnotcohesive;
        internal int _sumplusgrading;
        internal int _summinusgrading;
        internal int _totalsumgrading;
        /// <summary>
        /// Pairs a text with a number; ToXml stores it as "text,number" and FromXml splits that
        /// back, so "GW,3" returns as text GW and number 3.
        /// </summary>
        internal TextValueItem _layerValue = new TextValueItem(string.Empty, 0);

        public string UscsMinus => _UscsMinus;

        public string UscsPlus => _UscsPlus;

        /// <summary>
        /// The bore's test rows of this layer.
        /// </summary>
        public ObservableCollection<BaseTest> Elements { get; } = new ObservableCollection<BaseTest>();

        /// <summary>
        /// First test row that is a ModelUSCS, or null when Elements holds none.
        /// </summary>
        public ModelUSCS ModelUSCS => Elements.OfType<ModelUSCS>().FirstOrDefault();

        /// <summary>
        /// Number of SPT/DP rows the layer holds at the project's penetration step.
        /// </summary>
        public int NbElement
        {
            get
            {
                // Each link in the chain may be null; any null yields a null project and so a step
                // of 0.
                Project project = LayerCollection == null || LayerCollection.Bore == null ? null : LayerCollection.Bore.Project;
                double step = project == null || project.PenetrationStep == null ? 0 : project.PenetrationStep.DoubleValue;
                // Example: Ceil 1.0, Depth 2.5 and step 0.5 give (2.5 - 1.0) / 0.5 = 3; the cast
                // truncates, so a step of 0.4 gives 3.75, which becomes 3. A non-positive step or
                // a null Depth returns 0, which also avoids dividing by zero.
                return step > 0 && Depth != null ? (int)((Depth.DoubleValue - Ceil) / step) : 0;
            }
        }

        /// <summary>
        /// Only the first letter of USCS decides: "G" or "S" give Coarse (e.g. "SM"), any other
        /// non-blank code gives Fine (e.g. "CL"), and a blank code gives None. StartsWith is
        /// case-sensitive here, so "sm" counts as Fine.
        /// </summary>
        public Granularity LayerGranularity => USCS.IsEmptyOrWhiteSpace() ? Granularity.None : (USCS.StartsWith("G") || USCS.StartsWith("S")) ? Granularity.Coarse : Granularity.Fine;
        internal int _number;
        [Validator(false, true)]
        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }
        internal double _ceil;
        [Validator(true, true)]
        public double Ceil
        {
            get
            {
                return _ceil;
            }
            // Only code in this assembly can change Ceil; FromXml bypasses this setter and writes
            // _ceil directly.
            internal set
            {
                _ceil = value;
            }
        }
        internal TextDouble _depth;
        [Validator(true, true)]
        public TextDouble Depth
        {
            get
            {
                return _depth;
            }
            set
            {
                _depth = value;
            }
        }
        internal string _Uscs;
        internal string _sptUscs;
        [Validator(true, true)]
        public string USCS
        {
            get
            {
                return _Uscs;
            }
            set
            {
                _Uscs = value;
            }
        }
        /// <summary>
        /// Starts with a single entry. ToXml always reads index 0 and FromXml overwrites index 0,
        /// so the list needs at least one entry for saving and loading to work.
        /// </summary>
        public List<TextValueItem> _UscsNames = new List<TextValueItem>() { new TextValueItem("GW") };

        [Validator(false, true)]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        public string Stat
        {
            get
            {
                // Joins the USCS plus/minus codes, the three grading sums, the non-cohesive flag
                // and _layerValue into one multi-line text.
                return $"USCS+={UscsPlus}\nUSCS-={UscsMinus}\n_sumplus={_sumplusgrading}\n_summinus={_summinusgrading}\n_totalsum={_totalsumgrading},\nNonCohesive={_checkifnotcohesive}\nUSCS={_layerValue.Text}, {_layerValue.Number}";
            }
        }
        /// <summary>
        /// LayerStatus is a class, so ValidateModel and ValidateModelTotal change this one object
        /// in place, and anything holding a reference to it sees the new flags at once.
        /// </summary>
        LayerStatus _validationStatus = new LayerStatus() { };
        private string _description = "";
        [Validator(false, true)]
        public LayerStatus LayerValidationStatus
        {
            get
            {
                return _validationStatus;
            }
            internal set
            {
                _validationStatus = value;
            }
        }

        /// <summary>
        /// This list holds the description of the USCS LayerValue. This is a modular part where names can be added or be removed according to preference
        /// </summary>
        public List<TextValueItem> UscsNames
        {
            get
            {
                return _UscsNames;
            }
        }

        List<TextValueItem> _descripItems = new List<TextValueItem>();
        public List<TextValueItem> DescriptionList
        {
            get { return _descripItems; }
            private set { _descripItems = value; }
        }

        /// <summary>
        /// This function does a shallow copy of the Layer.
        /// </summary>
        /// <returns></returns>
        /// <remarks></remarks>
        public Object Clone()
        {
            // MemberwiseClone copies references, so the clone shares the Elements collection, the
            // LayerStatus object and the UscsNames list with the original; adding a test or
            // changing a flag on one shows on the other.
            return this.MemberwiseClone();
        }
        /// <summary>
        /// Replaces the status object with a fresh one from Validate, so error_springs and any
        /// flags set earlier by ValidateModel are dropped, and a Depth of exactly zero now counts
        /// as an error.
        /// </summary>
        internal void UpdateLayerValidationStatus()
        {
            LayerValidationStatus = Validate();
        }

        /// <summary>
        /// A null or empty name runs only the full check. Otherwise every flag is cleared,
        /// ValidateModelTotal recomputes the number, ceiling, depth, USCS and springs checks on the
        /// same object, and the switch then sets the edited property's flag again. error_tran,
        /// error_SPT and error_humi stay false afterwards, because nothing here sets them.
        /// </summary>
        public override void ValidateModel(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                ValidateModelTotal();
                return;
            }
            // result is the same object as LayerValidationStatus, not a copy, so the clearing
            // below takes effect immediately.
            LayerStatus result = LayerValidationStatus;

            result.error_ceil = false;
            result.error_numb = false;
            result.error_detd = false;
            result.error_type = false;
            result.error_tran = false;
            result.error_SPT = false;
            result.error_humi = false;
            result.error_springs = false;
            ValidateModelTotal(); // the other properties keep their errors; the edited one is checked below

            // A property name not listed here keeps the result from ValidateModelTotal unchanged.
            switch (propertyName)
            {
                case nameof(Ceil):
                    result.error_ceil = Ceil < 0.0;
                    result.ErrorMsg_Ceil = $"# {Number}: Ceil should be a positive number.";
                    break;
                case nameof(Depth):
                    result.error_detd = Depth.Double < 0.0;
                    result.ErrorMsg_Detd = $"# {Number}: Depth should be positive number.";
                    break;
                case nameof(USCS):
                    result.error_type = USCS.IsEmptyOrWhiteSpace();
                    result.ErrorMsg_Type = $"# {Number}: USCS cannot be empty.";
                    break;
                case nameof(LayerCollection):
                    result.error_ceil = Ceil < 0.0;
                    result.ErrorMsg_Ceil = $"# {Number}: Ceil should be a positive number.";
                    // This count includes the layer itself when it is in the collection. With
                    // layers numbered 1, 2, 2, each layer 2 finds two matches, so Count() > 1
                    // flags both of them.
                    result.error_numb = (from c in LayerCollection
                                         where c.Number == Number
                                         select c).Count() > 1;
                    result.ErrorMsg_Numb = $"# {Number}: Nr result is incorrect.";
                    result.error_detd = Depth.Double < 0.0;
                    result.ErrorMsg_Detd = $"# {Number}: Depth should be positive number.";
                    result.error_type = USCS.IsEmptyOrWhiteSpace();
                    result.ErrorMsg_Type = $"# {Number}: USCS cannot be empty.";
                    break;
                case nameof(Number):
                    result.error_numb = (from c in LayerCollection
                                         where c.Number == Number
                                         select c).Count() > 1;
                    result.ErrorMsg_Numb = $"# {Number}: Nr result is incorrect.";
                    break;
            }
            LayerValidationStatus = result;
        }

        /// <summary>
        /// Recomputes five checks on the stored status object and returns true only when none of
        /// them is set. It reads LayerCollection and Depth without null checks, so the layer should
        /// be in a collection and have a Depth first. Each message is written whether or not its
        /// flag is set, so readers should check the flag before the message.
        /// </summary>
        public override bool ValidateModelTotal()
        {
            LayerStatus result = LayerValidationStatus;
            // Any other layer with the same Number counts as a duplicate; with numbers 1, 2, 2
            // both layers numbered 2 are flagged.
            result.error_numb = (from c in LayerCollection
                                 where c.Number == Number && c != this
                                 select c).Count() > 0;
            result.ErrorMsg_Numb = $"# {Number}: Nr result is incorrect.";

            result.error_ceil = Ceil < 0.0;
            result.ErrorMsg_Ceil = $"# {Number}: Ceil should be a positive number.";

            result.error_detd = Depth.Double < 0.0;
            result.ErrorMsg_Detd = $"# {Number}: Depth should be positive numer.";

            result.error_type = USCS.IsEmptyOrWhiteSpace();
            result.ErrorMsg_Type = $"# {Number}: USCS cannot be empty.";

            // Set when the layer holds at least one ModelSptDp test row and USCS is blank; in that
            // case error_type is set as well.
            result.error_springs = Elements.Any(c => c is ModelSptDp) && USCS.IsEmptyOrWhiteSpace();
            result.ErrorMsg_Springs = $"# {Number}: Springs value cannot be empty, when test Springs is taken.";

            LayerValidationStatus = result;
            return !(result.error_numb || result.error_ceil || result.error_detd || result.error_type || result.error_springs);
        }

        /// <summary>
        /// This function checks if the Layer has valid data in it to create the SVG graphic.
        /// </summary>
        public LayerStatus Validate()
        {
            // Builds a new status and does not store it; UpdateLayerValidationStatus is what
            // stores it. Unlike ValidateModelTotal, it accepts a null LayerCollection and does not
            // check springs. Its messages end in a newline, which lets them be concatenated.
            LayerStatus tempValidationStatus = new LayerStatus
            {
                ErrorMsg = string.Empty
            };

            tempValidationStatus.error_ceil = Ceil < 0.0;
            tempValidationStatus.ErrorMsg_Ceil = "Ceil is negative.\n";

            // Comparing against float.Epsilon makes a depth of exactly 0 an error too, whereas
            // ValidateModelTotal only rejects negative depths.
            tempValidationStatus.error_detd = Depth.Double < float.Epsilon;
            tempValidationStatus.ErrorMsg_Detd = "Depth is zero or negative.\n";

            // Without a collection there is nothing to compare against, so no duplicate is
            // reported.
            tempValidationStatus.error_numb = (LayerCollection != null) ? (from c in LayerCollection
                                                                           where c.Number == Number
                                                                           select c).Count() > 1 : false;
            tempValidationStatus.ErrorMsg_Numb = string.Concat("Layer number ", Number, " already exists.\n");

            tempValidationStatus.error_type = USCS.IsEmptyOrWhiteSpace();
            tempValidationStatus.ErrorMsg_Type = "USCS value is empty.\n";

            return tempValidationStatus;
        }

        /// <summary>
        /// Produces a standalone document whose root is "Lyr". Nr, Ceil and Detd are attributes,
        /// followed by the USCS code, the first UscsNames entry, the plus/minus codes, _layerValue,
        /// the cohesion flags, the two grading sums and Description as child elements. After those
        /// come one element per test row and then the bore's SPT/DP rows within the layer. FromXml
        /// expects this same shape.
        /// </summary>
        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement xmlElement = xmlDocument.CreateElement("Lyr");
            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute("Nr");
            xmlAttribute.Value = Number.ToString();
            xmlElement.Attributes.Append(xmlAttribute);
            XmlAttribute xmlAttribute2 = xmlDocument.CreateAttribute("Ceil");
            // Ceil and Detd are written with the current culture's ToString; FromXml passes them
            // through XmlExtensions.ReplacePoint before parsing them as en-US.
            xmlAttribute2.Value = Ceil.ToString();
            xmlElement.Attributes.Append(xmlAttribute2);
            XmlAttribute xmlAttribute3 = xmlDocument.CreateAttribute("Detd");
            xmlAttribute3.Value = Depth.Double.ToString();
            xmlElement.Attributes.Append(xmlAttribute3);
            XmlElement xmlElement3 = xmlDocument.CreateElement("Type");
            XmlText xmlText = xmlDocument.CreateTextNode(USCS);
            xmlElement3.AppendChild(xmlText);
            xmlElement.AppendChild(xmlElement3);
            XmlElement xmlElement4 = xmlDocument.CreateElement("TYPEUSCS");
            // Only the first UscsNames entry is saved, and FromXml puts it back at index 0.
            XmlText xmlText2 = xmlDocument.CreateTextNode(UscsNames[0].Text);
            xmlElement4.AppendChild(xmlText2);
            xmlElement.AppendChild(xmlElement4);
            XmlElement xmlElement5 = xmlDocument.CreateElement("UscsMinus");
            XmlText xmlText3 = xmlDocument.CreateTextNode(UscsMinus);
            xmlElement5.AppendChild(xmlText3);
            xmlElement.AppendChild(xmlElement5);
            XmlElement xmlElement6 = xmlDocument.CreateElement("UscsPlus");
            XmlText xmlText4 = xmlDocument.CreateTextNode(UscsPlus);
            xmlElement6.AppendChild(xmlText4);
            xmlElement.AppendChild(xmlElement6);
            XmlElement xmlElement7 = xmlDocument.CreateElement("_layervalue");
            // Text and number joined by a comma, e.g. "GW,3"; FromXml splits on that comma.
            XmlText xmlText5 = xmlDocument.CreateTextNode(_layerValue.Text + "," + _layerValue.Number.ToString());
            xmlElement7.AppendChild(xmlText5);
            xmlElement.AppendChild(xmlElement7);
            XmlElement xmlElement8 = xmlDocument.CreateElement("_hascohesive");
            XmlText xmlText6 = xmlDocument.CreateTextNode(_hascohesive.ToString());
            xmlElement8.AppendChild(xmlText6);
            xmlElement.AppendChild(xmlElement8);
            XmlElement xmlElement9 = xmlDocument.CreateElement("_checkifnotcohesive");
            XmlText xmlText7 = xmlDocument.CreateTextNode(_checkifnotcohesive.ToString());
            xmlElement9.AppendChild(xmlText7);
            xmlElement.AppendChild(xmlElement9);
            XmlElement xmlElement10 = xmlDocument.CreateElement("_sumplusgrading");
            XmlText xmlText8 = xmlDocument.CreateTextNode(_sumplusgrading.ToString());
            xmlElement10.AppendChild(xmlText8);
            xmlElement.AppendChild(xmlElement10);
            XmlElement xmlElement11 = xmlDocument.CreateElement("_summinusgrading");
            XmlText xmlText9 = xmlDocument.CreateTextNode(_summinusgrading.ToString());
            xmlElement11.AppendChild(xmlText9);
            xmlElement.AppendChild(xmlElement11);
            XmlElement xmlElement12 = xmlDocument.CreateElement("Description");
            XmlText xmlText10 = xmlDocument.CreateTextNode(Description);
            xmlElement12.AppendChild(xmlText10);
            xmlElement.AppendChild(xmlElement12);
            // Each test row is serialised by Parser.TestToXml and appended in Elements order.
            foreach (BaseTest test in Elements)
            {
                xmlElement.AppendChild(Parser.TestToXml(xmlDocument, test, -1));
            }
            // The one-item array, with null filtered out by the type test, runs the inner loop
            // only when LayerCollection and its Bore are both set; otherwise no SPT/DP rows are
            // written.
            foreach (Bore bore in from c in new[] { LayerCollection == null ? null : LayerCollection.Bore }
                                  where c is Bore
                                  select c)
            {
                // Takes rows with Ceil < depth <= Depth; for Ceil 2.0 and Depth 4.0, a row at 2.0
                // is left out and a row at 4.0 is written. Each row gets its own "Bore" wrapper
                // carrying the bore number, with one SPT child holding the row's number, depth and
                // cascade device number.
                foreach (ModelSptDp modelSptDp in from c in bore.ListFT_SptDP
                                                  where c.Depth.Double <= Depth.Double
                                                  where Ceil < c.Depth.Double
                                                  select c)
                {
                    XmlElement xmlElement13 = xmlDocument.CreateElement("Bore");
                    XmlAttribute xmlAttribute4 = xmlDocument.CreateAttribute("Nr");
                    xmlAttribute4.Value = bore.Number.ToString();
                    xmlElement13.Attributes.Append(xmlAttribute4);
                    xmlElement.AppendChild(xmlElement13);
                    XmlElement xmlElement14 = xmlDocument.CreateElement("SPT");
                    XmlAttribute xmlAttribute5 = xmlDocument.CreateAttribute("Nr");
                    xmlAttribute5.Value = modelSptDp.Number.ToString();
                    xmlElement14.Attributes.Append(xmlAttribute5);
                    XmlAttribute xmlAttribute6 = xmlDocument.CreateAttribute("Depth");
                    xmlAttribute6.Value = modelSptDp.Depth.Double.ToString();
                    xmlElement14.Attributes.Append(xmlAttribute6);
                    XmlAttribute xmlAttribute7 = xmlDocument.CreateAttribute("CascadeDeviceNr");
                    xmlAttribute7.Value = modelSptDp.CascadeDeviceNr.ToString();
                    xmlElement14.Attributes.Append(xmlAttribute7);
                    xmlElement13.AppendChild(xmlElement14);
                }
            }
            xmlDocument.AppendChild(xmlElement);
            return xmlDocument;
        }

        /// <summary>
        /// Elements is cleared first, even when the root is not "Lyr"; in that case nothing else is
        /// read and true is still returned. The Nr, Ceil and Detd attributes are read without
        /// checks, so they must be present. Backing fields are written directly and no validation
        /// runs. Child elements are matched by name in any order, unknown names are ignored, and
        /// _totalsumgrading is not read.
        /// </summary>
        public override bool FromXml(XmlDocument xmlDocument)
        {
            XmlNode documentElement = xmlDocument.DocumentElement;
            Elements.Clear();
            if (documentElement.Name == "Lyr")
            {
                _number = Int32.Parse(documentElement.Attributes["Nr"].Value);
                // Parsing uses the en-US culture rather than the current one, so the separator it
                // accepts does not depend on the machine's settings.
                _ceil = Double.Parse(XmlExtensions.ReplacePoint(documentElement.Attributes["Ceil"].Value), System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                _depth = new TextDouble(Double.Parse(XmlExtensions.ReplacePoint(documentElement.Attributes["Detd"].Value), System.Globalization.CultureInfo.GetCultureInfo("en-US")));
                foreach (XmlNode childNode in documentElement.ChildNodes)
                {
                    if (childNode.Name == "Type")
                    {
                        if (childNode.InnerXml != null)
                        {
                            _Uscs = childNode.InnerText;
                        }
                    }
                    if (childNode.Name == "UscsMinus")
                    {
                        if (childNode.InnerXml != null)
                        {
                            _UscsMinus = childNode.InnerText;
                        }
                    }
                    if (childNode.Name == "UscsPlus")
                    {
                        if (childNode.InnerXml != null)
                        {
                            _UscsPlus = childNode.InnerText;
                        }
                    }
                    if (childNode.Name == "TYPEUSCS")
                    {
                        if (childNode.InnerXml != null)
                        {
                            _UscsNames[0] = new TextValueItem(childNode.InnerText); // saved from the first entry
                        }
                    }
                    if (childNode.Name == "_layervalue")
                    {
                        if (childNode.InnerXml != null)
                        {
                            // The split happens at every comma, so the text part must not contain
                            // one; the second piece must parse as an integer, or int.Parse throws.
                            string[] stringValues = childNode.InnerText.Split(',');
                            _layerValue = new TextValueItem(
                                stringValues[0],
                                int.Parse(stringValues[1]));
                        }
                    }
                    if (childNode.Name == "_hascohesive")
                    {
                        if (childNode.InnerXml != null)
                        {
                            // bool.Parse accepts the "True"/"False" that ToXml writes, in any
                            // letter case; any other text throws.
                            _hascohesive = bool.Parse(childNode.InnerXml);
                        }
                    }
                    if (childNode.Name == "_checkifnotcohesive")
                    {
                        if (childNode.InnerXml != null)
                        {
                            _checkifnotcohesive = bool.Parse(childNode.InnerXml);
                        }
                    }
                    if (childNode.Name == "_sumplusgrading")
                    {
                        if (childNode.InnerXml != null)
                        {
                            _sumplusgrading = Int32.Parse(childNode.InnerXml);
                        }
                    }
                    if (childNode.Name == "_summinusgrading")
                    {
                        if (childNode.InnerXml != null)
                        {
                            _summinusgrading = Int32.Parse(childNode.InnerXml);
                        }
                    }
                    if (childNode.Name == "Description")
                    {
                        if (childNode.InnerXml != null)
                        {
                            _description = childNode.InnerText;
                        }
                    }
                    if (childNode.Name == "Test")
                    {
                        if (childNode.InnerXml != null)
                        {
                            // Tests are parsed with an empty sample list and linked to the
                            // collection's bore, so LayerCollection should be set before loading
                            // if the tests need their Bore.
                            BaseTest baseTest = Parser.TestFromXml((XmlElement)childNode, new List<Sample>());
                            baseTest.Bore = LayerCollection == null ? null : LayerCollection.Bore;
                            Elements.Add(baseTest);
                        }
                    }
                    // SPT rows are not added to this layer. Each one is rebuilt as a ModelSptDp
                    // and appended to the TestList of the active project's bore with the same
                    // number. It is dropped when there is no active project or no such bore.
                    if (childNode.Name == "Bore")
                    {
                        int boreNumber = Int32.Parse(childNode.Attributes["Nr"].Value);
                        foreach (XmlNode childNode2 in childNode.ChildNodes)
                        {
                            if (childNode2.Name == "SPT")
                            {
                                int number = Int32.Parse(childNode2.Attributes["Nr"].Value);
                                double depth = Double.Parse(childNode2.Attributes["Depth"].Value);
                                int cascadeDeviceNr = Int32.Parse(childNode2.Attributes["CascadeDeviceNr"].Value);
                                // The item's Bore comes from this layer's collection, while the
                                // list it joins comes from the bore looked up by number below;
                                // these are two separate lookups.
                                ModelSptDp item = new ModelSptDp
                                {
                                    Number = number,
                                    Depth = new TextDouble(depth),
                                    Bore = LayerCollection == null ? null : LayerCollection.Bore,

                                    CascadeDeviceNr = cascadeDeviceNr
                                };
                                Bore bore = ProjectManager.ActiveProject == null ? null : ProjectManager.ActiveProject.BoreList.FirstOrDefault(c => c.Number == boreNumber);
                                if (bore != null)
                                {
                                    bore.TestList.Add(item);

                                }
                            }
                        }
                    }
                }
            }
            // Returns true in every case, including a root other than "Lyr"; malformed numbers or
            // booleans surface as exceptions from the Parse calls instead.
            return true;
        }
    }

    /// <summary>
    /// The error flags and messages of one layer.
    /// </summary>
    public class LayerStatus
    {
        /// <summary>
        /// Each flag pairs with the ErrorMsg_ field of the same suffix, except error_tran,
        /// error_SPT and error_humi. Those three have no message field and are only ever cleared in
        /// Layer's code.
        /// </summary>
        public bool error_ceil;
        public bool error_numb;
        public bool error_detd;
        public bool error_type;
        public bool error_tran;
        public bool error_SPT;
        public bool error_humi;
        public bool error_springs;
        /// <summary>
        /// Only Validate sets this, and only to an empty string; the other methods fill the
        /// per-check messages instead.
        /// </summary>
        public string ErrorMsg;
        public string ErrorMsg_Ceil;
        public string ErrorMsg_Numb;
        public string ErrorMsg_Detd;
        public string ErrorMsg_Type;
        public string ErrorMsg_Springs;
    }

}

