using System.Collections.Generic;
using SO.Lib.Helper;
using SO.Lib.PropertyEditor;
using SOLog.Core;
using SOLog.Print;
using SOLog.Log;
using SOLog.LogTest;
using SOLog.LogTestInsitu;
using SOLog.Properties;
using IxvoLia.Shared;

namespace IxvoLia.Model
{
    public class ViewModelOutput : BaseModel
    {
        private readonly string _sample = "Sample";
        private readonly string _calSample = "CalSample";
        private Bore _bore;
        private double _depthPerPage;
        private int _majorCount;
        private int _minorCount;
        private int _currentPageIndex;
        private int _totalPages;
        public double LimitationDepth;
        private OutputMode _outputMode;
        private double _depthScale;
        private double _widthScale;
        private double _logHeight;
        private string _printerLabelSize;

        #region Properties
        public Bore Bore
        {
            get => _bore;
            set
            {
                _bore = value;
                OnPropertyChanged();
            }
        }
        public double DepthPerPage
        {
            get => _depthPerPage;
            set
            {
                _depthPerPage = value;
                OnPropertyChanged();
            }
        }
        public int MajorCount
        {
            get => _majorCount;
            set
            {
                _majorCount = value;
                OnPropertyChanged();
            }
        }
        public int MinorCount
        {
            get => _minorCount;
            set
            {
                _minorCount = value;
                OnPropertyChanged();
            }
        }
        public int CurrentPageIndex
        {
            get => _currentPageIndex;
            set
            {
                _currentPageIndex = value;
                OnPropertyChanged();
            }
        }
        public int TotalPages
        {
            get => _totalPages;
        }
        public OutputMode OutputMode
        {
            get => _outputMode;
            set
            {
                _outputMode = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region Public Methods
        public List<ElementItem> LabelItemsLocation(bool continuous, bool checkForBoringEnd, bool preventChangingHorzontalAlignment, params ElementItem[] labelItems) => LabelItems.Location(_depthPerPage, LimitationDepth, continuous, _depthScale, checkForBoringEnd, _logHeight, preventChangingHorzontalAlignment, labelItems);
        public List<ElementItem> GetItemsRuler() => _outputMode == OutputMode.Screen ? Ruler.GetItems(Bore.Spt, DepthScale.DepthScaleSpt, _widthScale, _depthScale) : Ruler.GetItemsPrint(Bore.Spt, DepthScale.DepthScaleSpt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsELV() => Ruler.GetItemsELV(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsSampleType() => BoringLog.GetItemsSampleType(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsUSCS() => BoringLog.GetItemsUSCS(Bore.Spt, ApplicationSettings.ColumnWidthUscs, ApplicationSettings.ColumnWidthUscsDescription, _widthScale, _depthScale);
        public List<ElementItem> GetItemsSptDigit() => BoringLog.GetItemsSptDigit(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsSoilParticles() => BoringLog.GetItemsSoilParticles(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsFines() => BoringLog.GetItemsFines(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsAtterbergLimits() => BoringLog.GetItemsAtterbergLimits(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsPhysicalCharacteristic() => BoringLog.GetItemsPhysicalCharacteristic(Bore.Spt, _widthScale);
        public List<ElementItem> GetItemsLabDST() => BoringLog.GetItemsLabDST(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsInsituDST() => BoringLog.GetItemsInsituDST(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsQu() => BoringLog.GetItemsUnconfinedCompression(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsConsolidation() => BoringLog.GetItemsConsolidation(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsTriaxialCompression() => BoringLog.GetItemsTriaxialCompression(Bore.Spt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsOtherTests() => BoringLog.GetItemsOtherTests(Bore.Spt, _widthScale, _depthScale);
        #endregion
    }
}
