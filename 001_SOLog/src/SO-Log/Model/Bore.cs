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
using System.IO.Ports;
using System.Management;
using System.Media;
using System.Reflection;
using System.Security.Principal;
using IxvoLia.Shared;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.Model {
    public partial class Bore : BaseModel {

        Project _Project;
        public Project Project { get => _Project; set => SetPropertyValue(ref _Project, value); }

        int _Number;
        [Validator(false, true)]
        public int Number { get => _Number; set => SetPropertyValue(ref _Number, value); }

        BoringMethod? _BoringMethod;
        [Validator(true, true)]
        public BoringMethod? BoringMethod { get => _BoringMethod; set { if (SetPropertyValue(ref _BoringMethod, value)) { RefreshBoreTechniques(); } } }

        public bool BoreTechniquesCompatible => CurrentDataBoreTechniques.Zip(CurrentDataBoreTechniquesIsEnabled, (used, enabled) => !used || enabled).All(c => c);

        public bool[] CurrentDataBoreTechniques => LayerCollection.SelectMany(c => new bool[] { c.USCS != null, c.SoilDensity.TrueForAll(t => t != null), c.SpecificGravity.TrueForAll(t => t != null), c.Compaction.TrueForAll(t => t != null), c.DirectShear.TrueForAll(t => t != null), c.UnconfinedCompression != null, c.TriaxialCompression.TrueForAll(t => t != null), c.Consolidation.TrueForAll(t => t != null), c.Permeability.TrueForAll(t => t != null), c.Chemical.TrueForAll(t => t != null), c.GSTests.Any(), c.SptDPTests.Any(), c.InsituSoilDensity.Any(), c.InsituDirectShear.Any(), c.PLT.Any(), }).ToArray();

        public bool[] CurrentDataBoreTechniquesIsEnabled => BoreTechniquesIsEnabled(CurrentDataBoreTechniques);

        public BoreTechniques BoreTechniques => FTBoreCollection_GetBoreTechniques();

        string _Name;
        [Validator(true, true)]
        public string Name { get => _Name; set => SetPropertyValue(ref _Name, value); }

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

        public ObservableCollection<Sample> _SampleList = new ObservableCollection<Sample>();

        public ObservableCollection<Sample> SampleList { get => _SampleList; set { if (_SampleList != value) { SetPropertyValue(ref _SampleList, value); _SampleList.CollectionChanged += SampleList_CollectionChanged; } } }

        void SampleList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action.ToString() == "Add") {
                foreach (Sample item in e.NewItems) {
                    item.Bore = this;
                }
                OnPropertyChanged("LayerCollection");
            }
        }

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

        LayerCollection _LayerCollection;

        public LayerCollection LayerCollection {
            get {
                if (_LayerCollection == null) {
                    _LayerCollection = new LayerCollection();
                    UpdateBoreSampleList();
                }
                return _LayerCollection;
            }
            set => SetPropertyValue(ref _LayerCollection, value);
        }

        public PenetrationTestType PenetrationTestType => Project.PenetrationTestType;

        SpecificTestList _SpecificTestList;

        public SpecificTestList SpecificTestList => _SpecificTestList ?? (_SpecificTestList = new SpecificTestList { Parent = this });

        public ObservableCollection<ModelUSCS> ListLTI_USCS => LayerCollection.SelectMany(c => c.USCSCollection).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelSoilDensity> ListLTI_SoilDensity => LayerCollection.SelectMany(c => c.SoilDensityTests).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelSpecificGravity> ListLTI_SpecificGravity => LayerCollection.SelectMany(c => c.SpecificGravityTests).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelCompaction> ListLTI_Compaction => LayerCollection.SelectMany(c => c.CompactionTests).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelDirectShear> ListLTS_DirectShear => LayerCollection.SelectMany(c => c.DirectShearTests).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelUnconfinedCompression> ListLTS_UnconfinedCompression => LayerCollection.SelectMany(c => c.UnconfinedCompressionTests).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelTriaxialCompression> ListLTS_TriaxialCompression => LayerCollection.SelectMany(c => c.TriaxialCompressionTests).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelConsolidation> ListLTC_Consolidation => LayerCollection.SelectMany(c => c.ConsolidationTests).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelPermeability> ListLTP_Permeability => LayerCollection.SelectMany(c => c.PermeabilityTests).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelChemical> ListLTCH_Chemical => LayerCollection.SelectMany(c => c.ChemicalTests).ToNonNullObservableCollection(this);

        public bool ConvertDpToSptIsEnable => (Depth != null && Depth.HasValue) || SampleList.Any(c => c.Depth != null && c.Depth.HasValue);

        public bool SptDpTestResultTo50IsEnable => (Depth != null && Depth.HasValue) || SampleList.Any(c => c.Depth != null && c.Depth.HasValue);

        public ObservableCollection<ModelSptDp> ListFT_SptDP => LayerCollection.SelectMany(c => c.GSTests).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelInsituSoilDensity> ListFT_InsituSoilDensity => LayerCollection.SelectMany(c => c.InsituSoilDensity).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelInsituDirectShear> ListFT_InsituDirectShear => LayerCollection.SelectMany(c => c.InsituDirectShear).ToNonNullObservableCollection(this);

        public ObservableCollection<ModelPLT> ListFT_PLT => LayerCollection.SelectMany(c => c.PLT).ToNonNullObservableCollection(this);

        public LayerValidationStatus LayerValidationStatus => LayerCollection.LayerValidationStatus;

        ModelValidationStatus _ModelValidationStatus;

        public ModelValidationStatus ModelValidationStatus { get { if (_ModelValidationStatus == null) { _ModelValidationStatus = new ModelValidationStatus(this); } return _ModelValidationStatus; } }

        //checking depth of layering (is not out interval with depth of bore)
        public bool LayeringDepthOK {
            get
            {
                if (!LayerCollection.Any())
                {
                    return true;
                }
                double MaxLayerDepth = LayerCollection.Max(s => s.BottomDepth.Value);
                if (MaxLayerDepth > Depth.Value)
                {
                    return false;
                }
                double MinLayerDepth = LayerCollection.Min(s => s.TopDepth.Value);
                if (MinLayerDepth < 0)
                {
                    return false;
                }
                return true;
            }
        }

        public List<TextValueItem> AvailableSamples => SampleList.Where(s => s != null && (s.Checked == null || s.Checked == false)).Select(s => new TextValueItem { Text = s.Depth == null ? "-" : $"{(s.Depth.Value)}", Value = s }).ToList();

        public Granularity GetDepthGranularity(double depth) {
            var d = depth;
            var q = Depth.Value == 0 ? 10 : Depth.Value / 10;
            var t = LayerCollection.Where(l => Math.Abs(d - l.TopDepth.Value) <= q || Math.Abs(d - l.BottomDepth.Value) <= q);
            if (t.Count() > 0) {
                var w = t.Min(s => s.LayerGranularity);
                if (w == Granularity.FineGrained) {
                    return Granularity.FineGrained;
                }
            }
            return Granularity.CoarseGrained;
        }

        Dictionary<string, bool> _TestTypeHasAnyFineGrained = new Dictionary<string, bool>();

        public Dictionary<string, bool> TestTypeHasAnyFineGrained {
            get
            {
                return _TestTypeHasAnyFineGrained;
            }
            set => _TestTypeHasAnyFineGrained = value;
        }

        public ObservableCollection<BaseTest> _TestList = new ObservableCollection<BaseTest>();

        public ObservableCollection<BaseTest> TestList { get => _TestList; set { if (_TestList != value) { SetPropertyValue(ref _TestList, value); _TestList.CollectionChanged += TestList_CollectionChanged; } } }

        void TestList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (e.Action.ToString() == "Add") {
                foreach (BaseTest item in e.NewItems) {
                    item.Bore = this;

                    TestTypeHasAnyFineGrained.TryGetValue(item.TestCategory.ToString(), out bool hasFineGrained);
                    TestTypeHasAnyFineGrained[item.TestCategory.ToString()] = hasFineGrained | item.ProcedureType == ProcedureType.FineGrained;

                }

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
            if (OnCollectionChanged != null)
                OnCollectionChanged(sender, e);
        }

        public int TestCount(TestType testType) => TestList.Count(t => t.TestType == testType);

        public void SortTests() {
            var prop = TypeDescriptor.GetProperties(typeof(BaseTest)).Find("TestNumber", true);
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

        public override void ValidateModel(string propertyName) {

            if (string.IsNullOrEmpty(propertyName)) {

                OnPropertyChanged("ValidationStatus");

                OnPropertyChanged("Status");

                OnPropertyChanged("Status.Validator");

                OnPropertyChanged("Status.Validator.IsValid");

                OnPropertyChanged("Status.Validator.PropertyName");

                OnPropertyChanged("Status.Validator.Validations");

            }

        }

        public override bool ValidateModelTotal() {

            if (BoringMethod == null) {

                return false;

            }

            if (NoValidate == true) {

                return true;

            }

            if (Project == null) {

                return false;

            }

            if (Starter.CloudStatus == CloudStatus.Valid) {

                if (VerificationPassed("") == false) {

                    return false;

                }

            }

            if (LayerValidationStatus == Shared.LayerValidationStatus.Unbuildable) {

                return false;

            }

            bool DateTimeCondition = StartDate.HasValue && FinishDate.HasValue;

            if (!DateTimeCondition) {

                return false;

            }

            return true;

        }

        public bool VerificationPassed(string modelName) {
            return true;
        }

        public override XmlDocument ToXml() {
            try {
                XmlDocument doc = new XmlDocument();
                var element = doc.CreateElement("Bore");
                var xmlglobal = default(XmlDocument);
                var dynamicGlobal = typeof(Global);
                MethodInfo method = dynamicGlobal.GetMethod("PropertiesToXML");
                if (method != null) {
                    xmlglobal = (XmlDocument)method.Invoke(Global, new object[] { this });
                    if (xmlglobal != null)
                        foreach (XmlElement item in xmlglobal.DocumentElement.ChildNodes)
                            element.AppendChild(doc.ImportNode(item, true));
                }
                else {
                    if (this != null) foreach (PropertyInfo item in typeof(Bore).GetProperties()) if (item.PropertyType.IsValueType || item.PropertyType == typeof(string)) element.SetAttribute(item.Name, $"{item.GetValue(this)}");
                }

                var modelAttribute = ModelAttribute.Get(this);
                if (modelAttribute != null) element.SetAttribute("ModelAttribute", modelAttribute.ToXml);
                doc.AppendChild(element);
                return doc;
            }
            catch (Exception ex) {
                SOTrace.TraceError($"{GetType()}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                return null;
            }
        }

        public override bool FromXml(XmlDocument xmlDocument) {
            try {
                var modelAttribute = xmlDocument.DocumentElement.GetAttribute("ModelAttribute");
                if (modelAttribute != null) ModelAttribute = new ModelAttribute().FromXml(modelAttribute);

                var propertyList = new List<PropertyInfo>(GetType().GetProperties());
                var keys = xmlDocument.DocumentElement.Attributes.Cast<XmlAttribute>();
                foreach (XmlAttribute attrib in keys){
                    try {
                        var item = propertyList.Where(c => c != null && c.CanWrite && c.Name == attrib.Name && attrib.Value != "").Select(s => s).FirstOrDefault();

                        if (item != null) {
                            var propertyType = Nullable.GetUnderlyingType(item.PropertyType) ?? item.PropertyType;
                            if (propertyType.IsEnum) {
                                item.SetValue(this, Enum.Parse(propertyType, attrib.Value));
                            }
                            else if (item.PropertyType == typeof(string)) {
                                item.SetValue(this, attrib.Value, null);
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
                        SOTrace.TraceError($"{GetType()}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                    }
                }

                return true;
            }
            catch (Exception ex) {
                SOTrace.TraceError($"{GetType()}.{System.Reflection.MethodBase.GetCurrentMethod().Name} {ex.Message}");
                return false;
            }
        }

        public bool IsNullBore { get; set; } = false;

        public static Bore NullBore => new Bore { IsNullBore = true, SelectedNodeColor = "BorderOfficeBrush" };

        public override void DeleteItem(BaseModel objectItem, bool confirmation = true) {
            if (confirmation) {
                if (!ConfirmationMessage()) return;
            }

            List<BaseModel> childModelCollection = Fn.XmlGetCollectionType(typeToFind: objectItem.GetType(), modelClass: this, isDeepSearch: true);
            if (childModelCollection != null) {
                foreach(BaseModel subItem in childModelCollection) {
                    subItem.DeleteItem(subItem, confirmation: false);
                }
            }

            List<Sample> List = new List<Sample>(SampleList);
            if (objectItem.ToString() == "Sample") {
                foreach (Sample m in SampleList) {
                    if (m == objectItem) {
                        List.Remove(m);
                        SampleList = new ObservableCollection<Sample>(List);
                        OnPropertyChanged("SampleList");
                    }
                }
            }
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

            ModelValidationButton.ReValidate(this);

        }

        public override void InsertItem(BaseModel itemToBeInserted) {

            void generateScheduledTest(TestType t) {

                if (Project.Equipments.Exists(e => e.TestType == t) == false) {

                    SOMessageBox.Show(RHelper.Phrase("EquipmentNotFound"), RHelper.Phrase("NoEquipment"), MessageBoxButton.OK, MessageBoxImage.Warning);

                    return;

                }

                Pastdue pastDue = TestList.Where(c => c.GetType().Name == t.ToString() + "Pastdue").Select(c => (Pastdue)c).FirstOrDefault();

                pastDue = Fn.RecursiveCreateItem(itemToBeInserted.GetType().Name, true, pastDue);

                pastDue.TestType = t;

                pastDue.Tester = (User)Starter.LoggedInUser;

                pastDue.TestNumber = TestList.Where(bt => bt.TestCategory == TestCategory.Pastdue).Count() + 1;

                pastDue.Sample = (Sample)pastDue.ClassFactory<Sample>(this);

                pastDue.Sample.SampleNumber = TestList.Where(bt => bt.TestCategory == TestCategory.Pastdue).Count() + 1;

                pastDue.Sample.Bore = this;

                pastDue.Equipment = Project.Equipments.Find(e => e.TestType == t);

                pastDue.ProcedureType = ProcedureType.CoarseGrained;

                pastDue.Date = DateTime.Now.Date;

                pastDue.TestStatus = TestStatus.Reported;

                AttachNewItem(pastDue);

            }

            BorePage BorePage = XamlHelper.GetVisualParent<BorePage>(XamlHelper.GetVisualParent<UIElement>(itemToBeInserted as DependencyObject));

            var trv = default(System.Windows.Controls.TreeView);

            var visualParent1 = default(UIElement);

            if (BorePage != null) visualParent1 = XamlHelper.GetVisualParent<UIElement>(BorePage as DependencyObject);

            if (visualParent1 != null) {

                var projectPage = visualParent1 as ProjectPage;

                trv = projectPage == null ? null : (System.Windows.Controls.TreeView)projectPage.MyTreeView;

            }

            if (BorePage != null && BorePage.MyTabControl.SelectedIndex == 1) {

                var EditingBorePage = BorePage;

                if (EditingBorePage != null && EditingBorePage.MyTabControl.SelectedIndex == 1) {

                    switch (EditingBorePage.SpecificTestControl.SelectedIndex) {

                        case 0:

                            generateScheduledTest(TestType.SoilDensity);

                            break;

                        case 1:

                            generateScheduledTest(TestType.USCS);

                            break;

                        case 2:

                            generateScheduledTest(TestType.SpecificGravity);

                            break;

                        case 3:

                            generateScheduledTest(TestType.Compaction);

                            break;

                        case 4:

                            generateScheduledTest(TestType.DirectShear);

                            break;

                        case 5:

                            generateScheduledTest(TestType.UnconfinedCompression);

                            break;

                        case 6:

                            generateScheduledTest(TestType.TriaxialCompression);

                            break;

                        case 7:

                            generateScheduledTest(TestType.Consolidation);

                            break;

                        case 8:

                            generateScheduledTest(TestType.Permeability);

                            break;

                        case 9:

                            generateScheduledTest(TestType.Chemical);

                            break;

                    }

                }

                return;

            }

            if (visualParent1 == null) return;

            if (trv.CheckPropertyNames("SelectedSampleNode", "SelectedTestNode", c => c.GetType() == typeof(TreeViewItem))) {

                var SelectedNode = (TreeViewItem)trv.SelectedItem;

                var sampleNode = SelectedNode;

                if (sampleNode == null) return;

                var selectedSample = (BaseModel)sampleNode.DataContext;

                DependencyObject selectedObject = selectedSample;

                while (selectedObject is TreeViewItem) {
                    selectedObject = selectedObject.GetParentObject();
                }

                if (selectedObject.CheckPropertyNames("Bore")) {

                    if (((Bore)selectedObject).FindName(selectedSample.Name) != null) return;

                }

                BaseTest testing = (BaseTest)itemToBeInserted.ClassFactory<BaseTest>(selectedObject);

                testing.Sample = (Sample)selectedObject;

                testing.Bore = ((Sample)testing.Sample).Bore;

                testing.AttachNewItem(selectedObject.GetParent());

                OnPropertyChanged("AvailableSamples");

            }

        }

    }

}
