/*
 * Holds the state needed to draw one page of a boring log: the bore, the page window and the
 * drawing scales. SetPage stores the page index, page count and depth per page, and derives the
 * depth scale from the log height. The GetItems methods then pass the bore and these scales to
 * BoringLog, Ruler or LabelItems and return their element lists. SetPage should run before any
 * GetItems call, because both scales stay at 0 until it does.
 */
using System.Collections.Generic;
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
        /// <summary>
        /// Public field with no change notification; SetPage sets it to pageIndex times
        /// depthPerPage.
        /// </summary>
        public double LimitationDepth;
        /// <summary>
        /// Public field read only by GetItemsRuler, where Preview selects the on-screen ruler and
        /// any other value selects the print ruler.
        /// </summary>
        public ExportMode ExportMode;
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
        /// <summary>
        /// Read-only; SetPage is its only writer, so it raises no change notification.
        /// </summary>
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
        /// <summary>
        /// Sets the page window of the log (page index of the total, depth per page, ending at LimitationDepth) and the drawing scales.
        /// </summary>
        public void SetPage(int pageIndex, int totalPages, double depthPerPage, double logHeight, double widthScale)
        {
            // Assigned before CurrentPageIndex, so a handler reacting to that property's change
            // already reads the new page count.
            _totalPages = totalPages;
            CurrentPageIndex = pageIndex;
            DepthPerPage = depthPerPage;
            // For example, pageIndex 2 with depthPerPage 10 gives LimitationDepth 20, the depth at
            // which this page's window ends.
            LimitationDepth = pageIndex * depthPerPage;
            _logHeight = logHeight;
            _widthScale = widthScale;
            // Drawing units per unit of depth: a logHeight of 500 over a depthPerPage of 10 gives
            // 50. With a depthPerPage of 0, this double division yields infinity or NaN and does
            // not throw.
            _depthScale = logHeight / depthPerPage;
        }
        public List<ElementItem> GetItemsGWT() => BoringLog.GetItemsGWT(Bore, _widthScale, _depthScale);
        /// <summary>
        /// The last-page flag is true only when _currentPageIndex equals _totalPages, so SetPage
        /// must be given an index and count on that same basis.
        /// </summary>
        public List<ElementItem> LabelItemsLocation(bool continuous, bool checkForBoringEnd, bool preventChangingHorzontalAlignment, params ElementItem[] labelItems) => LabelItems.Location(_depthPerPage, LimitationDepth, _currentPageIndex == _totalPages, continuous, _depthScale, checkForBoringEnd, _logHeight, preventChangingHorzontalAlignment, labelItems);
        /// <summary>
        /// Preview and print use different Ruler methods but receive the same bore, SPT depth scale
        /// and both scales.
        /// </summary>
        public List<ElementItem> GetItemsRuler() => ExportMode == ExportMode.Preview ? Ruler.GetItems(Bore, DepthScale.DepthScaleSpt, _widthScale, _depthScale) : Ruler.GetItemsPrint(Bore, DepthScale.DepthScaleSpt, _widthScale, _depthScale);
        public List<ElementItem> GetItemsELV() => Ruler.GetItemsELV(Bore, _widthScale, _depthScale);
        public List<ElementItem> GetItemsSampleType() => BoringLog.GetItemsSampleType(Bore, _widthScale, _depthScale);
        /// <summary>
        /// Unlike its neighbours, this call also passes the USCS column widths from
        /// ApplicationSettings.
        /// </summary>
        public List<ElementItem> GetItemsUSCS() => BoringLog.GetItemsUSCS(Bore, ApplicationSettings.ColumnWidthUscs, ApplicationSettings.ColumnWidthUscsDescription, _widthScale, _depthScale);
        public List<ElementItem> GetItemsSptDigit() => BoringLog.GetItemsSptDigit(Bore, _widthScale, _depthScale);
        public List<ElementItem> GetItemsSoilParticles() => BoringLog.GetItemsSoilParticles(Bore, _widthScale, _depthScale);
        public List<ElementItem> GetItemsFines() => BoringLog.GetItemsFines(Bore, _widthScale, _depthScale);
        public List<ElementItem> GetItemsAtterbergLimits() => BoringLog.GetItemsAtterbergLimits(Bore, _widthScale, _depthScale);
        /// <summary>
        /// Only the width scale is passed here; no depth scale is supplied.
        /// </summary>
        public List<ElementItem> GetItemsPhysicalCharacteristic() => BoringLog.GetItemsPhysicalCharacteristic(Bore, _widthScale);
        public List<ElementItem> GetItemsLabDST() => BoringLog.GetItemsLabDST(Bore, _widthScale, _depthScale);
        public List<ElementItem> GetItemsInsituDST() => BoringLog.GetItemsInsituDST(Bore, _widthScale, _depthScale);
        /// <summary>
        /// The short name maps to the unconfined compression items.
        /// </summary>
        public List<ElementItem> GetItemsQu() => BoringLog.GetItemsUnconfinedCompression(Bore, _widthScale, _depthScale);
        public List<ElementItem> GetItemsConsolidation() => BoringLog.GetItemsConsolidation(Bore, _widthScale, _depthScale);
        public List<ElementItem> GetItemsTriaxialCompression() => BoringLog.GetItemsTriaxialCompression(Bore, _widthScale, _depthScale);
        public List<ElementItem> GetItemsOtherTests() => BoringLog.GetItemsOtherTests(Bore, _widthScale, _depthScale);
        #endregion
    }
}
