using System.Windows;
using System.Windows.Controls;
using IxvoLia.Model;
using IxvoLia.ViewModel;
using IxvoLia.View.Shared;


namespace IxvoLia.View.Field
{
    /// <summary>
    /// Interaction logic for ViewInsituDirectShear.xaml
    /// </summary>
    public partial class ViewInsituDirectShear : UserControl
    {
        private Project CurrentProject
        {
            get { return null; }
        }

        public ViewInsituDirectShear()
        {
            this.InitializeComponent();
        }

        #region Methods
        //When user select another bore to view
        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {

        }
        
        /// <param name="destinationBre"></param>
        public void NavigateToBore(Bore destinationBre)
        {
        }

        internal bool VerificationPassed()
        {
            return true;
        }

        #endregion Methods
        #region Events
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgInsituDirectShear_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
        }

        #endregion Events

    }



}
