/*
 * Lets the user view and edit the in-situ soil density rows of one bore at a time in a data grid.
 * Picking a bore in the navigation control raises BoreChanged, which binds the grid to that bore's
 * list. Finishing a row edit saves the current project. ValidateAllPages checks every bore's rows,
 * not just the shown bore.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IxvoLia.Model;
using IxvoLia.View.Shared;
using IxvoLia.Shared;

namespace IxvoLia.View.Field
{
    public partial class ViewInsituSoilDensity : UserControl
    {
        /// <summary>
        /// Read from the ProjectManager singleton on each access, so the handlers always act on the
        /// project that is current when they run.
        /// </summary>
        private Project CurrentProject
        {
            get { return ProjectManager.Instance.Project; }
        }

        #region constructor

        public ViewInsituSoilDensity()
        {
            InitializeComponent();
            ucNavigationBoreView.BoreChanged += new BoreNavigationEventHandler(ucNavigationBoreView_BoreChanged);
            // RowEditEnding is raised when a row edit is committed and also when it is cancelled,
            // so the save runs in both cases.
            dgInsituSoilDensity.RowEditEnding += (c, a) => { CurrentProject.ForceSave(); };
            dgInsituSoilDensity.MouseDoubleClick += viewValidation.DataGridRow_MouseDoubleClick;
        }

        #endregion

        #region boreNavigation

        void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            // With no bore selected, the grid is cleared instead of keeping the previous bore's
            // rows.
            dgInsituSoilDensity.ItemsSource = ucNavigationBoreView.SelectedBore == null ? null : ucNavigationBoreView.SelectedBore.ListFT_InsituSoilDensity;
        }

        #endregion

        private void dgInsituSoilDensity_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            ModelInsituSoilDensity insituSoilDensity = new ModelInsituSoilDensity();
            // Handing the grid a ready ModelInsituSoilDensity decides the type of each row the
            // user adds.
            e.NewItem = insituSoilDensity;
        }

        /********************************** NavigateToWindow ******************************/
        #region NavigateToBore
        public void NavigateToBore(Bore destinationBre)
        {
            try
            {
                ucNavigationBoreView.setNavigationLabels(destinationBre);
                // The labels are set before navigating by the bore's name.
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
            // All is true for an empty sequence, so a project with no bores, or a bore with no
            // rows, passes; the check stops at the first row that fails.
            return CurrentProject.BoreList.All(b => b.ListFT_InsituSoilDensity.All(t => t.ValidateModelTotal()));
        }
        #endregion
    }
}
