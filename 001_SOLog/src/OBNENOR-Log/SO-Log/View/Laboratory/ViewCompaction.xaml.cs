using IxvoLia.Model;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Logica di interazione per ViewCompaction.xaml
    /// </summary>
    public partial class ViewCompaction : UserControl
    {

        private Project _CurrentProject
        {
           
            get {

                return (from n in Manager.GeologyManager.GetInstance().geologyList where n.Key == ucNavigationBoreView.SelectedBore.Geology.Classification select n.Value.Geology).FirstOrDefault();


            }

        }


        public ViewCompaction()
        {
            InitializeComponent();

    
        }

        private void ucNavigationBoreView_BoreChanged(object sender, IxvoLia.View.Shared.BoreNavigationEventArgs e)
        {
        }

        private void dgIndexCompaction_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
        }

        internal bool IsViewReady()
        {
            return true;
        }
    }
}
