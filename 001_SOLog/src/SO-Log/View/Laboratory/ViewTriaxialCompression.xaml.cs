/*
 * Edits the triaxial compression rows of the bore chosen in the navigation control. The grid is
 * rebound when the bore changes, and the project is saved after each row edit.
 */
using IxvoLia.Model;
using IxvoLia.View.Shared;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Interaction logic for ViewTriaxialCompression.xaml
    /// </summary>
    public partial class ViewTriaxialCompression : UserControl
    {
        private Project Project { get { return ((App)Application.Current).Project; } }

        public ViewTriaxialCompression()
        {
            InitializeComponent();
            // Each row edit that ends triggers a save of the whole project.
            dgStrengthTriaxialCompression.RowEditEnding += (c, a) => { Project.ForceSave(); };
            dgStrengthTriaxialCompression.MouseDoubleClick += viewValidation.DataGridRow_MouseDoubleClick;
        }

        private void dgStrengthTriaxialCompression_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            if (ucNavigationBoreView.SelectedBore != null)
            {
                // New rows are tied to the selected bore; with no bore selected, the DataGrid
                // creates the row itself without one.
                e.NewItem = new ModelTriaxialCompression { Bore = ucNavigationBoreView.SelectedBore };
            }
        }

        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            // Clearing ItemsSource on a null bore leaves the grid empty.
            dgStrengthTriaxialCompression.ItemsSource = e.Bore == null ? null : e.Bore.ListLTS_TriaxialCompression;
        }
    }
}
