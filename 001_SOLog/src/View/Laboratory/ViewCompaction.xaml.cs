/*
 * Lists the compaction index entries of the bore picked in the bore navigator in an editable grid.
 * New rows are supplied as ModelCompaction objects, and ForceSave is called on the current project
 * each time a row edit ends, whether committed or cancelled.
 */
using IxvoLia.Model;
using System.Windows.Controls;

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

                return ProjectManager.Instance.Project;


            }

        }


        public ViewCompaction()
        {
            InitializeComponent();
            dgIndexCompaction.RowEditEnding += (c, a) => { _CurrentProject.ForceSave(); };
            // Double-clicking a row is handled by the viewValidation element's
            // DataGridRow_MouseDoubleClick handler.
            dgIndexCompaction.MouseDoubleClick += viewValidation.DataGridRow_MouseDoubleClick;

    
        }

        private void ucNavigationBoreView_BoreChanged(object sender, IxvoLia.View.Shared.BoreNavigationEventArgs e)
        {
            dgIndexCompaction.ItemsSource = e.Bore == null ? null : e.Bore.ListLTI_Compaction;
        }

        private void dgIndexCompaction_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            e.NewItem = new ModelCompaction();
        }

        /// <summary>
        /// Always reports the view as ready.
        /// </summary>
        internal bool IsViewReady()
        {
            return true;
        }
    }
}
