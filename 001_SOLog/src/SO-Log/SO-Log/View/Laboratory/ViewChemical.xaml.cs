/*
 * Lists the chemical laboratory entries of the bore picked in the embedded bore navigator in an
 * editable grid. New rows are created as ModelChemical objects, and ForceSave is called on the
 * current project whenever a row edit ends.
 */
using IxvoLia.Model;
using System.Windows.Controls;

namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Logica di interazione per ViewChemical.xaml
    /// </summary>
    public partial class ViewChemical : UserControl
    {

        /// <summary>
        /// Read from ProjectManager on every access, so the edit handler always reaches whichever
        /// project is loaded at that moment.
        /// </summary>
        private Project _CurrentProject {
         
            get {

                
                return ProjectManager.Instance.Project;
            
            }
        
        }


        public ViewChemical()
        {
            InitializeComponent();
            dgChemicalChemical.RowEditEnding += (c, a) => { _CurrentProject.ForceSave(); };
            dgChemicalChemical.MouseDoubleClick += viewValidation.DataGridRow_MouseDoubleClick;
        }

        private void ucNavigationBoreView_BoreChanged(object sender, IxvoLia.View.Shared.BoreNavigationEventArgs e)
        {
            // With no bore selected, the grid is emptied rather than left showing the previous
            // bore's rows.
            dgChemicalChemical.ItemsSource = e.Bore == null ? null : e.Bore.ListLTCH_Chemical;
        }

        private void dgChemicalChemical_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            e.NewItem = new ModelChemical();
        }

        internal bool IsViewReady()
        {
            return true;
        }
    }
}
