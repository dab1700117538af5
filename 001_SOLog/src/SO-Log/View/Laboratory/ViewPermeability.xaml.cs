using IxvoLia.Model;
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
        }

        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            
        }

        private void dgPermeabilityPermeability_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            if (ucNavigationBoreView.selBore != null)
            {
                ((SoilPermeabilityItem)e.NewItem).LaboratoryTestId = ucNavigationBoreView.selBore.LaboratoryTest.Id;
                ((SoilPermeabilityItem)e.NewItem).Diameter = 71.2;
            }
        }
    }
}
