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
        }

        private void dgStrengthTriaxialCompression_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            if (ucNavigationBoreView.selBore != null)
            {
                ((SoilTriaxialItem)e.NewItem).LaboratoryTestId = ucNavigationBoreView.selBore.LaboratoryTest.Id;
            }
        }

        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {

        }
    }
}
