/*
 * Shows a report preview window for the current project's active bores, where the user steps
 * through bores, switches the output mode, toggles a ruler, exports a PDF and confirms an order.
 * The constructor takes a snapshot of the active bores and of their display order (by hole or by
 * series, per settings), then pushes the first bore to ViewMaster. Bore navigation and output mode
 * changes share one sequence: ViewMaster.ChangeProjectView rebuilds the views, then its three
 * documents are copied into ViewReport. The OK handler decides, from the dialog result, whether
 * the project receives a new order number.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Documents;
using System.Collections.Generic;
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.View.Shared;

namespace IxvoLia.View.Output
{
    public partial class ViewOutput : Window, INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Snapshot taken once in the constructor, so later changes to the project's active bores
        /// do not show up while this window is open.
        /// </summary>
        private Bore[] _Bores = null;
        /// <summary>
        /// Indices into _Bores in display order; navigation walks this array, never _Bores
        /// directly.
        /// </summary>
        private int[] _SelectedBoreIndices = null;

        /// <summary>
        /// Reads through to the ProjectManager singleton on every access, so each handler sees
        /// whichever project is current at that moment.
        /// </summary>
        public Project CurrentProject
        {
            get
            {
                return ProjectManager.Instance.Project;
            }
        }

        /// <summary>
        /// Position within _SelectedBoreIndices, kept between 0 and its length minus one by the
        /// navigation handlers.
        /// </summary>
        private int _SelectedBoreIndex;
        /// <summary>
        /// The value found at _SelectedBoreIndex: with indices {2,0,1} and position 1, this is 0,
        /// so _Bores[0] is shown.
        /// </summary>
        private int _BoreIndex;

        private ViewMaster _ViewMaster;

        private ViewMaster ViewMaster
        {
            get
            {
                return _ViewMaster;
            }
            set
            {
                _ViewMaster = value;
            }
        }

        private ExportMode _ExportMode;
        public ExportMode ExportMode
        {
            get { return _ExportMode; }
            private set { _ExportMode = value; }
        }

        #endregion Properties

        /// <summary>
        /// exportMode defaults to Preview, the only mode in which OK asks the user whether to
        /// order.
        /// </summary>
        public ViewOutput(ViewMaster masterView, ExportMode exportMode = ExportMode.Preview)
        {
            ViewMaster = masterView;
            _Bores = CurrentProject.ReportActiveBores.ToArray();

            //Create List of Selected Bores
            _SelectedBoreIndices = ViewMaster.Settings.SortOutputLogMode == SortOutputLogMode.Alphabetic
                ? SOMethods.SortBoreIndicesByHole(_Bores)
                : SOMethods.SortBoreIndicesBySeries(_Bores);

            // With no active bores both indices stay 0 and no bore is pushed; both navigation
            // guards then fail (0 > 0, and 0 < -1), so navigation does nothing.
            if (_Bores.Any())
            {
                _SelectedBoreIndex = 0;
                _BoreIndex = _SelectedBoreIndices[_SelectedBoreIndex];
                ViewMaster.ChangeBoreViewModel(_Bores[_BoreIndex]); //--> Necessary to Display First Bore
            }
            ExportMode = exportMode;

            // Runs after the fields are set, so bindings made through DataContext already see
            // ExportMode.
            InitializeComponent();
            DataContext = this;
        }

        //Command: Create PDF
        private void btnCreatePdf_Click(object sender, RoutedEventArgs e)
        {
            // The name is relative, so the PDF is written to the current directory; this is why
            // the path below is built from Environment.CurrentDirectory.
            string fileName = String.Format("{0}.pdf", (ViewReport.FlowDocumentViewer.DataContext as FixedDocument).Name);
            if (CreatePdf(fileName))
            {
                Thread.Sleep(500);

                //Show PDF File
                if (ViewMessage.ShowMessage(IMLocal.Text("Show PDF file"), String.Format(IMLocal.Text("The file {0} has been written. Do you want to open it?"), fileName), IMLocal.Text("Yes"), IMLocal.Text("No"), null, MessageType.Question) == MessageResult.Button1)
                {
                    var filePath = Environment.CurrentDirectory + "\\" + fileName;
                    if (File.Exists(filePath))
                    {
                        // UseShellExecute makes Windows open the file with the program registered
                        // for .pdf instead of trying to run it.
                        Process.Start(new ProcessStartInfo(filePath) { UseShellExecute = true });
                    }
                }

            }
            else
            {
                // Failures go to the inline message panel, which btnMessageClose_Click hides and
                // clears again.
                lblMessage.Text = String.Format(IMLocal.Text("The file {0} could not be written."), fileName);
                pnlMessage.Visibility = Visibility.Visible;
            }
        }

        private bool _NavigationHasFinished = false;

        //Create PDF
        public bool CreatePdf(string fileName)
        {
            // Paginates the FlowDocument the viewer shows, so the PDF holds exactly the previewed
            // report for the current bore and mode.
            DocumentPaginator paginator = ((IDocumentPaginatorSource)ViewReport.FlowDocumentViewer.Document).DocumentPaginator;
            try
            {
                // Only IO and access errors are turned into false; any other exception reaches the
                // click handler.
                PdfSharp.Xps.XpsModel.XpsConverter.Convert(paginator).Save(fileName);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
            // Success is judged by the file existing after the save.
            return File.Exists(fileName);
        }

        private static List<PageContent> GetPageContents(object source)
        {
            // A source that is already a List is returned as the same instance; any other
            // enumerable is copied, and a non-enumerable source throws InvalidCastException.
            List<PageContent> list = source as List<PageContent>;

            if (list != null)
                return list;
            return ((IEnumerable<PageContent>)source).ToList();
        }

        private static void ReplacePages(object destination, IEnumerable<PageContent> pages)
        {
            ICollection<PageContent> collection = destination as ICollection<PageContent>;
            // A destination that is not a PageContent collection is left untouched without any
            // error.
            if (collection == null)
                return;

            collection.Clear();
            foreach (PageContent page in pages)
                collection.Add(page);
        }

        //Command: Previous Bore
        private void navPrevBore_Click(object sender, RoutedEventArgs e)
        {
            // Stops at the first bore instead of wrapping around.
            if (_SelectedBoreIndex > 0)
            {
                _SelectedBoreIndex--;

                //Retrieve Corresponding Bore Index
                _BoreIndex = _SelectedBoreIndices[_SelectedBoreIndex];
                ViewMaster.ChangeBoreViewModel(_Bores[_BoreIndex]);

                var project = CurrentProject;

                // Rebuilds the views for the new bore in the current output mode; without copying
                // the three documents below, the report would keep showing the previous bore.
                ViewMaster.ChangeProjectView(project, _OutputMode);
                ViewReport.BoreDocument = _ViewMaster.ViewBore;
                ViewReport.BoreAttachmentsDocument = _ViewMaster.ViewBoreAttachments;
                ViewReport.ProjectAttachmentsDocument = _ViewMaster.ViewProjectAttachments;
            }
        }

        //Command: Next Bore
        private void navNextBore_Click(object sender, RoutedEventArgs e)
        {
            // Stops at the last bore; the null check covers navigation before any index array
            // exists.
            if (_SelectedBoreIndices != null && _SelectedBoreIndex < _SelectedBoreIndices.Length - 1)
            {
                _SelectedBoreIndex++;

                //Retrieve Corresponding Bore Index
                _BoreIndex = _SelectedBoreIndices[_SelectedBoreIndex];
                ViewMaster.ChangeBoreViewModel(_Bores[_BoreIndex]);

                var project = CurrentProject;

                ViewMaster.ChangeProjectView(project, _OutputMode);
                ViewReport.BoreDocument = _ViewMaster.ViewBore;
                ViewReport.BoreAttachmentsDocument = _ViewMaster.ViewBoreAttachments;
                ViewReport.ProjectAttachmentsDocument = _ViewMaster.ViewProjectAttachments;
            }
        }

        //Command: OK
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var project = CurrentProject;

            //Verify if order has been already accepted
            if (ExportMode == ExportMode.Preview)
            {
                if (ViewMessage.ShowMessage(IMLocal.Text("Ordering"), IMLocal.Text("Do you order this report?"), IMLocal.Text("Yes"), IMLocal.Text("No"), null, MessageType.Question) == MessageResult.Button1)
                {
                    DialogResult = true;
                }
                else
                {
                    DialogResult = false;
                }
            }

            // Yes gives DialogResult true and a fresh number from OrderNumber.Increment(); No
            // gives false, which keeps the existing number, so the block below is skipped.
            int orderNumber = DialogResult == false ? project.OrderNumber : OrderNumber.Increment();
            if (orderNumber != project.OrderNumber)
            {
                // Defaults are applied before the new number is assigned, so the number set next
                // is the one that stays.
                project.SetDefaultValues();
                project.OrderNumber = orderNumber;
            }
        }

        #region OutputMode

        private OutputMode _OutputMode;

        public OutputMode OutputMode
        {
            get { return _OutputMode; }
            set { _OutputMode = value; }
        }

        private void SetOutputMode(OutputMode outputMode, bool reloadPrinetedSummary)
        {
            //Change Output Mode on Options
            var project = CurrentProject;

            // The mode is stored on both the window and the project; Window_IsVisibleChanged later
            // restores the radio buttons from the project value.
            _OutputMode = outputMode;
            project.OutputMode = outputMode;

            //Master
            ViewMaster.ChangeProjectView(project, outputMode);

            //Output Document
            ViewReport.BoreDocument = _ViewMaster.ViewBore;
            ViewReport.BoreAttachmentsDocument = _ViewMaster.ViewBoreAttachments;
            ViewReport.ProjectAttachmentsDocument = _ViewMaster.ViewProjectAttachments;
        }

        private void outputModeMeasured_Checked(object sender, RoutedEventArgs e)
        {
            SetOutputMode(OutputMode.Measured, false);

            OutputMode = OutputMode.Measured;
        }

        private void outputModeInverted_Checked(object sender, RoutedEventArgs e)
        {
            SetOutputMode(OutputMode.Inverted, true);

            OutputMode = OutputMode.Inverted;
        }

        #endregion OutputMode

        #region Ruler

        private void chkRuler_Checked(object sender, RoutedEventArgs e)
        {
            // This instance only supplies a size; the ruler actually shown is ViewReport's own,
            // resized to match.
            GridRuler gridRuler = new GridRuler();
            gridRuler.PageFormatX = "AXXI";
            gridRuler.PageFormatY = "AXXI";
            ViewReport.GridRuler.Visibility = Visibility.Visible;
            ViewReport.GridRuler.Width = gridRuler.Width;
            ViewReport.GridRuler.Height = gridRuler.Height;
        }

        private void chkRuler_Unchecked(object sender, RoutedEventArgs e)
        {
            ViewReport.GridRuler.Visibility = Visibility.Collapsed;
        }

        #endregion Ruler

        #region Message Management

        private void btnMessageClose_Click(object sender, RoutedEventArgs e)
        {
            // Hidden keeps the panel's layout space, whereas the ruler uses Collapsed.
            pnlMessage.Visibility = Visibility.Hidden;
            lblMessage.Text = "";
        }

        #endregion Message Management

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Checking a radio button raises its Checked handler only if it was unchecked; that
            // handler runs SetOutputMode, so showing the window builds the documents in the
            // project's saved mode.
            if (IsVisible && _Bores.Any())
                (CurrentProject.OutputMode == OutputMode.Inverted ? rbInverted : rbMeasured).IsChecked = true;
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Set once the window has rendered for the first time.
            _NavigationHasFinished = true;
        }

        private void Window_Closed(object sender, EventArgs e)
        {

        }

        private void header_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // DragMove needs the left button held down, which this handler's event provides, so
            // the borderless header can drag the window.
            this.DragMove();
        }

        #region PropertyChanged

        /// <summary>
        /// Declared to implement INotifyPropertyChanged, so WPF bindings subscribe to it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion PropertyChanged
    }
}
