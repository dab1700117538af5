/*
 * Holds a project's descriptive fields, its map image and an observable list of bores, and saves
 * and loads all of it as XML. Most property setters go through UpdateValueAndNotification, which
 * finds the backing field by reflection from the property name, so each such field must be named
 * "_" plus the property name with a lower-case first letter. Adding a bore to BoreList, or
 * removing one, renumbers PriorityOrder among bores of the same technique, and every collection
 * change raises a BoreList notification. ToXml and FromXml walk the public properties through
 * Parser, with MapImage handled apart as Base64. ComputeHash hashes that XML, which is how
 * HasModified and IsModified compare the project in memory with the file on disk.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using IxvoLia.Shared;
using IxvoLia.View.Shared;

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
        /// <summary>
        /// Raw encoded image bytes. The MapImage getter decodes a new bitmap from them on each
        /// read, and ToXml writes them as Base64.
        /// </summary>
        private byte[] _mapImage;
        private ObservableCollection<Bore> _boreList;
        private OutputMode _outputMode;
        private bool _convertDpToSpt;
        private bool _sptDpTestResultTo50;
        private bool _sptDpTestResultTo3032;
        private TextDouble _penetrationConvertionFactor;
        private TextDouble _penetrationStep;
        private Setting _setting;
        /// <summary>
        /// Static cache shared by all projects; UscsNames fills it on its first read.
        /// </summary>
        private static List<TextValueItem> _uscsNames;
        private DisplayingTestsMode _displayingTestsMode;
        private PageView _currentPageView;
        private bool _isSampleProject;


        /// <summary>
        /// A public field, not a property, so the property-based XML save never writes it.
        /// Load(string) sets it, Load(byte[]) leaves it null, and Save(), ForceSave and IsModified
        /// depend on it.
        /// </summary>
        public string FileName;
        #region  Constructor

        public Project()
        {
            // Assigning through the property setter attaches the collection-changed handlers;
            // assigning _boreList directly would skip them, and bores added later would get no
            // PriorityOrder or back-reference.
            BoreList = new ObservableCollection<Bore>();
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
                // GlobalPositionString is computed from _globalPosition and has no setter, so it
                // is notified here for bindings to the string to refresh.
                NotifyPropertyChanged(() => GlobalPositionString);
            }
        }

        public string GlobalPositionString
        {
            get
            {
                // An empty string when no position is set; otherwise the position's XmlSerialize
                // output.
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

                // A new BitmapImage is built on each read. CacheOption OnLoad makes WPF read the
                // whole stream during EndInit, so the returned image does not depend on the
                // MemoryStream afterwards.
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
                // The bytes come from one of three sources: a pack URI resource, a file named by
                // any other URI, or the image's StreamSource. If the value is not a BitmapImage,
                // or it has neither a URI nor a stream, the stream stays empty and _mapImage
                // becomes a zero-length array rather than null.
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
                            Application.GetResourceStream(img.UriSource).Stream.CopyTo(stream);
                        }
                        else
                        {
                            // Joining with "" turns the source URI into a string for a new Uri,
                            // whose LocalPath gives the file-system path that FileStream opens.
                            var jpgFileName = new Uri(img.UriSource+"");
                            var jpgFileStream = new FileStream(jpgFileName.LocalPath, FileMode.Open, FileAccess.Read);
                            jpgFileStream.CopyTo(stream);
                            jpgFileStream.Close();
                        }
                    }

                    // When a StreamSource is present it replaces whatever the URI branch copied.
                    // The cast requires that stream to be a MemoryStream.
                    if (img != null && img.StreamSource != null)
                        stream = (MemoryStream)img.StreamSource;

                    // Rewinding is needed because the copies leave the position at the end, where
                    // Read would return nothing. The stream is then read in full into a new array
                    // sized to its length.
                    stream.Position = 0;
                    _mapImage = new byte[stream.Length];
                    stream.Read(_mapImage, 0, _mapImage.Length);
                }
                else _mapImage = null;
                // Unlike the other setters, this one skips the equality check, so assigning the
                // same image still raises a notification.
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
                // The value must not be null, since the handlers below are attached to it.
                UpdateValueAndNotification(value);
                value.CollectionChanged += BoreList_CollectionChanged;
                // Re-raises BoreList for every change inside the collection. Views bound to the
                // property then refresh, even though the collection instance itself stays the
                // same.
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
                // True also when the project has no bores, since All on an empty sequence is true.
                return BoreList.All(c => c.LayeringDepthOK);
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
                // Each read builds a new collection from Parser; callers get no shared instance.
                return Parser.EnumAsTextValueItems(typeof(BoringMethod));
            }
        }

        public ObservableCollection<TextValueItem> AvailableDirectShearTestType
        {
            get
            {
                return Parser.TestTypesAvailableAsTextValueItems(TestType.StrengthDirectShear);
            }
        }

        public ObservableCollection<TextValueItem> AvailableTriaxialTestType
        {
            get
            {
                return Parser.TestTypesAvailableAsTextValueItems(TestType.StrengthTriaxialCompression);
            }
        }

        public ObservableCollection<TextValueItem> AvailableGradedLevel
        {
            get
            {
                return Parser.GradedLevelsAvailableAsTextValueItems();
            }
        }

        /// <summary>
        /// Each bore of the given technique proposes a name through SuggestNextName. When there are
        /// none, the technique prefix followed by "1" is used. Sorting by length and then by text,
        /// and taking the last, picks the longest candidate. So between "B2" and "B10" the result
        /// is "B10", where plain string order would give "B2".
        /// </summary>
        public string BoreNameSuggestion(BoreTechniques boreTechniques)
        {
            return BoreList.Where(c => c.BoreTechniques == boreTechniques)
                            .Select(c => c.Name.SuggestNextName())
                            .Distinct()
                            .DefaultIfEmpty(BoreTechniquesExtension.BoreTechniquePrefix(boreTechniques)
                            + 1)
                            .OrderBy(c => c.Length).ThenBy(c => c).Last();


        }

        public bool BoreNameAlreadyExists(Bore boreItem)
        {
            // Decides which other bores count as clashes, depending on the bore's technique.
            Func<Bore, bool> condition;

            if (boreItem.BoreTechniques == BoreTechniques.Sample)
            {
                // A Sample bore clashes with any other bore of the same name, whatever that bore's
                // technique.
                condition = c => c.Name == boreItem.Name && c != boreItem;
            }
            else
            {
                // Other techniques clash only with a bore that has the same name and the same
                // technique. The bore itself is excluded by reference.
                condition = c => c.Name == boreItem.Name && c.BoreTechniques == boreItem.BoreTechniques && c != boreItem;
            }

            // find if another bore item has same name
            return BoreList.Any(condition);
        }

        public void SetBoresInitialFlag(bool flag)
        {
            BoreList.ForEach(c => c.Flag = flag);
        }

        public int CountIndex
        {
            get
            {
                // Sums four index-test lists over all bores. This and the other counters below are
                // recomputed on each read, and no code here raises change notifications for them.
                return BoreList.Sum(c => c.ListLTI_USCS.Count + c.ListLTI_SoilDensity.Count + c.ListLTI_SpecificGravity.Count + c.ListLTI_Compaction.Count);
            }
        }

        public int CountUSCS
        {
            get
            {
                return BoreList.Sum(c => c.ListLTI_USCS.Count);
            }
        }


        public int CountSoilDensity
        {
            get
            {
                return BoreList.Sum(c => c.ListLTI_SoilDensity.Count);
            }
        }

        public int CountSpecificGravity
        {
            get
            {
                return BoreList.Sum(c => c.ListLTI_SpecificGravity.Count);
            }
        }

        public int CountCompaction
        {
            get
            {
                return BoreList.Sum(c => c.ListLTI_Compaction.Count);
            }
        }

        public int CountStrength
        {
            get
            {
                return BoreList.Sum(c => c.ListLTS_DirectShear.Count + c.ListLTS_UnconfinedCompression.Count + c.ListLTS_TriaxialCompression.Count);
            }
        }

        public int CountDirectShear
        {
            get
            {
                return BoreList.Sum(c => c.ListLTS_DirectShear.Count);
            }
        }

        public int CountUnconfinedCompression
        {
            get
            {
                return BoreList.Sum(c => c.ListLTS_UnconfinedCompression.Count);
            }
        }

        public int CountTriaxialCompression
        {
            get
            {
                return BoreList.Sum(c => c.ListLTS_TriaxialCompression.Count);
            }
        }


        /// <summary>
        /// Returns the same sum as CountConsolidation.
        /// </summary>
        public int CountCompression
        {
            get
            {
                return BoreList.Sum(c => c.ListLTC_Consolidation.Count);
            }
        }

        public int CountConsolidation
        {
            get
            {
                return BoreList.Sum(c => c.ListLTC_Consolidation.Count);
            }
        }

        public int CountPermeability
        {
            get
            {
                return BoreList.Sum(c => c.ListLTP_Permeability.Count);
            }
        }

        /// <summary>
        /// Returns the same sum as CountPermeability.
        /// </summary>
        public int CountPPermeability
        {
            get
            {
                return BoreList.Sum(c => c.ListLTP_Permeability.Count);
            }
        }

        public int CountChemical
        {
            get
            {
                return BoreList.Sum(c => c.ListLTCH_Chemical.Count);
            }
        }

        /// <summary>
        /// Returns the same sum as CountChemical.
        /// </summary>
        public int CountChChemical
        {
            get
            {
                return BoreList.Sum(c => c.ListLTCH_Chemical.Count);
            }
        }

        public int CountSptDp
        {
            get
            {
                return BoreList.Sum(c => c.ListFT_SptDP.Count);
            }
        }

        public int CountInsituSoilDensity
        {
            get
            {
                return BoreList.Sum(c => c.ListFT_InsituSoilDensity.Count);
            }
        }

        public int CountInsituDirectShear
        {
            get
            {
                return BoreList.Sum(c => c.ListFT_InsituDirectShear.Count);
            }
        }

        public int CountPLT
        {
            get
            {
                return BoreList.Sum(c => c.ListFT_PLT.Count);
            }
        }


        public static List<TextValueItem> UscsNames
        {
            get
            {
                // Built on the first read. The same list instance is returned afterwards, so any
                // change made to it is seen by every caller.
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
            // Stored without any change notification.
            set { _currentPageView = value; }

        }

        public bool IsSampleProject
        {
            get { return _isSampleProject; }
            // When true, HasModified and IsModified report no change, and ForceSave does not write
            // the file.
            set { _isSampleProject = value; }

        }

        #endregion

        #region Methods
        /// <summary>
        /// Only the Remove and Add actions are handled. Replace, Move and Reset leave every
        /// PriorityOrder as it is.
        /// </summary>
        private void BoreList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    {
                        // Only the first removed item is read, so each removal is assumed to carry
                        // one bore.
                        Bore bore = (Bore)e.OldItems[0];
                        for (int i = 0; i < _boreList.Count; i++)
                        {
                            // Bores of the same technique ranked after the removed one shift down
                            // by one, closing the gap. For example, orders 1, 2, 3 with 2 removed
                            // become 1, 2.
                            if (_boreList[i].PriorityOrder > bore.PriorityOrder && _boreList[i].BoreTechniques == bore.BoreTechniques)
                            {
                                _boreList[i].PriorityOrder--;
                            }
                        }

                        break;
                    }
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    {
                        // The new bore is already in the list here, so this check always holds
                        // after an add.
                        if (BoreList.Count > 0)
                        {
                            Bore bore = (Bore)e.NewItems[0];
                            bore.Project = this;
                            // The new bore ranks after every other bore of its technique. For
                            // example, with two bores of that technique already present it gets 3.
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
        /// <summary>
        /// An empty propertyName validates every property; otherwise only the named one is
        /// validated. MapImage is always skipped.
        /// </summary>
        public override void ValidateModel(string propertyName)
        {
            foreach (var property in GetType().GetProperties())
            {
                if ((!string.IsNullOrEmpty(propertyName) && property.Name != propertyName) || property.Name == nameof(MapImage))

                    continue;

                ValidatorAttribute validator = (ValidatorAttribute)Attribute.GetCustomAttribute(property, typeof(ValidatorAttribute));
                // we validate all properties that are not marked to be skipped + are not null.
                if (validator != null && !validator.ValidationMustBeSkipped && property.GetValue(this, new object[] { }) != null)
                {
                    switch (property.Name)
                    {
                        case "BoreList":
                            // Bores are grouped by name and technique together. This differs from
                            // BoreNameAlreadyExists, which for Sample bores ignores the technique.
                            List<Bore> boreListDuplicates = BoreList.GroupBy(c => new { c.Name, c.BoreTechniques }).Where(grp => grp.Count() > 1).SelectMany(c => c).ToList();
                            foreach (var boreItem in BoreList)
                            {
                                bool hasDuplicate = boreListDuplicates.Any(c => c == boreItem);
                                if (hasDuplicate)
                                {
                                    // Duplicate bores are validated directly. The others are also
                                    // validated through ItemHasBeenModified, which in addition
                                    // raises a BoreList notification for each bore.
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

        /// <summary>
        /// Validates this project's own properties first. Count is used instead of All so that
        /// every bore is validated, not only those before the first failure.
        /// </summary>
        public override bool ValidateModelTotal()
        {
            ValidateModel(string.Empty);

            return BoreList.Count(c => c.ValidateModelTotal() == false) == 0;
        }

        public override XmlDocument ToXml()
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement element = xmlDocument.CreateElement("Project");
            // Each property that Parser marks as saved becomes an attribute of the root element.
            // MapImage is left out here because it is written below as Base64 of the raw bytes.
            foreach (PropertyInfo property in GetType().GetProperties()) if (property.Name != nameof(MapImage) && Parser.IsSaved(property)) element.SetAttribute(property.Name, Parser.ToText(property.GetValue(this)));
            if (_mapImage != null) element.SetAttribute("MapImage", Convert.ToBase64String(_mapImage));
            // Setting and each bore come back as their own documents. Their root elements are
            // imported so they can become children of this element.
            if (Setting != null) element.AppendChild(xmlDocument.ImportNode(Setting.ToXml().DocumentElement, true));
            foreach (Bore bore in BoreList) element.AppendChild(xmlDocument.ImportNode(bore.ToXml().DocumentElement, true));
            xmlDocument.AppendChild(element);
            return xmlDocument;
        }

        public override bool FromXml(XmlDocument xmlDocument)
        {
            XmlElement element = xmlDocument.DocumentElement;
            // Returns false and changes nothing if the root element is missing or is not
            // "Project".
            if (element == null || element.Name != "Project") return false;
            // Properties whose attribute is absent keep their current values. Values set here pass
            // through the property setters, so they raise notifications.
            foreach (PropertyInfo property in GetType().GetProperties()) if (property.Name != nameof(MapImage) && Parser.IsSaved(property) && element.HasAttribute(property.Name)) property.SetValue(this, Parser.FromText(element.GetAttribute(property.Name), property.PropertyType));
            // The image bytes are set on the field directly, so no MapImage notification is
            // raised.
            if (element.HasAttribute("MapImage")) _mapImage = Convert.FromBase64String(element.GetAttribute("MapImage"));
            XmlElement settingElement = element["Setting"];
            if (settingElement != null)
            {
                XmlDocument settingDocument = new XmlDocument();
                settingDocument.AppendChild(settingDocument.ImportNode(settingElement, true));
                // The current Setting is replaced only when the XML contains a Setting element.
                Setting = new Setting();
                Setting.FromXml(settingDocument);
            }
            // Bores are added to a fresh collection that has no handlers yet, so the Add handler
            // does not renumber them. Each bore is given this project before its own FromXml runs.
            ObservableCollection<Bore> bores = new ObservableCollection<Bore>();
            foreach (XmlElement boreElement in element.ChildNodes.OfType<XmlElement>().Where(c => c.Name == "Bore"))
            {
                XmlDocument boreDocument = new XmlDocument();
                boreDocument.AppendChild(boreDocument.ImportNode(boreElement, true));
                Bore bore = new Bore { Project = this };
                bore.FromXml(boreDocument);
                bores.Add(bore);
            }
            // Assigned once at the end, which attaches the collection handlers and raises a single
            // BoreList notification.
            BoreList = bores;
            return true;
        }

        public bool Save(string path)
        {
            return Parser.SaveInFile(path, this);
        }

        public static Project Load(string path)
        {
            Project currentProject = Parser.LoadFromFile<Project>(path);

            // Links each test back to its bore and derives the test's granularity from the bore's
            // depth profile. The granularity is None when either depth is missing. Each bore is
            // then linked to this project.
            currentProject.BoreList.ForEach(c =>
            {
                c.TestList.ForEach(d =>
                {
                    d.Bore = c;
                    d.Granularity = c.Depth != null && d.Depth != null ? c.GetDepthGranularity(d.Depth.Value) : Granularity.None;
                });
                c.Project = currentProject;
            }
            );
            // Validation runs after the links are set.
            currentProject.ValidateModelTotal();

            currentProject.FileName = path;
            return currentProject;
        }

        public static Project Load(byte[] fileContent)
        {
            // Unlike Load(string), this overload does not wire tests to bores and leaves FileName
            // null.
            Project currentProject = Parser.LoadFromFileContent<Project>(fileContent);
            currentProject.ValidateModelTotal();
            return currentProject;
        }

        public bool HasModified(string fileName)
        {
            if(this.IsSampleProject == false)
            {
                // Hashes the file's text and compares it with the hash of the current XML. Any
                // textual difference, such as spacing or attribute order, counts as a change. The
                // file must exist, because ReadAllText fails otherwise.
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
            // Both projects are serialized and compared by hash, so only saved properties take
            // part.
            return project.ComputeHash() != ComputeHash();
        }

        public override void DeleteItem(BaseModel itemToBeDeleted, bool confirmation = true)
        {
            Bore itemBoreToBeDeleted = (itemToBeDeleted as Bore);
            // Only bores can be deleted here; any other model is ignored.
            if (itemBoreToBeDeleted == null) return;
            // Button1 is the "Yes" answer of ConfirmDelete; passing confirmation as false deletes
            // without asking.
            MessageResult result = confirmation ? ConfirmDelete(itemBoreToBeDeleted) : MessageResult.Button1;
            if (result == MessageResult.Button1)
            {
                // Removing the bore triggers the renumbering in BoreList_CollectionChanged before
                // its project link is cleared.
                BoreList.Remove(itemBoreToBeDeleted);
                itemBoreToBeDeleted.Project = null;
            }
        }

        private static MessageResult ConfirmDelete(Bore bore)
        {
            return ViewMessage.ShowMessage("Information", string.Format("Are you sure to delete the Bore {0}?", bore.Name), "Yes", "No", null, MessageType.Question);
        }

        public void ChangePriorityOrder(Bore currentBoreItem, bool upDirection)

        {

            // Finds the neighbour with the same technique whose order is one less for up, or one
            // more for down.
            Func<Bore, bool> predicate2 = upDirection
             ? (Func<Bore, bool>)(c => c.BoreTechniques == currentBoreItem.BoreTechniques && c.PriorityOrder == currentBoreItem.PriorityOrder - 1)
                        : (Func<Bore, bool>)(c => c.BoreTechniques == currentBoreItem.BoreTechniques && c.PriorityOrder == currentBoreItem.PriorityOrder + 1);

            var newSelectedBore = BoreList.FirstOrDefault(predicate2);
            // At the first or last place there is no neighbour and nothing changes. Otherwise the
            // two orders swap: moving up a bore ranked 3 makes it 2 and its neighbour 3.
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

        /// <summary>
        /// New projects default to SPT.
        /// </summary>
        private PenetrationTestType _penetrationTestType = PenetrationTestType.SPT;
        private int _orderNumber;
        private ProjectKind _projectKind;

        [Validator(false, true)]
        public PenetrationTestType PenetrationTestType
        {
            get { return _penetrationTestType; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public int OrderNumber
        {
            get { return _orderNumber; }
            set { UpdateValueAndNotification(value); }
        }

        [Validator(false, true)]
        public ProjectKind ProjectKind
        {
            get { return _projectKind; }
            set { UpdateValueAndNotification(value); }
        }

        /// <summary>
        /// A copy, so changes to the returned list do not reach BoreList.
        /// </summary>
        public List<Bore> Bores => BoreList.ToList();

        /// <summary>
        /// Evaluated lazily on each enumeration, reflecting the bores' sample lists at that time.
        /// </summary>
        public IEnumerable<Sample> Samples => BoreList.SelectMany(c => c.SampleList);

        public IEnumerable<Bore> ReportActiveBores => BoreList.Where(c => c.Export);

        /// <summary>
        /// True for a project that has never been saved or whose file is gone, and false for a
        /// sample project. Otherwise it reads and hashes the file on every access.
        /// </summary>
        public bool IsModified => !IsSampleProject && (string.IsNullOrEmpty(FileName) || !File.Exists(FileName) || HasModified(FileName));

        public IEnumerable<Bore> EnumerateBores()
        {
            // Groups bores by technique in enum order, and within each technique by PriorityOrder.
            return BoreList.OrderBy(c => c.BoreTechniques).ThenBy(c => c.PriorityOrder);
        }

        public bool Save()
        {
            return Save(FileName);
        }

        // an edited row: revalidate, rebuild the layers, write the file
        public void ForceSave()
        {
            ValidateModelTotal();
            foreach (Bore bore in BoreList) bore.UpdateBoreSampleList();
            // Writing is skipped for a project without a file name or for a sample project, so the
            // changes then stay in memory only.
            if (!string.IsNullOrEmpty(FileName) && !IsSampleProject) Save(FileName);
        }


        public void SetDefaultValues()
        {
            // Only these four settings are reset; every other property keeps its value.
            OutputMode = OutputMode.OutputFull;
            ConvertDpToSpt = false;
            SptDpTestResultTo50 = false;
            SptDpTestResultTo3032 = false;
        }

        public bool ValidateObject(object item)
        {
            BaseModel model = item as BaseModel;
            // Anything that is not a BaseModel, null included, counts as valid.
            return model == null || model.ValidateModelTotal();
        }

        /// <summary>
        /// Collects every problem found in one bore into one string, one message per line. The
        /// result is empty when nothing is wrong.
        /// </summary>
        public string GetAllObjectInvalidMessages(Bore bore)
        {
            List<string> messages = new List<string>();
            if (bore.BoringMethod == null) messages.Add("The boring method is missing.");
            if (BoreNameAlreadyExists(bore)) messages.Add(string.Format("Another bore is already named {0}.", bore.Name));
            if (!bore.StartDate.HasValue || !bore.FinishDate.HasValue) messages.Add("The start and finish dates are missing.");
            if (bore.LayerValidationStatus != LayerValidationStatus.Valid) messages.Add(bore.LayerValidationStatus.ToValidationString());
            if (!string.IsNullOrEmpty(bore.SamplesWarningMessage)) messages.Add(bore.SamplesWarningMessage);

            // Each failing test is named by its type name with "Model" removed. For example, a
            // test of a type named "XModel" with Number 2 gives "X 2 is not valid."
            messages.AddRange(bore.TestList.Where(c => !c.ValidateModelTotal()).Select(c => string.Format("{0} {1} is not valid.", c.GetType().Name.Replace("Model", string.Empty), c.Number)));
            return string.Join(Environment.NewLine, messages);
        }

        public string ComputeHash()
        {
            // MD5 of the serialized XML, as a hex string. It serves as a change fingerprint for
            // HasModified.
            return MD5.Create().ComputeHash(ToXml().OuterXml.GetBytes()).ConvertToHexString();
        }

        // sets the backing field "_name" of property "Name" and tells the views
        private void UpdateValueAndNotification(object value, [CallerMemberName] string propertyName = null)
        {
            // For "OutputMode" the field looked up is "_outputMode". If no field matches that
            // name, field is null and the call throws. Equals compares boxed value types by value,
            // so assigning an equal value raises no notification.
            FieldInfo field = GetType().GetField("_" + char.ToLower(propertyName[0]) + propertyName.Substring(1), BindingFlags.NonPublic | BindingFlags.Instance);
            if (Equals(field.GetValue(this), value)) return;
            field.SetValue(this, value);
            NotifyPropertyChanged(propertyName);
        }

        private void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            // The lambda body must be a member access such as () => MapImage. Only the member's
            // name is used; its value is never read.
            NotifyPropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        private void DependentModelPropertyValueChanged(object value)
        {
            // The argument is ignored; this always raises BoreList.
            NotifyPropertyChanged("BoreList");
        }

        private void ItemHasBeenModified(BaseModel item, string propertyName)
        {
            item.ValidateModel(string.Empty);
            NotifyPropertyChanged(propertyName);
        }

        private void SetValidation(PropertyInfo property, object value)
        {
            (value as BaseModel)?.ValidateModelTotal();
            // The notification is raised for every property. The validation only runs when the
            // value is itself a model.
            NotifyPropertyChanged(property.Name);
        }

        #endregion
    }
}
