namespace IxvoLia.View.Laboratory
{
            
    using Model;
    using Shared;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ViewDirectShear.xaml
    /// </summary>
    public partial class ViewDirectShear : UserControl
    {
        #region Properties

        private Project _p => ProjectManager.Instance.Project;

        #endregion Properties

        #region Methods

        public ViewDirectShear()
        {
            InitializeComponent();
        }

        private void dgStrengthDirectShear_AddingNewItem(object c, AddingNewItemEventArgs e)
        {
            e.NewItem = new ModelDirectShear();
        }
            
        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            var _dg = this.dgStrengthDirectShear;
            _dg.ItemsSource = e.Bore == null ? null : e.Bore.ListLTS_DirectShear;
            _dg.RowEditEnding += (c, a)=> { _p.ForceSave(); };
            _dg.RowEditEnding += (c, a) => { _dg.InvalidateVisual(); };
            _dg.MouseDoubleClick+= viewValidation.DataGridRow_MouseDoubleClick;
        }


        #endregion Methods
    }
}
