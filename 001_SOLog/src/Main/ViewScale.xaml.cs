/*
 * A dialog that lists the fixed scale rates as percentages, preselects the main window's current
 * scale level, and on OK passes the chosen list index to ViewMaster.SetScale.
 */
using System.Linq;
using System.Windows;
using IxvoLia.View;

namespace IxvoLia
{
    /// <summary>
    /// Sets the display scale of the main window.
    /// </summary>
    public partial class ViewScale : Window
    {
        public static readonly float[] ScaleRates = { 1.0f, 1.1f, 1.25f, 1.5f, 1.75f, 2.0f };

        private ViewMaster _viewMaster;

        public ViewScale()
        {
            InitializeComponent();

            _viewMaster = (ViewMaster)Application.Current.MainWindow;
            Owner = _viewMaster;
            // The rates are shown as "100 %", "110 %", "125 %" and so on. A list index equals its
            // ScaleRates index, and that index is the level passed to SetScale.
            lstScaleLevel.ItemsSource = ScaleRates.Select(c => string.Format("{0:0} %", c * 100)).ToList();
            lstScaleLevel.SelectedIndex = _viewMaster.ScaleLevel;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            _viewMaster.SetScale((byte)lstScaleLevel.SelectedIndex);
            this.Close();
        }
    }
}
