/*
 * Holds the application's settings and keeps them as XML: a Setting root with one child per entry
 * of SavedProperties, the logo bytes as Base64, and a CustomValueLists element of Item entries.
 * SavedProperties drives copying, writing and reading alike, so a new public read-write property
 * declared here is saved and loaded without further code. The settings window edits a copy made by
 * the two-argument constructor, which remembers its source until Save copies the edits back.
 * ReadXml, WriteXml and ReadSettingsIfIncluded move settings to and from the machine settings file
 * or a project file.
 */
using Microsoft.Win32;
using System;
using System.Windows.Media;
using System.Xml;
using IxvoLia.Shared;
using System.Windows;
using System.Printing;
using System.Windows.Resources;
using LanreZo;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
namespace IxvoLia.Model { public class Setting : BaseModel, ICloneable {
        /// <summary>
        /// _SptResultsLimitation starts at _30; ReverseGeocoding reads and writes _bShowGoogleMaps.
        /// </summary>
        UnitSystem _UnitSystem; byte[] _TrialLogoBitmapBytes; public static double LIMITATION_DEPTH => 0; TextDouble _MinDepth = null; TextDouble _MaxDepth = null; TextDouble _MajorMarkingDepth = null; TextDouble _MinorMarkingDepth = null; SortOutputLogMode _SortOutputLogMode; PrintQuality _PrintQuality; SptResultsLimitation _SptResultsLimitation = SptResultsLimitation._30; bool _bShowGoogleMaps; bool _bPrintSupLegends;
        public UnitSystem UnitSystem { get { return _UnitSystem; } set { _UnitSystem = value; } }
	/// <summary>
	/// CompanyLogo builds a new image from the stored bytes on each read and encodes an assigned
	/// image as PNG bytes; only the bytes are kept.
	/// </summary>
	public ImageSource CompanyLogo { get { return ImageFromBytes(_CompanyLogoBytes); } set { _CompanyLogoBytes = BytesFromImage(value); } } public byte[] CompanyLogoBytes { get { return _CompanyLogoBytes; } set { _CompanyLogoBytes = value; }}
        public TextDouble DepthPerPageLandscape { get { return _DepthPerPageLandscape; } set { _DepthPerPageLandscape = value; } } public TextDouble DepthPerPagePortrait { get { return _DepthPerPagePortrait; } set { _DepthPerPagePortrait = value; } }
        public SortOutputLogMode SortOutputLogMode { get { return _SortOutputLogMode; } set { _SortOutputLogMode = value; } } public PrintQuality PrintQuality { get { return _PrintQuality; } set { _PrintQuality = value; } }
        public SptResultsLimitation SptResultsLimitation { get { return _SptResultsLimitation; } set { _SptResultsLimitation = value; } } public bool ReverseGeocoding { get { return _bShowGoogleMaps; } set { _bShowGoogleMaps = value; } }
        public bool PrintSupplementaryLegends { get { return _bPrintSupLegends; } set { _bPrintSupLegends = value; } }
        MarkingDivision? _MajorMarkingDivision = null; MarkingDivision? _MinorMarkingDivision = null;
        /// <summary>
        /// The nullable fields let an unset division read as _1 for major and _5 for minor.
        /// </summary>
        public MarkingDivision MajorMarkingDivision { get { return _MajorMarkingDivision ?? MarkingDivision._1; } set { _MajorMarkingDivision = value; } } public MarkingDivision MinorMarkingDivision { get { return _MinorMarkingDivision ?? MarkingDivision._5; } set { _MinorMarkingDivision = value; } }
        #region Serialization
        public override XmlDocument ToXml() { return SettingToXml(); }
        /// <summary>
        /// Save copies this object's values into the source passed to the constructor and does
        /// nothing without one, yet returns true either way. Load reads the machine file and copies
        /// it into this object; a missing file or a wrong root throws.
        /// </summary>
        public override bool FromXml(XmlDocument xmlDocument) { return SettingFromXml(xmlDocument); } public bool Save() { if (_Source != null) _Source.CopyToThis(this); return true; } public bool Load() { CopyToThis(ReadXml(SettingFileType.ForMachine)); return true; }
        public bool CanSave => true;
        #endregion Serialization
        /// <summary>
        /// A shallow copy: the clone shares the logo byte array and the _Source reference with this
        /// object.
        /// </summary>
        public object Clone() { return this.MemberwiseClone(); }

        byte[] _CompanyLogoBytes;
        TextDouble _DepthPerPageLandscape;
        TextDouble _DepthPerPagePortrait;
        string _CompanyLogoPath;
        Setting _Source;

        public Setting() { }

        // a copy of the project's settings for the settings window; Save() gives the changes back
        public Setting(Setting customSetting, List<TextValueItem> divisionList)
        {
            if (customSetting != null) CopyToThis(customSetting);
            // Kept even when null, in which case Save copies nothing.
            _Source = customSetting;
        }

        public string Language { get; set; }

        public string Department { get; set; }

        public string AnotherDepartmentTitle { get; set; }

        public string AnotherDepartmentAddress { get; set; }

        public int ImageHeightWidth { get; set; }

        // choosing a logo file reads it into the settings
        public string CompanyLogoPath { get { return _CompanyLogoPath; } set { _CompanyLogoPath = value; _CompanyLogoBytes = string.IsNullOrEmpty(value) ? null : File.ReadAllBytes(value); } }

        public SettingData Data { get; set; } = new SettingData();

        public IEnumerable<MarkingDivision> MarkingDivisions => new MarkingDivision[] { MajorMarkingDivision, MinorMarkingDivision };

        // the settings kept in the files: the read-write values (the logo as its bytes)
        static IEnumerable<PropertyInfo> SavedProperties => typeof(Setting).GetProperties().Where(c => c.Name != nameof(CompanyLogo) && c.DeclaringType == typeof(Setting) && c.CanRead && c.CanWrite && c.Name != nameof(CompanyLogoPath) && c.Name != nameof(Data));

        /// <summary>
        /// SavedProperties leaves out CompanyLogo, CompanyLogoPath, Data, read-only members such as
        /// CanSave and MarkingDivisions, and everything inherited from BaseModel, such as the
        /// commands. Values are assigned as they are, and Data is rebuilt next.
        /// </summary>
        public void CopyToThis(Setting setting)
        {
            foreach (PropertyInfo property in SavedProperties) property.SetValue(this, property.GetValue(setting));
            // A new list, so edits to the custom value lists of a copy reach the source only
            // through Save.
            Data = new SettingData { CustomValueLists = new List<string>(setting.Data.CustomValueLists) };
        }

        XmlDocument SettingToXml()
        {
            XmlDocument document = new XmlDocument();
            XmlElement element = (XmlElement)document.AppendChild(document.CreateElement("Setting"));
            // CompanyLogoBytes is the only byte[] entry: it is written as Base64, and null becomes
            // an empty element that SettingFromXml turns back into null. Every other value goes to
            // CreateEntryXml unchanged.
            foreach (PropertyInfo property in SavedProperties) element.AppendChild(XmlExtension.CreateEntryXml(document, property.Name, property.PropertyType == typeof(byte[]) ? (object)Convert.ToBase64String(_CompanyLogoBytes ?? new byte[0]) : property.GetValue(this)));
            XmlElement lists = (XmlElement)element.AppendChild(document.CreateElement(nameof(SettingData.CustomValueLists)));
            foreach (string item in Data.CustomValueLists) lists.AppendChild(XmlExtension.CreateEntryXml(document, "Item", item));
            return document;
        }

        bool SettingFromXml(XmlDocument xmlDocument)
        {
            XmlElement element = xmlDocument.DocumentElement;
            // A missing or wrong root returns false before anything changes; ReadXml turns that
            // into an InvalidDataException carrying the path.
            if (element == null || element.Name != "Setting") return false;
            foreach (PropertyInfo property in SavedProperties)
            {
                XmlElement node = element[property.Name];
                // A missing element leaves the current value, so a file written before a property
                // existed still loads and keeps the default.
                if (node == null) continue;
                property.SetValue(this, property.PropertyType == typeof(byte[]) ? (node.InnerText.Length == 0 ? null : Convert.FromBase64String(node.InnerText)) : Parser.FromText(node.InnerText, property.PropertyType));
            }
            XmlElement lists = element[nameof(SettingData.CustomValueLists)];
            // No list element gives an empty list; otherwise the text of each child is taken,
            // whatever the child's name.
            Data = new SettingData { CustomValueLists = lists == null ? new List<string>() : lists.ChildNodes.Cast<XmlNode>().Select(c => c.InnerText).ToList() };
            return true;
        }

        public static Setting ReadXml(SettingFileType settingFileType)
        {
            XmlDocument document = new XmlDocument();
            document.Load(Tools.GetXmlFilePath(settingFileType));
            Setting setting = new Setting();
            if (!setting.FromXml(document)) throw new InvalidDataException(Tools.GetXmlFilePath(settingFileType));
            return setting;
        }

        public void WriteXml(SettingFileType settingFileType, bool onlyIfMissing)
        {
            string path = Tools.GetXmlFilePath(settingFileType);
            // With onlyIfMissing an existing file is never overwritten; the directory is created
            // first because saving into a missing folder fails.
            if (onlyIfMissing && File.Exists(path)) return;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            ToXml().Save(path);
        }

        public void SaveToUser()
        {
            // Overwrites the same ForMachine file that Load and ReadXml read.
            WriteXml(SettingFileType.ForMachine, false);
        }

        // the settings a project file carries, if any
        public static Setting ReadSettingsIfIncluded(string projectPath)
        {
            if (!File.Exists(projectPath)) return null;
            XmlDocument document = new XmlDocument();
            document.Load(projectPath);
            // Only a Setting element directly under the project's root counts; the indexer returns
            // the first such child.
            XmlElement element = document.DocumentElement == null ? null : document.DocumentElement["Setting"];
            if (element == null) return null;
            XmlDocument settingDocument = new XmlDocument();
            // Imported as the root of a new document so that the root check in SettingFromXml
            // passes.
            settingDocument.AppendChild(settingDocument.ImportNode(element, true));
            Setting setting = new Setting();
            return setting.FromXml(settingDocument) ? setting : null;
        }

        static ImageSource ImageFromBytes(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0) return null;
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(bytes);
            // OnLoad decodes the whole image at EndInit, so the image no longer depends on the
            // stream afterwards.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            return image;
        }

        static byte[] BytesFromImage(ImageSource image)
        {
            BitmapSource bitmap = image as BitmapSource;
            // Null, and image sources that are not bitmaps, store no logo.
            if (bitmap == null) return null;
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            MemoryStream stream = new MemoryStream();
            encoder.Save(stream);
            return stream.ToArray();
        }

    }
}
