using Microsoft.Win32;
using System;
using System.Windows.Media;
using System.Xml;
using IxvoLia.Shared;
using System.Windows;
using System.Printing;
using System.Windows.Resources;
using LanreZo;
namespace IxvoLia.Model { public class Setting : BaseModel, ICloneable {
        UnitSystem _UnitSystem; byte[] _TrialLogoBitmapBytes; public static double LIMITATION_DEPTH => 0; TextDouble _MinDepth = null; TextDouble _MaxDepth = null; TextDouble _MajorMarkingDepth = null; TextDouble _MinorMarkingDepth = null; SortOutputLogMode _SortOutputLogMode; PrintQuality _PrintQuality; SptResultsLimitation _SptResultsLimitation; bool _bShowGoogleMaps; bool _bPrintSupLegends;
        public UnitSystem UnitSystem { get { return _UnitSystem; } set { _UnitSystem = value; } }
	public ImageSource CompanyLogo { get { return null; } set {  } } public byte[] CompanyLogoBytes { get { return null; } set {  }}
        public TextDouble DepthPerPageLandscape { get { return null; } set {  } } public TextDouble DepthPerPagePortrait { get { return null; } set {  } }
        public SortOutputLogMode SortOutputLogMode { get { return _SortOutputLogMode; } set { _SortOutputLogMode = value; } } public PrintQuality PrintQuality { get { return _PrintQuality; } set { _PrintQuality = value; } }
        public SptResultsLimitation SptResultsLimitation { get { return _SptResultsLimitation; } set { _SptResultsLimitation = value; } } public bool ReverseGeocoding { get { return _bShowGoogleMaps; } set { _bShowGoogleMaps = value; } }
        public bool PrintSupplementaryLegends { get { return _bPrintSupLegends; } set { _bPrintSupLegends = value; } }
        MarkingDivision _MajorMarkingDivision = null; MarkingDivision _MinorMarkingDivision = null;
        public MarkingDivision MajorMarkingDivision { get { return _MajorMarkingDivision; } set { _MajorMarkingDivision = value; } } public MarkingDivision MinorMarkingDivision { get { return _MinorMarkingDivision; } set { _MinorMarkingDivision = value; } }
        #region Serialization
        public override XmlDocument ToXml() { return null; }
        public override bool FromXml(XmlDocument xmlDocument) { return true; } public bool Save() { return true; } public bool Load() { return true; }
        public bool CanSave => true;
        #endregion Serialization
        public object Clone() { return this.MemberwiseClone(); }
    }
}
