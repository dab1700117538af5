using System;
using System.Windows;
using System.Windows.Controls;
using SOLog.Localization.Controls;
using SOLog.Localization.View;
using IxvoLia.Model;
using IxvoLia.Model.Additionals;
using SOLog.Post;
using IxvoLia.View.Shared;
using IxvoLia.Shared;
using SOLog.Classes;
using SOLog.Settings.View;

namespace IxvoLia.View.Field
{
    public partial class ViewInsituSoilDensity : UserControl
    {
        private Project CurrentProject
        {
            get { return GenericManager.CurrentProject; }
        }

        #region constructor

        public ViewInsituSoilDensity()
        {
            InitializeComponent();
            ucNavigationBoreView.BoreChanged += new BoreNavigationEventHandler(ucNavigationBoreView_BoreChanged);
        }

        #endregion

        #region boreNavigation

        void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            CurrentProject.LoadDataGridFromDb(ref dgInsituSoilDensity);
        }

        #endregion

        private void dgInsituSoilDensity_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            InsituSoilDensity insituSoilDensity = new InsituSoilDensity(GenericManager.GenerateId());
            e.NewItem = insituSoilDensity;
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
