using System;
using System.Windows;
using System.Windows.Controls;
using SOLog.Localization.Controls;
using SOLog.Localization.View;
using IxvoLia.Model;
using IxvoLia.Model.Additionals;
using SOLog.Post;
using IxvoLia.View.Shared;
using SOLog.Classes;
using SOLog.Settings.View;
using IxvoLia.Shared;

namespace IxvoLia.View.Field
{
    public partial class ViewPLT : UserControl
    {
        private Project CurrentProject
        {
            get { return GenericManager.CurrentProject; }
        }

        #region constructor

        public ViewPLT()
        {
            InitializeComponent();
            ucNavigationBoreView.BoreChanged += new BoreNavigationEventHandler(ucNavigationBoreView_BoreChanged);
        }

        #endregion

        #region boreNavigation

        void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            CurrentProject.LoadDataGridFromDb(ref dgPLT);
        }

        #endregion

        private void dgPLT_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            PLT plt = new PLT(GenericManager.GenerateId());
            e.NewItem = plt;
        }

        /********************************** NavigateToWindow ******************************/
        #region NavigateToBore
        public void NavigateToBore(Bore destinationBre)
        {
            try
            {
                ucNavigationBoreView.setNavigationLabels(destinationBre);
                ucNavigationBoreView.BoreNavigationHandler(destinationBre.Name);
            }
            catch (Exception ey)
            {
            }
        }

        #endregion NavigateToBore

        /*************************************************************************************/
        #region Validation

        internal bool ValidateAllPages()
        {
            return true;
        }
        #endregion
    }
}
