/*
 * Lays out one page of a bore's log as a WPF grid and fills it from the view model. The
 * constructor places the named panels into grid cells once. CreateReport then works out the page's
 * top depth and its pixels-per-metre scale, writes the header labels, and passes each item list
 * through the model's label placement into its panels. It reports whether any layer or test was
 * placed. The click handler reuses the stored offset and scale to turn a mouse position back into
 * a depth, and printing sends the master's bore document to a landscape print dialog.
 */
using Microsoft.Research.DynamicDataDisplay;
using IxvoLia.Model;
using IxvoLia.Shared;
using System.Data.SqlTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Printing;
using PdfSharp.Xps;
using FontAwesome.WPF;
using System.Windows.Xps;
using System.Windows.Media.Effects;
using System.Windows.Xps.Serialization;
using System.Windows.Xps.Packaging;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace IxvoLia.View.Output
{
	/// <summary>
	/// Interaction logic for ViewOutputBody.xaml
	/// </summary>
	public partial class ViewOutputBody : UserControl
	{
		/// <summary>
		/// Goes through OutputModel, so it throws NullReferenceException when the DataContext is
		/// not a ViewModelOutput.
		/// </summary>
		public IxvoLia.Model.Bore CurrentBore
		{
			get
			{
				return OutputModel.Bore;
			}
		}
		/// <summary>
		/// Height (px) of the log on a page.
		/// </summary>
		public const double LogHeight = 620;
		/// <summary>
		/// _reportOffset is the depth at the top of the page and _reportScale is pixels per metre;
		/// CreateReport sets both and the click handler reads them. _containsData is written by
		/// Place.
		/// </summary>
		private bool _showHorizentalLine = true;
		private bool _containsData = false;
		private bool _isActive = false;
		private double _reportScale;
		private double _reportOffset;
		private string _reportUnit;
		private double _reportHeight;
		internal ViewMaster Master { get; set; }

		/// <summary>
		/// Values equal the positions of the matching panels in the logColumns array of
		/// LayoutReport, for example pnlFines at index 14.
		/// </summary>
		private enum ReportColumn : int
		{
			GWT = 2,
			USCS = 5,
			Description = 6,
			Fines = 14,
			AtterbergLL = 15,
			AtterbergPL = 16,
			AtterbergPI = 17,
			qu = 27,
		}

		#region " Property "
		/// <summary>
		/// Null whenever the DataContext is unset or of another type.
		/// </summary>
		public ViewModelOutput OutputModel
		{
			get
			{
				return DataContext as ViewModelOutput;
			}
		}
		public bool IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				_isActive = value;
			}
		}
		public bool ShowHorizentalLine
		{
			get
			{
				return _showHorizentalLine;
			}
			set
			{
				_showHorizentalLine = value;
			}
		}
		private bool _layoutReady;
		#endregion
		/// <summary>
		/// Measured: the log's scale shows depths; inverted: it shows elevations.
		/// </summary>
		public void SetOutputMode(OutputMode mode)
		{
			OutputModel.OutputMode = mode;
			// Hidden rather than Collapsed keeps the column's space, so the grid does not shift
			// when the mode changes.
			pnlRulerLabel.Visibility = mode == OutputMode.Inverted ? Visibility.Hidden : Visibility.Visible;
			pnlElevLabel.Visibility = mode == OutputMode.Inverted ? Visibility.Visible : Visibility.Hidden;
		}
		public ViewOutputBody()
		{
			InitializeComponent();
			// Must run after InitializeComponent, which assigns the named elements it positions.
			LayoutReport();
		}
		/// <summary>
		/// Places the named parts in the report grid (row 0 group headers, row 1 column headers, row 2 the log; columns as ReportColumn).
		/// </summary>
		private void LayoutReport()
		{
			// Array index is the grid column, so inserting a panel shifts every later column, the
			// ReportColumn values and the fixed column numbers below. The 39 entries fill columns
			// 0 to 38.
			FrameworkElement[] logColumns = { pnlRulerLabel, pnlRulerTick, pnlGWT, pnlSampleTypeName, pnlSampleTypeImage, pnlUSCS, pnlDescription, pnlSptDigitLabels, pnlSptLabels, pnlSPT,
				pnlSoilParticlesG, pnlSoilParticlesS, pnlSoilParticlesM, pnlSoilParticlesC, pnlFines, pnlAtterbergLL, pnlAtterbergPL, pnlAtterbergPI,
				pnlPhysicalCharacteristicGD, pnlPhysicalCharacteristicW, pnlPhysicalCharacteristicGs, pnlDirectShearType, pnlDirectShearPhi, pnlDirectShearC,
				pnlInsituDSTType, pnlInsituDSTPhi, pnlInsituDSTC, pnlqu, pnlTriaxialCompressionTestType, pnlTriaxialCompressionTestPhi, pnlTriaxialCompressionTestC,
				pnlTriaxialCompressionTestPhiP, pnlTriaxialCompressionTestCP, pnlConsolidationCc, pnlConsolidationCs, pnlConsolidationPPc, pnlOtherTests, pnlElevTicks, pnlElevLabel };
			for (int i = 0; i < logColumns.Length; i++)
				SetCell(logColumns[i], 2, i, 1);
			// Overlay elements sharing row 2 with existing columns: 3 and 4 are sample type, 7 and
			// 8 are SPT, 19 is water content, 30 is triaxial c and 34 is Cs.
			SetCell(pnlBSTN, 2, 3, 1); SetCell(pnlBSTI, 2, 4, 1); SetCell(pnlBSPTD, 2, 7, 1); SetCell(pnlBSPT, 2, 8, 1);
			SetCell(bPhysicalCharacteristicWB, 2, 19, 1); SetCell(bTriaxialBodyC, 2, 30, 1); SetCell(bConsolidationBodyC, 2, 34, 1);
			SetCell(pnlTSTN, 1, 3, 1); SetCell(pnlTSTI, 1, 4, 1); SetCell(pnlTSPTD, 1, 7, 1); SetCell(pnlTSPT, 1, 8, 1);
			SetCell(bPhysicalCharacteristicWH, 1, 19, 1); SetCell(bTriaxialCHeader, 1, 30, 1); SetCell(bConsolidationHeaderC, 1, 34, 1);
			// The start labels span two columns each: depth covers ruler label and tick (0–1), and
			// elevation covers elevation ticks and label (37–38).
			SetCell(lblDepthStart, 1, 0, 2); SetCell(pnlSptHeadersFull, 1, 7, 1); SetCell(lblSptHeaderFull, 1, 8, 1); SetCell(pnlSptHeaders, 1, 9, 1); SetCell(lblElevStart, 1, 37, 2);
			// Each group header spans three columns, for example Atterberg covers 15–17 (LL, PL,
			// PI).
			SetCell(lblSptHeader, 0, 7, 3); SetCell(lblAtterbergHeader, 0, 15, 3); SetCell(lblPhysicalCharacteristicHeader, 0, 18, 3); SetCell(lblDirectShearHeader, 0, 21, 3);
			lblSptHeaderFull.Text = "Density / consistency";
			lblAtterbergHeader.Text = "Atterberg limits";
			lblPhysicalCharacteristicHeader.Text = "Physical";
			lblDirectShearHeader.Content = "Direct shear";
			lblDirectShearHeader.FontSize = 7;
			lblDirectShearHeader.Padding = new Thickness(0);
			lblDirectShearHeader.HorizontalContentAlignment = HorizontalAlignment.Center;
			pnlReport.ShowGridLines = true;
			Grid.SetRowSpan(imgWatermark, 2);
			imgWatermark.Opacity = 0.3;
			popupHorizontalLine.Placement = PlacementMode.Mouse;
			popupHorizontalLine.StaysOpen = false;
			Padding = new Thickness(38);
		}
		private static void SetCell(UIElement element, int row, int column, int columnSpan)
		{
			Grid.SetRow(element, row);
			Grid.SetColumn(element, column);
			Grid.SetColumnSpan(element, columnSpan);
		}
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			_layoutReady = true;
		}
		/// <summary>
		/// Fills the page's columns with the bore's items on this page; a limitation (>= 0) ends the log at that depth under a watermark.
		/// Returns whether the page shows any layer or test.
		/// </summary>
		public bool CreateReport(double limitation = -1, ExportMode exportMode = ExportMode.Preview)
		{
			ViewModelOutput model = OutputModel;
			model.ExportMode = exportMode;
			_reportHeight = LogHeight;
			// The page runs from offset down to LimitationDepth. Example: LimitationDepth 20 and
			// DepthPerPage 10 give offset 10 and scale 620/10 = 62 px per metre.
			_reportOffset = model.LimitationDepth - model.DepthPerPage;
			_reportScale = LogHeight / model.DepthPerPage;
			_reportUnit = "m";
			// The default limitation of -1 means no limit, so the watermark only appears when a
			// limit is given.
			imgWatermark.Source = limitation >= 0 ? Watermark() : null;
			lblDepthStart.Text = String.Format("Depth ({0})\n{1:0.00}", _reportUnit, _reportOffset);
			// Elevation at the top of the page is the bore elevation minus the offset; for example
			// 50 − 10 gives 40.00. The label stays empty when the elevation is missing or invalid.
			lblElevStart.Text = model.Bore.Elevation != null && model.Bore.Elevation.IsValid ? String.Format("Elev. ({0})\n{1:0.00}", _reportUnit, model.Bore.Elevation.DoubleValue - _reportOffset) : "";
			SetSptHeaders();

			// Ruler and elevation are placed before _containsData is reset, so they never make a
			// page count as having data.
			Place(limitation, false, true, model.GetItemsRuler(), pnlRulerTick, pnlRulerLabel);
			Place(limitation, false, true, model.GetItemsELV(), pnlElevTicks, pnlElevLabel);
			_containsData = false;
			Place(limitation, false, false, model.GetItemsGWT(), pnlGWT);
			Place(limitation, false, false, model.GetItemsSampleType(), pnlSampleTypeName, pnlSampleTypeImage);
			// USCS is the only list placed with continuous set to true.
			Place(limitation, true, true, model.GetItemsUSCS(), pnlUSCS, pnlDescription);
			Place(limitation, false, true, model.GetItemsSptDigit(), pnlSptDigitLabels, pnlSptLabels, pnlSPT);
			Place(limitation, false, false, model.GetItemsSoilParticles(), pnlSoilParticlesG, pnlSoilParticlesS, pnlSoilParticlesM, pnlSoilParticlesC);
			Place(limitation, false, false, model.GetItemsFines(), pnlFines);
			Place(limitation, false, false, model.GetItemsAtterbergLimits(), pnlAtterbergLL, pnlAtterbergPL, pnlAtterbergPI);
			Place(limitation, false, false, model.GetItemsPhysicalCharacteristic(), pnlPhysicalCharacteristicGD, pnlPhysicalCharacteristicW, pnlPhysicalCharacteristicGs);
			Place(limitation, false, false, model.GetItemsLabDST(), pnlDirectShearType, pnlDirectShearPhi, pnlDirectShearC);
			Place(limitation, false, false, model.GetItemsInsituDST(), pnlInsituDSTType, pnlInsituDSTPhi, pnlInsituDSTC);
			Place(limitation, false, false, model.GetItemsQu(), pnlqu);
			Place(limitation, false, false, model.GetItemsConsolidation(), pnlConsolidationCc, pnlConsolidationCs, pnlConsolidationPPc);
			Place(limitation, false, false, model.GetItemsTriaxialCompression(), pnlTriaxialCompressionTestType, pnlTriaxialCompressionTestPhi, pnlTriaxialCompressionTestC, pnlTriaxialCompressionTestPhiP, pnlTriaxialCompressionTestCP);
			Place(limitation, false, false, model.GetItemsOtherTests(), pnlOtherTests);
			return _containsData;
		}
		/// <summary>
		/// Adds the items located on this page (down to the limitation) to the panels: Element to the first, SubElements to the next ones.
		/// </summary>
		private void Place(double limitation, bool continuous, bool preventChangingHorzontalAlignment, List<ElementItem> items, params Panel[] panels)
		{
			// A negative limitation keeps every item; otherwise only items at or above that depth
			// (Depth <= limitation) are laid out.
			foreach (ElementItem item in OutputModel.LabelItemsLocation(continuous, true, preventChangingHorzontalAlignment, items.Where(c => limitation < 0 || c.Depth <= limitation).ToArray()))
			{
				panels[0].Children.Add(item.Element);
				// Pairs sub-elements with the remaining panels in order. With three panels and one
				// sub-element, panels[1] gets it and panels[2] stays empty; extra sub-elements are
				// dropped.
				for (int i = 1; i < panels.Length && i <= item.SubElements.Count; i++)
					panels[i].Children.Add(item.SubElements[i - 1]);
				// Any single placed item marks the page as containing data.
				_containsData = true;
			}
		}
		private static ImageSource Watermark()
		{
			// The text is turned into geometry so it can be used as an image source; LayoutReport
			// sets its opacity to 0.3.
			FormattedText text = new FormattedText("SO-Log test version", CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 48, Brushes.Gray, 1.0);
			return new DrawingImage(new GeometryDrawing(Brushes.Gray, null, text.BuildGeometry(new Point())));
		}
		/// <summary>
		/// Prints the bore's log at the print quality of the settings.
		/// </summary>
		private void Print()
		{
			PrintDialog printDialog = new PrintDialog();
			// The configured quality is used as both the horizontal and vertical resolution.
			int quality = (int)Master.Settings.PrintQuality;
			printDialog.PrintTicket.PageResolution = new PageResolution(quality, quality);
			printDialog.PrintTicket.PageOrientation = PageOrientation.Landscape;
			// The cast throws InvalidCastException if ViewBore is not a FixedDocument; nothing
			// prints if the dialog is cancelled.
			if (printDialog.ShowDialog() == true)
				printDialog.PrintDocument(((FixedDocument)Master.ViewBore).DocumentPaginator, CurrentBore.Name);
		}
		private void Print_Click(object sender, RoutedEventArgs e)
		{
			Print();
		}
		/// <summary>
		/// Shows the depth of the clicked point with a horizontal line.
		/// </summary>
		private void UserControl_MouseLeftButtonDown(object sender, MouseEventArgs e)
		{
			if (!ShowHorizentalLine || OutputModel == null)
				return;
			// The position is taken relative to the tick panel, so y = 0 is the page's top depth.
			// Example: offset 10, scale 62 and y 124 give 12.00 m.
			double depth = _reportOffset + e.GetPosition(pnlRulerTick).Y / _reportScale;
			// Clearing first keeps only the latest marker in the popup.
			pnlTest.Children.Clear();
			pnlTest.Children.Add(new TextBlock { Text = String.Format("{0:0.00} {1}", depth, _reportUnit), Background = Brushes.White });
			pnlTest.Children.Add(new Rectangle { Width = pnlReport.ActualWidth, Height = 1, Fill = Brushes.Red });
			popupHorizontalLine.IsOpen = true;
		}
		private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// For IsVisibleChanged, NewValue is the boxed new visibility flag.
			IsActive = (bool)e.NewValue;
		}
		/// <summary>
		/// Scale of the SPT bars: N from 0 to 50.
		/// </summary>
		public void SetSptHeaders()
		{
			lblSptHeader.Text = "SPT";
			pnlSptHeaders.Children.Clear();
			// Writes six labels, 0 to 50 in steps of 10, with left margin n*2; the last one is
			// pulled back by 8, so 30 gets 60 and 50 gets 92.
			for (int n = 0; n <= 50; n += 10)
				pnlSptHeaders.Children.Add(new TextBlock { Text = n.ToString(), FontSize = 7, VerticalAlignment = VerticalAlignment.Bottom, Margin = new Thickness(n * 2 - (n == 50 ? 8 : 0), 0, 0, 0) });
		}
		private void InitCparts() { }
		private void InitPhiIsht() { }
	}
}
