/*
 * Shows and edits one bore's in-situ direct shear tests in a data grid. The navigation control
 * picks the bore, and the grid binds to that bore's test list. Finished row edits save the
 * project, and validation covers the tests of every bore.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IxvoLia.Model;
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
            get { return ProjectManager.Instance.Project; }
        }

        public ViewInsituDirectShear()
        {
            this.InitializeComponent();
            // The handler does not check whether the row edit was committed or cancelled, so the
            // project is saved in both cases.
            dgInsituDirectShear.RowEditEnding += (c, a) => { CurrentProject.ForceSave(); };
            dgInsituDirectShear.MouseDoubleClick += viewValidation.DataGridRow_MouseDoubleClick;
        }

        #region Methods
        //When user select another bore to view
        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            // A null bore clears the grid instead of leaving the previous bore's rows on show.
            dgInsituDirectShear.ItemsSource = e.Bore == null ? null : e.Bore.ListFT_InsituDirectShear;
        }
        
        /// <param name="destinationBre"></param>
        public void NavigateToBore(Bore destinationBre)
        {
            ucNavigationBoreView.NavigateToBore(destinationBre);
        }

        internal bool VerificationPassed()
        {
            // True only when every test of every bore validates. It is true when there are no
            // bores or no tests, and it stops at the first failing test.
            return CurrentProject.BoreList.All(b => b.ListFT_InsituDirectShear.All(t => t.ValidateModelTotal()));
        }

        #endregion Methods
        #region Events
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgInsituDirectShear_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            // Gives the grid's new-item row a fresh model object.
            e.NewItem = new ModelInsituDirectShear();
        }

        #endregion Events

    }



}
