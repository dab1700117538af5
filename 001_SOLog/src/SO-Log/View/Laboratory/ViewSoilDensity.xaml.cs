/*
 * Lists the soil density entries of the bore chosen in the bore navigation control in an editable
 * grid. Every bore change swaps the grid's source to that bore's list; only the first change wires
 * row edits to save the current project and repaint the grid. Rows added through the grid start as
 * ModelSoilDensity.
 */
namespace IxvoLia.View.Laboratory
{
    using Model;
    using Shared;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ViewSoilDensity.xaml
    /// </summary>
    public partial class ViewSoilDensity : UserControl
    {
        #region Properties

        private Project _p => ProjectManager.Instance.Project;

        // the grid's handlers are attached at the first bore only, else every bore change adds them once more
        private bool _handlersAttached;

        #endregion Properties

        #region Methods

        public ViewSoilDensity()
        {
            InitializeComponent();
        }

        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            var _dg = this.dgIndexSoilDensity;
            // With no bore selected the source becomes null and the grid shows no rows.
            _dg.ItemsSource = e.Bore == null ? null : e.Bore.ListLTI_SoilDensity;
            if (_handlersAttached) return;
            _handlersAttached = true;
            // The lambdas capture the grid and read the project when they run, not when they are
            // added.
            _dg.RowEditEnding += (c, a)=> { _p.ForceSave(); };
            _dg.RowEditEnding += (c, a) => { _dg.InvalidateVisual(); };
            _dg.MouseDoubleClick+= viewValidation.DataGridRow_MouseDoubleClick;
        }

        /// <summary>
        /// Without this the grid has to build the new row itself; here it always gets a
        /// ModelSoilDensity.
        /// </summary>
        private void dgIndexSoilDensity_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            e.NewItem = new ModelSoilDensity();
        }
        #endregion Methods
    }
}
