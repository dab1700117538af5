/*
 * Lets the user edit the PLT rows of the bore chosen in the navigation control, showing one bore's
 * ListFT_PLT in a grid. The BoreChanged handler swaps the grid's source. Ending a row edit saves
 * the shared project. ValidateAllPages checks the rows of every bore in that project.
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
    public partial class ViewPLT : UserControl
    {
        /// <summary>
        /// Looked up on every use from ProjectManager.Instance, so it is never stale after the
        /// project changes.
        /// </summary>
        private Project CurrentProject
        {
            get { return ProjectManager.Instance.Project; }
        }

        #region constructor

        public ViewPLT()
        {
            InitializeComponent();
            ucNavigationBoreView.BoreChanged += new BoreNavigationEventHandler(ucNavigationBoreView_BoreChanged);
            // Runs on both commit and cancel of a row edit, so a cancelled edit still triggers a
            // save.
            dgPLT.RowEditEnding += (c, a) => { CurrentProject.ForceSave(); };
            dgPLT.MouseDoubleClick += viewValidation.DataGridRow_MouseDoubleClick;
        }

        #endregion

        #region boreNavigation

        void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            // A null selection unbinds the grid, so it shows no rows.
            dgPLT.ItemsSource = ucNavigationBoreView.SelectedBore == null ? null : ucNavigationBoreView.SelectedBore.ListFT_PLT;
        }

        #endregion

        private void dgPLT_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            ModelPLT plt = new ModelPLT();
            // Setting NewItem makes each row the user adds a ModelPLT.
            e.NewItem = plt;
        }

        /********************************** NavigateToWindow ******************************/
        #region NavigateToBore
        public void NavigateToBore(Bore destinationBre)
        {
            try
            {
                ucNavigationBoreView.setNavigationLabels(destinationBre);
                // Labels are updated first, then navigation looks the bore up by name.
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
            // Fails as soon as any row of any bore fails ValidateModelTotal; bores without rows
            // pass.
            return CurrentProject.BoreList.All(b => b.ListFT_PLT.All(t => t.ValidateModelTotal()));
        }
        #endregion
    }
}
