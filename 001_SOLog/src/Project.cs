using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using IxvoLia.Shared;
using IxvoLia.View.Shared;
using SOLog.ViewModel.Shared;

namespace IxvoLia.Model
{
    public class Project : BaseModel
    {
        private string _name;
        private string _client;
        private string _location;
        private string _code;
        private string _note;
        private GlobalPosition? _globalPosition;
        private byte[] _mapImage;
        private ObservableCollection<Bore> _boreList;
        private OutputMode _outputMode;
        private bool _convertDpToSpt;
        private bool _sptDpTestResultTo50;
        private bool _sptDpTestResultTo3032;
        private TextDouble _penetrationConvertionFactor;
        private TextDouble _penetrationStep;
        private Setting _setting;
        private static List<TextValueItem> _uscsNames;
        private DisplayingTestsMode _displayingTestsMode;
        private PageView _currentPageView;
        private bool _isSampleProject;


        public string FileName;
        #region  Constructor

        public Project()
        {
        }

        #endregion

        #region Properties

        [Validator(false, true)]
        public string Name
        {
            get { return _name; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public string Client
        {
            get { return _client; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public string Location
        {
            get { return _location; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public string Code
        {
            get { return _code; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public string Note
        {
            get { return _note; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public GlobalPosition? GlobalPosition
        {
            get { return _globalPosition; }
            set
            {
                UpdateValueAndNotification(value);
                NotifyPropertyChanged(() => GlobalPositionString);
            }
        }

        public string GlobalPositionString
        {
            get
            {
                return _globalPosition == null ? string.Empty : _globalPosition.XmlSerialize();
            }
        }

        [Validator(false, true)]
        public ImageSource MapImage
        {
            get
            {
                if (_mapImage == null)
                    return null;

                BitmapImage imageSource = new BitmapImage();
                imageSource.BeginInit();
                imageSource.StreamSource = new MemoryStream(_mapImage);
                imageSource.CreateOptions = BitmapCreateOptions.None;
                imageSource.CacheOption = BitmapCacheOption.OnLoad;
                imageSource.EndInit();

                return imageSource;
            }
            set
            {
                if (value != null)
                {
                    // info to write to MapImageBytes
                    var img = value as BitmapImage;
                    var stream = new MemoryStream();

                    if (img != null && img.UriSource != null) //uri
                    {
                        string uri = img.UriSource.ToString();
                        if (uri.StartsWith("pack:"))
                        {
                            stream = (MemoryStream)img.StreamSource;
                        }
                        else
                        {
                            var jpgFileName = new Uri(img.UriSource+"");
                            var jpgFileStream = new FileStream(jpgFileName.LocalPath, FileMode.Open, FileAccess.Read);
                            jpgFileStream.CopyTo(stream);
                            jpgFileStream.Close();
                        }
                    }

                    if (img != null && img.StreamSource != null)
                        stream = (MemoryStream)img.StreamSource;

                    stream.Position = 0;
                    _mapImage = new byte[stream.Length];
                    stream.Read(_mapImage, 0, _mapImage.Length);
                }
                NotifyPropertyChanged(() => MapImage);
            }
        }

        public byte[] MapImageBytes
        {
            get { return _mapImage; }
        }


        [Validator(false, true)]
        public ObservableCollection<Bore> BoreList
        {
            get { return _boreList; }
            set
            {
                UpdateValueAndNotification(value);
                value.CollectionChanged += (c, e) =>
                {
                    DependentModelPropertyValueChanged(_boreList);
                };
            }
        }

        [Validator(false, true)]
        public OutputMode OutputMode
        {
            get { return _outputMode; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public bool ConvertDpToSpt
        {
            get { return _convertDpToSpt; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public bool SptDpTestResultTo50
        {
            get { return _sptDpTestResultTo50; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public bool SptDpTestResultTo3032
        {
            get { return _sptDpTestResultTo3032; }
            set
            {
                UpdateValueAndNotification(value);
            }
        }

        public bool AllBoreLayeringDepthOk
        {
            get
            {
                return true;
            }
        }

        [Validator(true, true)]
        public TextDouble PenetrationConvertionFactor
        {
            get { return _penetrationConvertionFactor; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(true, true)]
        public TextDouble PenetrationStep
        {
            get { return _penetrationStep; }
            set { UpdateValueAndNotification(value); }
        }

        public Setting Setting
        {
            get { return _setting; }
            set { UpdateValueAndNotification(value); }
        }

        public ObservableCollection<TextValueItem> AvailableBoringMethods
        {
            get
            {
                return Parser.TestTypesAvailableAsTextValueItems(TestType.Boring);
            }
        }

        public ObservableCollection<TextValueItem> AvailableDirectShearTestType
        {
            get
            {
                return Parser.TestTypesAvailableAsTextValueItems(TestType.DirectShear);
            }
        }

        public ObservableCollection<TextValueItem> AvailableTriaxialTestType
        {
            get
            {
                return Parser.TestTypesAvailableAsTextValueItems(TestType.Triaxial);
            }
        }

        public ObservableCollection<TextValueItem> AvailableGradedLevel
        {
            get
            {
                return Parser.GradedLevelsAvailableAsTextValueItems();
            }
        }

        public string BoreNameSuggestion(BoreTechniques boreTechniques)
        {
            return BoreList.Where(c => c.BoreTechniques == boreTechniques)
                            .Select(c => c.Name.SuggestNextName())
                            .Distinct()
                            .DefaultIfEmpty(new TextValueItem(BoreTechniquesExtension.BoreTechniquePrefix(boreTechniques))
                            .Value + 1)
                            .Single();
        }

        public bool BoreNameAlreadyExists(Bore boreItem)
        {
            Func<Bore, bool> condition;

            if (boreItem.BoreTechniques == BoreTechniques.Sample)
            {
                condition = c => c.Name == boreItem.Name && c != boreItem;
            }
            else
            {
                condition = c => c.Name == boreItem.Name && c.BoreTechniques == boreItem.BoreTechniques && c != boreItem;
            }

            // find if another bore item has same name
            bool boreNameExist = BoreList.Any(condition);
            return boreNameExist;
        }

        public void SetBoresInitialFlag(bool flag)
        {
            BoreList.ForEach(c => c.Flag = flag);
        }

        public int CountIndex
        {
            get
            {
                return BoreList.Sum(c => c.IndexTests.Count);
            }
        }

        public int CountUSCS
        {
            get
            {
                return BoreList.Sum(c => c.USCSDeterminationTests.Count);
            }
        }


        public int CountSoilDensity
        {
            get
            {
                return BoreList.Sum(c => c.SoilDensityTests.Count);
            }
        }

        public int CountSpecificGravity
        {
            get
            {
                return BoreList.Sum(c => c.SpecificGravityTests.Count);
            }
        }

        public int CountCompaction
        {
            get
            {
                return BoreList.Sum(c => c.CompactionTests.Count);
            }
        }

        public int CountStrength
        {
            get
            {
                return BoreList.Sum(c => c.StrengthTests.Count);
            }
        }

        public int CountDirectShear
        {
            get
            {
                return BoreList.Sum(c => c.DirectShearTests.Count);
            }
        }

        public int CountUnconfinedCompression
        {
            get
            {
                return BoreList.Sum(c => c.UnconfinedCompressionTests.Count);
            }
        }

        public int CountTriaxialCompression
        {
            get
            {
                return BoreList.Sum(c => c.TriaxialCompressionTests.Count);
            }
        }


        public int CountCompression
        {
            get
            {
                return BoreList.Sum(c => c.CompressionTests.Count);
            }
        }

        public int CountConsolidation
        {
            get
            {
                return BoreList.Sum(c => c.ConsolidationTests.Count);
            }
        }

        public int CountPermeability
        {
            get
            {
                return BoreList.Sum(c => c.PermeabilityTests.Count);
            }
        }

        public int CountPPermeability
        {
            get
            {
                return BoreList.Sum(c => c.PPermeabilityTests.Count);
            }
        }

        public int CountChemical
        {
            get
            {
                return BoreList.Sum(c => c.ChemicalTests.Count);
            }
        }

        public int CountChChemical
        {
            get
            {
                return BoreList.Sum(c => c.ChChemicalTests.Count);
            }
        }

        public int CountSptDp
        {
            get
            {
                return BoreList.Sum(c => c.SptDp.Count);
            }
        }

        public int CountInsituSoilDensity
        {
            get
            {
                return BoreList.Sum(c => c.InsituSoilDensityTests.Count);
            }
        }

        public int CountInsituDirectShear
        {
            get
            {
                return BoreList.Sum(c => c.InsituDirectShearTests.Count);
            }
        }

        public int CountPLT
        {
            get
            {
                return BoreList.Sum(c => c.PLTTests.Count);
            }
        }


        public static List<TextValueItem> UscsNames
        {
            get
            {
                return _uscsNames ?? (_uscsNames = new List<TextValueItem>()
                {
                    new TextValueItem("CH").SetValue(USCS.CH),
                    new TextValueItem("CL").SetValue(USCS.CL),
                    new TextValueItem("GC").SetValue(USCS.GC),
                    new TextValueItem("GM").SetValue(USCS.GM),
                    new TextValueItem("GP").SetValue(USCS.GP),
                    new TextValueItem("GW").SetValue(USCS.GW),
                    new TextValueItem("MH").SetValue(USCS.MH),
                    new TextValueItem("ML").SetValue(USCS.ML),
                    new TextValueItem("OH").SetValue(USCS.OH),
                    new TextValueItem("OL").SetValue(USCS.OL),
                    new TextValueItem("PT").SetValue(USCS.PT),
                    new TextValueItem("SC").SetValue(USCS.SC),
                    new TextValueItem("SM").SetValue(USCS.SM),
                    new TextValueItem("SP").SetValue(USCS.SP),
                    new TextValueItem("SW").SetValue(USCS.SW),
                    new TextValueItem("WH").SetValue(USCS.WH),
                    new TextValueItem("WL").SetValue(USCS.WL)
                });
            }
        }

        [Validator(false, true)]
        public DisplayingTestsMode DisplayingTestsMode
        {
            get { return _displayingTestsMode; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, false)]  // we don't want to have it saved into the project.
        public PageView CurrentPageView
        {
            get { return _currentPageView; }
            set { _currentPageView = value; }

        }

        public bool IsSampleProject
        {
            get { return _isSampleProject; }
            set { _isSampleProject = value; }

        }

        #endregion

        #region Methods
        private void BoreList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    {
                        Bore bore = (Bore)e.OldItems[0];
                        for (int i = 0; i < _boreList.Count; i++)
                        {
                            if (_boreList[i].PriorityOrder > bore.PriorityOrder)
                            {
                                _boreList[i].PriorityOrder--;
                            }
                        }

                        break;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        if (BoreList.Count > 1)
                        {
                            Bore bore = (Bore)e.NewItems[0];
                            int PriorityOrder = 1;
                            for (int i = 0; i < BoreList.Count; i++)
                            {
                                if (BoreList[i].BoreTechniques == bore.BoreTechniques && !BoreList[i].Equals(bore))
                                {
                                    PriorityOrder++;
                                }
                            }
                            bore.PriorityOrder = PriorityOrder;
                        }
                        break;
                    }

            }
        }
        public override void ValidateModel(string propertyName)
        {
            foreach (var property in GetType().GetProperties())
            {
                if (!string.IsNullOrEmpty(propertyName) && property.Name != propertyName)
                    continue;

                Validator validator = (Validator)Attribute.GetCustomAttribute(property, typeof(Validator));
                // we validate all properties that are not marked to be skipped + are not null.
                if (validator != null && !validator.ValidationMustBeSkipped && property.GetValue(this, new object[] { }) != null)
                {
                    switch (property.Name)
                    {
                        case "BoreList":
                            List<Bore> boreListDuplicates = BoreList.GroupBy(c => new { c.Name, c.BoreTechniques }).Where(grp => grp.Count() > 1).SelectMany(c => c).ToList();
                            foreach (var boreItem in BoreList)
                            {
                                bool hasDuplicate = boreListDuplicates.Any(c => c == boreItem);
                                if (hasDuplicate)
                                {
                                    boreItem.ValidateModel(string.Empty);
                                }
                                else
                                {
                                    ItemHasBeenModified(boreItem, property.Name);
                                }
                            }
                            break;
                        default:
                            // here we call the validation of the property
                            SetValidation(property, property.GetValue(this, new object[] { }));
                            break;

                    }
                }
            }
        }

        public override bool ValidateModelTotal()
        {
            ValidateModel(string.Empty);

            return BoreList.Count(c => c.ValidateModelTotal() == false) == 0;
        }

        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            return true;
        }

        public bool Save(string path)
        {
            return Parser.SaveInFile(path, this);
        }

        public static Project Load(string path)
        {
            Project currentProject = Parser.LoadFromFile<Project>(path);

            currentProject.BoreList.ForEach(c =>
            {
                c.IndexTests.ForEach(d =>
                {
                    d.SetFromParent(c);
                    d.OnInterventionDepthChange(d, c.Project);
                });
                c.SetFromParent(currentProject);
            }
            );
            currentProject.ValidateModelTotal();

            currentProject.BoreList.CollectionChanged += currentProject.BoreList_CollectionChanged;
            return currentProject;
        }

        public static Project Load(byte[] fileContent)
        {
            Project currentProject = Parser.LoadFromFileContent<Project>(fileContent);
            currentProject.ValidateModelTotal();
            return currentProject;
        }

        public bool HasModified(string fileName)
        {
            if(this.IsSampleProject == false)
            {
                MD5 md5 = MD5.Create();
                var fileContent = File.ReadAllText(fileName);
                string fileHash = md5.ComputeHash(fileContent.GetBytes()).ConvertToHexString();
                return ComputeHash() != fileHash;
            }
            else
            {
                return false;
            }            
        }

        public bool HasModified(Project project)
        {
            return project.ComputeHash() != ComputeHash();
        }

        public override void DeleteItem(BaseModel itemToBeDeleted, bool confirmation = true)
        {
            Bore itemBoreToBeDeleted = (itemToBeDeleted as Bore);
            OperationResult result = MessageBox.Show(string.Format("Are you sure to delete the Bore {0}?", (itemBoreToBeDeleted).Name), "Information", XmlController.GetMessage("104"), new Size(400, 240));
            if (result.AffirmativeResult == true)
            {
                BoreList.Remove(itemBoreToBeDeleted);
                ChangePriorityOrder(itemBoreToBeDeleted, false);
            }
        }

        public void ChangePriorityOrder(Bore currentBoreItem, bool upDirection)
        {

            Func<Bore, bool> predicate2 = upDirection
             ? (Func<Bore, bool>)(c => c.BoreTechniques == currentBoreItem.BoreTechniques && c.PriorityOrder > currentBoreItem.PriorityOrder)
                        : (Func<Bore, bool>)(c => c.BoreTechniques == currentBoreItem.BoreTechniques && c.PriorityOrder > currentBoreItem.PriorityOrder + 1);
            var newSelectedBore = BoreList.FirstOrDefault(predicate2);
            if (newSelectedBore != null)
            {
                if (upDirection)
                {
                    newSelectedBore.PriorityOrder++;
                    currentBoreItem.PriorityOrder--;
                }
                else
                {
                    currentBoreItem.PriorityOrder++;
                    newSelectedBore.PriorityOrder--;
                }
            }
        }
        #endregion
    }
}
