/*
 * Models one borehole of a project: its header fields, its samples and its test rows, with a list
 * of layers derived from them. Samples and tests are held in two observable collections. Their Add
 * handlers stamp each new item with this bore (and each test with a type and a category) and then
 * rebuild the layers, and that rebuild gives every test a granularity by depth. The MassUpdate
 * flag lets bulk re-ordering skip those per-item rebuilds and the per-row checks in the total
 * validation. Serialization writes samples before tests and reads them back in the same order, so
 * tests can be matched to samples by their position in SampleList.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using System.Drawing.Printing;
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Device.Location;
using System.Media;
using System.Reflection;
using System.Security.Principal;
using IxvoLia.Shared;
using System.Windows;
using System.Windows.Controls;
using IxvoLia.View.Shared;


namespace IxvoLia.Model {
    public partial class Bore : BaseModel {

        Project _Project;
        public Project Project { get => _Project; set => SetPropertyValue(ref _Project, value); }

        int _Number;
        [Validator(false, true)]
        public int Number { get => _Number; set => SetPropertyValue(ref _Number, value); }

        /// <summary>
        /// Setting a new method raises change notices for BoreTechniques and
        /// BoreTechniquesCompatible, because both are computed from it.
        /// </summary>
        BoringMethod? _BoringMethod;
        [Validator(true, true)]
        public BoringMethod? BoringMethod { get => _BoringMethod; set { if (SetPropertyValue(ref _BoringMethod, value)) { RefreshBoreTechniques(); } } }

        /// <summary>
        /// Pairs each "list has rows" flag with its "technique enabled" flag and is false when any
        /// used technique is disabled. With the current rule that happens only for SPT/DP rows on a
        /// TestPit bore, where index 10 gives !true || false = false.
        /// </summary>
        public bool BoreTechniquesCompatible => CurrentDataBoreTechniques.Zip(CurrentDataBoreTechniquesIsEnabled, (used, enabled) => !used || enabled).All(c => c);

        /// <summary>
        /// Fourteen flags in a fixed order, one per test list, each true when that list has any
        /// row. Index 10 is ListFT_SptDP, the index that BoreTechniquesIsEnabled checks.
        /// </summary>
        public bool[] CurrentDataBoreTechniques => new bool[] { ListLTI_USCS.Any(), ListLTI_SoilDensity.Any(), ListLTI_SpecificGravity.Any(), ListLTI_Compaction.Any(), ListLTS_DirectShear.Any(), ListLTS_UnconfinedCompression.Any(), ListLTS_TriaxialCompression.Any(), ListLTC_Consolidation.Any(), ListLTP_Permeability.Any(), ListLTCH_Chemical.Any(), ListFT_SptDP.Any(), ListFT_InsituSoilDensity.Any(), ListFT_InsituDirectShear.Any(), ListFT_PLT.Any() };

        public bool[] CurrentDataBoreTechniquesIsEnabled => BoreTechniquesIsEnabled(CurrentDataBoreTechniques);

        /// <summary>
        /// Computed again on each read; a null BoringMethod is not TestPit, so it counts as machine
        /// excavated.
        /// </summary>
        public BoreTechniques BoreTechniques => GetBoreTechniques();

        string _Name;
        [Validator(true, true)]
        public string Name { get => _Name; set => SetPropertyValue(ref _Name, value); }

        /// <summary>
        /// Changing the depth rebuilds the layers and the test granularities, because the
        /// granularity tolerance is a tenth of this depth.
        /// </summary>
        TextDouble _Depth;
        [Validator(true, true)]
        public TextDouble Depth { get => _Depth; set { if (SetPropertyValue(ref _Depth, value)) { UpdateBoreSampleList(); } } }

        TextDouble _Elevation;
        [Validator(true, true)]
        public TextDouble Elevation { get => _Elevation; set => SetPropertyValue(ref _Elevation, value); }

        TextDouble _GWT;
        [Validator(true, true)]
        public TextDouble GWT { get => _GWT; set => SetPropertyValue(ref _GWT, value); }

        string _Note;
        [Validator(false, true)]
        public string Note { get => _Note; set => SetPropertyValue(ref _Note, value); }

        bool _Export;
        [Validator(false, true)]
        public bool Export { get => _Export; set => SetPropertyValue(ref _Export, value); }

        string _Contractor;
        [Validator(false, true)]
        public string Contractor { get => _Contractor; set => SetPropertyValue(ref _Contractor, value); }

        DateTime? _StartDate;
        [Validator(true, true)]
        public DateTime? StartDate { get => _StartDate; set => SetPropertyValue(ref _StartDate, value); }

        DateTime? _FinishDate;
        [Validator(true, true)]
        public DateTime? FinishDate { get => _FinishDate; set => SetPropertyValue(ref _FinishDate, value); }

        /// <summary>
        /// The initial collection, whose Add handler the constructor hooks.
        /// </summary>
        public ObservableCollection<Sample> _SampleList = new ObservableCollection<Sample>();

        /// <summary>
        /// Assigning a different collection subscribes the Add handler to the new one; DeleteItem
        /// depends on this when it swaps in a copy without the deleted sample.
        /// </summary>
        public ObservableCollection<Sample> SampleList { get => _SampleList; set { if (_SampleList != value) { SetPropertyValue(ref _SampleList, value); _SampleList.CollectionChanged += SampleList_CollectionChanged; } } }

        /// <summary>
        /// Only additions are handled here: each new sample is bound to this bore and the layers
        /// are rebuilt. Removal goes through DeleteItem, which rebuilds the layers itself.
        /// </summary>
        void SampleList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action.ToString() == "Add") {
                foreach (Sample item in e.NewItems) {
                    item.Bore = this;
                }
                UpdateBoreSampleList();
                OnPropertyChanged("LayerCollection");
                OnPropertyChanged("SamplesWarningMessage");
            }
        }

        /// <summary>
        /// Re-adds samples in ascending Depth order using the ordering delegate built from the
        /// Depth property descriptor. MassUpdate is set while the list is cleared and refilled, so
        /// each Add skips the layer rebuild. A single rebuild then runs after the flag is cleared.
        /// </summary>
        public void SortSampleList() {
            var prop = TypeDescriptor.GetProperties(typeof(Sample)).Find("Depth", true);
            if (prop != null) {
                ListSortDirection d = ListSortDirection.Ascending;
                var t = XLinqModelHelper.Ordering<Sample>(d, prop);
                var copyOfSampleCollection = new List<Sample>(SampleList);
                MassUpdate = true;
                SampleList.Clear();
                foreach (var item in t.Invoke(copyOfSampleCollection)) {
                    SampleList.Add(item);
                }
                MassUpdate = false;
                UpdateBoreSampleList();
            }
        }

        /// <summary>
        /// Stays null until LayerCollection is first read. UpdateBoreSampleList returns early while
        /// it is null, so no layers exist before that first read.
        /// </summary>
        LayerCollection _LayerCollection;

        public LayerCollection LayerCollection {
            get {
                // The first read creates the collection and fills it immediately, so a caller
                // never sees it empty merely because nothing has triggered a rebuild yet.
                if (_LayerCollection == null) {
                    _LayerCollection = new LayerCollection();
                    UpdateBoreSampleList();
                }
                return _LayerCollection;
            }
            set => SetPropertyValue(ref _LayerCollection, value);
        }

        /// <summary>
        /// Read through Project, so it needs the bore to be attached to a project.
        /// </summary>
        public PenetrationTestType PenetrationTestType => Project.PenetrationTestType;

        SpecificTestList _SpecificTestList;

        /// <summary>
        /// Created on first use and kept for the life of the bore.
        /// </summary>
        public SpecificTestList SpecificTestList => _SpecificTestList ?? (_SpecificTestList = new SpecificTestList(this));

        /// <summary>
        /// This list and the thirteen like it are new filtered views over TestList on every read. A
        /// binding only sees added or removed tests after a change notice for the property name,
        /// which the TestList and delete paths raise.
        /// </summary>
        public ObservableCollection<ModelUSCS> ListLTI_USCS => TestList.OfType<ModelUSCS>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelSoilDensity> ListLTI_SoilDensity => TestList.OfType<ModelSoilDensity>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelSpecificGravity> ListLTI_SpecificGravity => TestList.OfType<ModelSpecificGravity>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelCompaction> ListLTI_Compaction => TestList.OfType<ModelCompaction>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelDirectShear> ListLTS_DirectShear => TestList.OfType<ModelDirectShear>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelUnconfinedCompression> ListLTS_UnconfinedCompression => TestList.OfType<ModelUnconfinedCompression>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelTriaxialCompression> ListLTS_TriaxialCompression => TestList.OfType<ModelTriaxialCompression>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelConsolidation> ListLTC_Consolidation => TestList.OfType<ModelConsolidation>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelPermeability> ListLTP_Permeability => TestList.OfType<ModelPermeability>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelChemical> ListLTCH_Chemical => TestList.OfType<ModelChemical>().ToNonNullObservableCollection(this);

        /// <summary>
        /// True when the bore or at least one sample carries a depth value; the property below uses
        /// the identical condition.
        /// </summary>
        public bool ConvertDpToSptIsEnable => (Depth != null && Depth.HasValue) || SampleList.Any(c => c.Depth != null && c.Depth.HasValue);

        public bool SptDpTestResultTo50IsEnable => (Depth != null && Depth.HasValue) || SampleList.Any(c => c.Depth != null && c.Depth.HasValue);

        public ObservableCollection<ModelSptDp> ListFT_SptDP => TestList.OfType<ModelSptDp>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelInsituSoilDensity> ListFT_InsituSoilDensity => TestList.OfType<ModelInsituSoilDensity>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelInsituDirectShear> ListFT_InsituDirectShear => TestList.OfType<ModelInsituDirectShear>().ToNonNullObservableCollection(this);

        public ObservableCollection<ModelPLT> ListFT_PLT => TestList.OfType<ModelPLT>().ToNonNullObservableCollection(this);

        public LayerValidationStatus LayerValidationStatus => LayerCollection.LayerValidationStatus;

        ModelValidationStatus _ModelValidationStatus;

        /// <summary>
        /// Created on first read, bound to this bore and then reused.
        /// </summary>
        public ModelValidationStatus ModelValidationStatus { get { if (_ModelValidationStatus == null) { _ModelValidationStatus = new ModelValidationStatus(this); } return _ModelValidationStatus; } }

        //checking depth of layering (is not out interval with depth of bore)
        public bool LayeringDepthOK {
            get
            {
                if (!LayerCollection.Any())
                {
                    return true;
                }
                // The deepest layer bottom must not exceed the bore depth: with a bore depth of 10
                // and layer bottoms 3, 7 and 12, this returns false.
                double MaxLayerDepth = LayerCollection.Max(s => s.Depth.Value);
                if (Depth != null && MaxLayerDepth > Depth.Value)
                {
                    return false;
                }
                // Each layer ceiling is the previous sample depth (the first is 0), so a negative
                // ceiling appears only when a sample has a negative depth.
                double MinLayerDepth = LayerCollection.Min(s => s.Ceil);
                if (MinLayerDepth < 0)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Offers samples whose Checked is null or false, each labelled with its depth or "-" when
        /// the sample has no depth.
        /// </summary>
        public List<TextValueItem> AvailableSamples => SampleList.Where(s => s != null && (s.Checked == null || s.Checked == false)).Select(s => new TextValueItem { Text = s.Depth == null ? "-" : $"{(s.Depth.Value)}", Value = s }).ToList();

        /// <summary>
        /// Needs a bore Depth; UpdateBoreSampleList calls this only when Depth is not null.
        /// </summary>
        public Granularity GetDepthGranularity(double depth) {
            var d = depth;
            // With a bore depth of 20 the tolerance is 2; a depth of 0 falls back to a fixed 10.
            var tolerance = Depth.Value == 0 ? 10 : Depth.Value / 10;
            // A layer is near only if the depth lies within tolerance of its ceiling or its
            // bottom, not merely inside it. With a bore depth of 100 (tolerance 10), a layer from
            // 0 to 50 is not near depth 25.
            var nearLayers = LayerCollection.Where(l => Math.Abs(d - l.Ceil) <= tolerance || Math.Abs(d - l.Depth.Value) <= tolerance);
            if (nearLayers.Count() > 0) {
                // None granularities are ignored, and with none left the value defaults to Coarse.
                // The result is Fine only when the smallest remaining enum value is Fine.
                var finestGranularity = nearLayers.Select(s => s.LayerGranularity).Where(s => s != Granularity.None).DefaultIfEmpty(Granularity.Coarse).Min();
                if (finestGranularity == Granularity.Fine) {
                    return Granularity.Fine;
                }
            }
            return Granularity.Coarse;
        }

        /// <summary>
        /// Keyed by TestCategory name. A key turns true once any added row of that category is
        /// Fine, and this class never resets it back to false.
        /// </summary>
        Dictionary<string, bool> _TestTypeHasAnyFineGrained = new Dictionary<string, bool>();

        public Dictionary<string, bool> TestTypeHasAnyFineGrained {
            get
            {
                return _TestTypeHasAnyFineGrained;
            }
            set => _TestTypeHasAnyFineGrained = value;
        }

        public ObservableCollection<BaseTest> _TestList = new ObservableCollection<BaseTest>();

        /// <summary>
        /// Like SampleList, assigning a different collection subscribes the handler to it.
        /// </summary>
        public ObservableCollection<BaseTest> TestList { get => _TestList; set { if (_TestList != value) { SetPropertyValue(ref _TestList, value); _TestList.CollectionChanged += TestList_CollectionChanged; } } }

        /// <summary>
        /// The action is compared by its enum name. An Add stamps the bore, type and category
        /// before the rebuild, because layer assignment and granularity depend on them.
        /// </summary>
        void TestList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action.ToString() == "Add") {
                foreach (BaseTest item in e.NewItems) {
                    item.Bore = this;
                    item.TestType = TestTypeOf(item);
                    // Relies on TestType order: every value from FieldSptDp upward is a field
                    // test, and everything below it is laboratory.
                    item.TestCategory = item.TestType >= TestType.FieldSptDp ? TestCategory.Field : TestCategory.Laboratory;
                }

                // Must run before the loop below, which reads the Granularity this rebuild
                // assigns. While MassUpdate is set or no layers exist, the rebuild is skipped and
                // rows keep their previous Granularity.
                UpdateBoreSampleList();
                foreach (BaseTest item in e.NewItems) { // the granularity the rebuilt layers give the new rows
                    TestTypeHasAnyFineGrained.TryGetValue(item.TestCategory.ToString(), out bool hasFineGrained);
                    TestTypeHasAnyFineGrained[item.TestCategory.ToString()] = hasFineGrained | item.Granularity == Granularity.Fine;
                }
                // The list properties are rebuilt on each read, so each name must be announced for
                // bound views to pick up the new row.
                OnPropertyChanged("ListLTI_USCS");

                OnPropertyChanged("ListLTI_SoilDensity");
                OnPropertyChanged("ListLTI_SpecificGravity");
                OnPropertyChanged("ListLTI_Compaction");
                OnPropertyChanged("ListLTS_DirectShear");
                OnPropertyChanged("ListLTS_UnconfinedCompression");
                OnPropertyChanged("ListLTS_TriaxialCompression");
                OnPropertyChanged("ListLTC_Consolidation");
                OnPropertyChanged("ListLTP_Permeability");
                OnPropertyChanged("ListLTCH_Chemical");
                OnPropertyChanged("ListFT_SptDP");
                OnPropertyChanged("ListFT_InsituSoilDensity");
                OnPropertyChanged("ListFT_InsituDirectShear");
                OnPropertyChanged("ListFT_PLT");
            }
            else if (e.Action.ToString() == "Remove") UpdateBoreSampleList(); // a removed row leaves its layer
            // External listeners are told after the bore's own handling, for every action,
            // including the Reset that Clear raises.
            if (OnCollectionChanged != null)
                OnCollectionChanged(sender, e);
        }

        /// <summary>
        /// Counts rows by the TestType assigned when they were added.
        /// </summary>
        public int TestCount(TestType testType) => TestList.Count(t => t.TestType == testType);

        /// <summary>
        /// Re-adds tests in ascending Number order with MassUpdate set. No layer rebuild follows,
        /// since the order of tests does not change which layer they belong to.
        /// </summary>
        public void SortTests() {
            var prop = TypeDescriptor.GetProperties(typeof(BaseTest)).Find("Number", true);

            if (prop != null) {
                ListSortDirection d = ListSortDirection.Ascending;
                var t = XLinqModelHelper.Ordering<BaseTest>(d, prop);
                var copyOfTestCollection = new List<BaseTest>(TestList);
                MassUpdate = true;
                TestList.Clear();
                foreach (var item in t.Invoke(copyOfTestCollection)) {
                    TestList.Add(item);
                }
                MassUpdate = false;
            }
        }

        /// <summary>
        /// Acts only for a whole-model request (null or empty name): it raises notices for the
        /// warning text and the Status paths. A single property name does nothing here.
        /// </summary>
        public override void ValidateModel(string propertyName) {

            if (string.IsNullOrEmpty(propertyName)) {

                OnPropertyChanged("SamplesWarningMessage");

                OnPropertyChanged("ValidationStatus");

                OnPropertyChanged("Status");

                OnPropertyChanged("Status.Validator");

                OnPropertyChanged("Status.Validator.IsValid");

                OnPropertyChanged("Status.Validator.PropertyName");

                OnPropertyChanged("Status.Validator.Validations");

            }

        }

        /// <summary>
        /// Check order matters: a missing BoringMethod fails even when NoValidate is set;
        /// NoValidate then passes everything else.
        /// </summary>
        public override bool ValidateModelTotal() {

            if (BoringMethod == null) {

                return false;

            }

            if (NoValidate == true) {

                return true;

            }

            // A duplicate bore name in the project, or no project at all, fails the bore.
            if (Project == null || Project.BoreNameAlreadyExists(this)) {

                return false;

            }

            // Per-row checks are skipped while MassUpdate is set, but layer and date checks still
            // apply.
            if (!MassUpdate) {

                if (VerificationPassed("") == false) {

                    return false;

                }

            }

            if (LayerValidationStatus != Shared.LayerValidationStatus.Valid) {

                return false;

            }

            // Both dates must be present; their order is not checked here.
            bool DateTimeCondition = StartDate.HasValue && FinishDate.HasValue;

            if (!DateTimeCondition) {

                return false;

            }

            return true;

        }

        /// <summary>
        /// An empty modelName checks every test. Otherwise only tests whose class name equals
        /// modelName are checked, though every sample is always checked. All stops at the first
        /// invalid row.
        /// </summary>
        public bool VerificationPassed(string modelName) {
            return SampleList.All(s => s.ValidateModelTotal()) && TestList.Where(t => string.IsNullOrEmpty(modelName) || t.GetType().Name == modelName).All(t => t.ValidateModelTotal());
        }

        /// <summary>
        /// Writes bore properties as attributes, then one child per sample, then one per test. Each
        /// test carries the index of its sample in SampleList, which is -1 when the sample is not
        /// in the list. Any exception is traced and yields null.
        /// </summary>
        public override XmlDocument ToXml() {
            try {
                XmlDocument doc = new XmlDocument();
                var element = doc.CreateElement("Bore");
                Parser.WriteProperties(element, this);


                foreach (Sample sample in SampleList) element.AppendChild(doc.ImportNode(sample.ToXml().DocumentElement, true));
                foreach (BaseTest test in TestList) element.AppendChild(Parser.TestToXml(doc, test, SampleList.IndexOf(test.Sample)));
                doc.AppendChild(element);
                return doc;
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.TraceError($"{GetType()}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Samples are added before tests so Parser.TestFromXml can find each test's sample in
        /// SampleList; every Add runs the same handlers as interactive editing.
        /// </summary>
        public override bool FromXml(XmlDocument xmlDocument) {
            try {
                foreach (XmlElement node in xmlDocument.DocumentElement.ChildNodes.OfType<XmlElement>().Where(n => n.Name == "Sample")) { Sample sample = new Sample(); XmlDocument sampleDocument = new XmlDocument(); sampleDocument.AppendChild(sampleDocument.ImportNode(node, true)); sample.FromXml(sampleDocument); SampleList.Add(sample); }
                foreach (XmlElement node in xmlDocument.DocumentElement.ChildNodes.OfType<XmlElement>().Where(n => n.Name == "Test")) TestList.Add(Parser.TestFromXml(node, SampleList));

                var propertyList = new List<PropertyInfo>(GetType().GetProperties());
                var keys = xmlDocument.DocumentElement.Attributes.Cast<XmlAttribute>();
                // Attributes are applied after the children, so setting Depth here rebuilds the
                // layers with the loaded samples and tests present.
                foreach (XmlAttribute attrib in keys){
                    try {
                        // Only saved properties whose name matches a non-empty attribute are set;
                        // an unknown attribute is ignored.
                        var item = propertyList.Where(c => c != null && Parser.IsSaved(c) && c.Name == attrib.Name && attrib.Value != "").Select(s => s).FirstOrDefault();

                        if (item != null) {
                            // Nullable types are unwrapped so that, for example, an int? or
                            // DateTime? property is parsed with the static Parse(string) of its
                            // underlying type.
                            var propertyType = Nullable.GetUnderlyingType(item.PropertyType) ?? item.PropertyType;
                            if (propertyType.IsEnum) {
                                item.SetValue(this, Enum.Parse(propertyType, attrib.Value));
                            }
                            else if (item.PropertyType == typeof(string)) {
                                item.SetValue(this, attrib.Value, null);
                            }
                            else if (item.PropertyType == typeof(TextDouble)) {
                                item.SetValue(this, new TextDouble(attrib.Value), null);
                            }

                            else {
                                MethodInfo method = propertyType.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
                                if (method != null) {
                                    var valueTry = attrib.Value;
                                    if (attrib.Value == "") {
                                        continue;
                                    }
                                    var propertyValue = method.Invoke(null, new object[] { valueTry });
                                    item.SetValue(this, propertyValue, null);
                                }
                            }
                        }
                    }
                    catch (Exception ex) {
                        System.Diagnostics.Trace.TraceError($"{GetType()}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                    }
                }

                return true;
            }
            catch (Exception ex) {
                System.Diagnostics.Trace.TraceError($"{GetType()}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Hooks the handlers to the initial collections. Collections assigned later are hooked by
        /// the property setters.
        /// </summary>
        public Bore() {
            _SampleList.CollectionChanged += SampleList_CollectionChanged;
            _TestList.CollectionChanged += TestList_CollectionChanged;
        }

        /// <summary>
        /// One line per sample with a non-zero ValidationStatus: 1 reports a duplicate, any other
        /// non-zero value reports an invalid sample.
        /// </summary>
        public string SamplesWarningMessage => string.Join(Environment.NewLine, SampleList.Where(c => c.ValidationStatus != 0).Select(c => string.Format(c.ValidationStatus == 1 ? "Sample {0} is a duplicate." : "Sample {0} is not valid.", c.Number)));


        // the kind of a row: the TestType named after its model class (ModelSoilDensity -> IndexSoilDensity)
        static TestType TestTypeOf(BaseTest test) => Enum.GetValues(typeof(TestType)).Cast<TestType>().FirstOrDefault(c => new string[] { "Index", "Strength", "Compression", "Permeability", "Chemical", "Field" }.Any(p => c.ToString() == p + test.GetType().Name.Substring("Model".Length)));


        int _PriorityOrder;
        [Validator(false, true)]
        public int PriorityOrder { get => _PriorityOrder; set => SetPropertyValue(ref _PriorityOrder, value); }

        public bool Flag { get; set; }

        /// <summary>
        /// While true, UpdateBoreSampleList does nothing and ValidateModelTotal skips per-row
        /// checks. The sort methods set it around their refills.
        /// </summary>
        public bool MassUpdate { get; set; }

        /// <summary>
        /// When true, ValidateModelTotal passes once BoringMethod is set.
        /// </summary>
        public bool NoValidate { get; set; }

        public string SelectedNodeColor { get; set; }

        /// <summary>
        /// Public delegate invoked at the end of TestList_CollectionChanged; null means no
        /// listener.
        /// </summary>
        public NotifyCollectionChangedEventHandler OnCollectionChanged;

        public StratigraphyColumnRect StratigraphyColumnRect { get; set; }

        /// <summary>
        /// Both names are recomputed from BoringMethod, so both are announced together.
        /// </summary>
        void RefreshBoreTechniques() {
            OnPropertyChanged("BoreTechniques");
            OnPropertyChanged("BoreTechniquesCompatible");
        }

        /// <summary>
        /// Only TestPit counts as hand excavated; every other method, and null, counts as machine
        /// excavated.
        /// </summary>
        BoreTechniques GetBoreTechniques() => BoringMethod == Shared.BoringMethod.TestPit ? BoreTechniques.HandExcavated : BoreTechniques.MachineExcavated;

        // the SPT/DP (index 10 of CurrentDataBoreTechniques) is driven from a machine-made borehole, not in a hand-dug pit
        bool[] BoreTechniquesIsEnabled(bool[] used) => used.Select((u, i) => i != 10 || BoreTechniques == BoreTechniques.MachineExcavated).ToArray();

        // the layers follow the samples: each sample closes a layer at its depth; the layer holds the rows of its depth range
        public void UpdateBoreSampleList() {
            // Skipped during mass updates and before the layer collection exists.
            if (MassUpdate || _LayerCollection == null) return;
            _LayerCollection.Bore = this;
            _LayerCollection.LayerList.Clear();
            double ceil = 0;
            // Samples without a valid depth make no layer, and a test linked only to such a sample
            // lands in no layer.
            foreach (Sample sample in SampleList.Where(s => s.Depth != null && s.Depth.IsValid).OrderBy(s => s.Depth.Value)) {
                Layer layer = new Layer { LayerCollection = _LayerCollection, Number = _LayerCollection.LayerList.Count + 1, Depth = sample.Depth, Ceil = ceil };
                // A test joins a layer if it is linked to that layer's sample. An unlinked test
                // joins if its depth is in (ceil, bottom]. With samples at 2 and 5, unlinked tests
                // at 2 and 4 go to layers 1 and 2, while tests at 0 or 5.5 join none.
                foreach (BaseTest test in TestList.Where(t => t.Sample == sample || (t.Sample == null && t.Depth != null && t.Depth.Value > ceil && t.Depth.Value <= sample.Depth.Value))) layer.Elements.Add(test);
                layer.ModelUSCS?.ValidateModel(string.Empty); // its symbol, even when the bore's check stopped at an earlier invalid row
                layer.USCS = layer.ModelUSCS == null || layer.ModelUSCS.CalculatedUSCS == Shared.USCS.None ? null : layer.ModelUSCS.CalculatedUSCS.ToString(USCSFormat.Abbreviated);

                _LayerCollection.LayerList.Add(layer);
                // The next layer starts where this sample ends, so two samples at the same depth
                // give a zero-thickness second layer that holds only its own linked tests.
                ceil = sample.Depth.Value;
            }
            // Runs after the layers are rebuilt, because GetDepthGranularity reads them. A test
            // without a depth, or any test on a bore without a depth, gets None.
            foreach (BaseTest test in TestList) test.Granularity = test.Depth == null || Depth == null ? Granularity.None : GetDepthGranularity(test.Depth.Value);

            OnPropertyChanged("LayerCollection");
        }

        public bool IsNullBore { get; set; } = false;


        /// <summary>
        /// Each read returns a new placeholder instance flagged with IsNullBore.
        /// </summary>
        public static Bore NullBore => new Bore { IsNullBore = true, SelectedNodeColor = "BorderOfficeBrush" };

        /// <summary>
        /// Tests that are the item, or that belong to it when it is a sample, are removed first.
        /// Each removal rebuilds the layers through the Remove branch of the TestList handler.
        /// </summary>
        public override void DeleteItem(BaseModel objectItem, bool confirmation = true) {
            if (objectItem == null) return;
            if (confirmation) {
                if (!ConfirmationMessage()) return;
            }

            List<BaseModel> childModelCollection = TestList.Where(t => t == objectItem || t.Sample == objectItem).Cast<BaseModel>().ToList();
            if (childModelCollection != null) {
                foreach(BaseModel subItem in childModelCollection) {
                    TestList.Remove((BaseTest)subItem);
                }
            }

            // The sample leaves through a copied list assigned as a new collection. The setter
            // hooks the Add handler to it, and because that handler ignores removals, the rebuild
            // is called explicitly.
            List<Sample> List = new List<Sample>(SampleList);
            if (objectItem is Sample) {
                foreach (Sample m in SampleList) {
                    if (m == objectItem) {
                        List.Remove(m);
                        SampleList = new ObservableCollection<Sample>(List);
                        OnPropertyChanged("SampleList");
                        UpdateBoreSampleList();
                    }
                }
            }
            // The list views and available samples are rebuilt on read, so they are announced
            // after the change, and a whole-model validation follows.
            OnPropertyChanged("AvailableSamples");
            OnPropertyChanged("ListLTC_Consolidation");
            OnPropertyChanged("ListLTI_Compaction");
            OnPropertyChanged("ListLTI_SoilDensity");
            OnPropertyChanged("ListLTI_SpecificGravity");
            OnPropertyChanged("ListLTI_USCS");
            OnPropertyChanged("ListLTI_SoilDensity");
            OnPropertyChanged("ListLTI_SpecificGravity");
            OnPropertyChanged("ListLTP_Permeability");
            OnPropertyChanged("ListLTS_DirectShear");
            OnPropertyChanged("ListLTS_TriaxialCompression");
            OnPropertyChanged("ListLTS_UnconfinedCompression");
            OnPropertyChanged("ListFT_InsituDirectShear");
            OnPropertyChanged("ListFT_InsituSoilDensity");
            OnPropertyChanged("ListFT_PLT");
            OnPropertyChanged("ListFT_SptDP");
            OnPropertyChanged("ListLTCH_Chemical");
            OnPropertyChanged("ValidationStatus");

            ValidateModel(string.Empty);

        }

        /// <summary>
        /// Button1 is the "Yes" button, so only that choice confirms the deletion.
        /// </summary>
        bool ConfirmationMessage() => ViewMessage.ShowMessage("Information", "Are you sure to delete the selected item?", "Yes", "No", null, MessageType.Question) == MessageResult.Button1;

        public override void InsertItem(BaseModel itemToBeInserted) {
            // a new test row of the kind being edited goes to the selected sample of this bore
            BaseTest testing = itemToBeInserted as BaseTest;
            // Items that are not tests are ignored.
            if (testing == null) return;
            Sample selectedSample = GlobalStandardData.SelectedSample;
            // The selected sample is used only if it belongs to this bore. The test then takes its
            // sample and depth; otherwise it is added unlinked.
            if (selectedSample != null && selectedSample.Bore == this) {
                testing.Sample = selectedSample;
                testing.Depth = selectedSample.Depth;
            }
            // Adding runs TestList_CollectionChanged, which sets type, category and layer
            // membership.
            TestList.Add(testing);
            OnPropertyChanged("AvailableSamples");
        }

    }

}
