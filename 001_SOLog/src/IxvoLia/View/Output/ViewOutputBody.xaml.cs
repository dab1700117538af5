using SOLog.Control;
using SOLog.Helper;
using IxvoLia.Model;
using IxvoLia.Shared;
using SOCore;
using System.Data.SqlTypes;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Media.Effects;
using System.Windows.Xps.Serialization;
using System.Windows.Xps.Packaging;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace IxvoLia.View.Output
{
	/// <summary>
	/// Interaction logic for ViewOutputBody.xaml
	/// </summary>
	public partial class ViewOutputBody : UserControl
	{
		public IxvoLia.Model.Bore CurrentBore
		{
			get
			{
				return null;
			}
		}
		private bool _containsData = false;
		private bool _isActive = false;
		private double _reportScale;
		private double _reportOffset;
		private string _reportUnit;
		private double _reportHeight;
		internal ViewMaster Master { get; set; }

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
		public ViewModelOutput OutputModel
		{
			get
			{
				return null;
			}
		}
		public bool IsActive
		{
			get
			{
				return true;
			}
			set
			{
			}
		}
		public bool ShowHorizentalLine
		{
			get
			{
				return true;
			}
			set
			{
			}
		}
		private bool _layoutReady;
		#endregion
		public void SetOutputMode(OutputMode mode)
		{
		}
		public ViewOutputBody() { }
		private void UserControl_Loaded(object c, RoutedEventArgs e) { }
		public bool CreateReport(double limitation = -1, ExportMode exportMode = ExportMode.Preview)
		{
			return true;
		}
		private void Print()
		{
		}
		private void Print_Click(object c, RoutedEventArgs e) { }
		private void UserControl_MouseLeftButtonDown(object c, MouseEventArgs e) { }
		private void UserControl_IsVisibleChanged(object c, DependencyPropertyChangedEventArgs e) { }
		public void SetSptHeaders() { }
		private void InitCparts() { }
		private void InitPhiIsht() { }
	}
}
