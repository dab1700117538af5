/*
 * Edits the permeability rows of the bore chosen in the navigation control. The grid is rebound
 * whenever the bore changes, and the project is saved each time a row edit ends.
 */
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.View.Shared;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Interaction logic for ViewPermeability.xaml
    /// </summary>
    public partial class ViewPermeability : UserControl
    {
        private Project Project { get { return ((App)Application.Current).Project; } }
        public ViewPermeability()
        {
            InitializeComponent();
            // Saves on every row edit end, so changes reach the project without a separate save
            // step.
            dgPermeabilityPermeability.RowEditEnding += (c, a) => { Project.ForceSave(); };
            dgPermeabilityPermeability.MouseDoubleClick += viewValidation.DataGridRow_MouseDoubleClick;
        }

        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            // A null bore clears the grid instead of leaving the previous bore's rows visible.
            dgPermeabilityPermeability.ItemsSource = e.Bore == null ? null : e.Bore.ListLTP_Permeability;
        }

        private void dgPermeabilityPermeability_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            // With no bore selected, NewItem stays unset and the DataGrid builds the row itself,
            // so that row has no bore and no default diameter.
            if (ucNavigationBoreView.SelectedBore != null)
            {
                e.NewItem = new ModelPermeability { Bore = ucNavigationBoreView.SelectedBore };
                ((ModelPermeability)e.NewItem).Diameter = new TextDouble(71.2);
            }
        }
    }
}
