/*
 * Code-behind for a WPF view that shows a bore's USCS laboratory tests in a DataGrid. When the
 * navigation control reports a bore change, the bore is validated and its ListLTI_USCS becomes the
 * grid source. New rows are created already linked to the selected bore, each finished row edit
 * saves the project, and double-clicks go to the shared viewValidation handler.
 */
using IxvoLia.Model;
using IxvoLia.View.Shared;
using System;
using System.Windows;
using System.Windows.Controls;












namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Logique d'interaction pour ViewUSCS.xaml
    /// </summary>
    public partial class ViewUSCS : UserControl
    {
        private Project CurrentProject
        {
            get
            {
                return ProjectManager.Instance.Project;
            }
        }
        public ViewUSCS()
        {
            InitializeComponent();
            // Fires whenever a row edit ends, whether committed or cancelled; CurrentProject is
            // read from the singleton at that moment, not at construction.
            dgIndexUSCS.RowEditEnding += (c, a) => { CurrentProject.ForceSave(); };
            dgIndexUSCS.MouseDoubleClick += viewValidation.DataGridRow_MouseDoubleClick;
        }

        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            try
            {
            // The grid is rebound only when the event carries no project or flags a property
            // change; otherwise the existing binding stays.
            if ((e.Project == null) || (e.PropertyChanged))
            {
            // Clearing first means a null bore leaves the grid empty rather than showing the
            // previous bore's tests.
            dgIndexUSCS.ItemsSource = null;
            if (e.Bore is Bore)
            {
                Bore earthBore = null;

                earthBore = e.Bore;

                if (earthBore != null)
                {
                    earthBore.ValidateModel(string.Empty);
                    dgIndexUSCS.ItemsSource = earthBore.ListLTI_USCS;
                }
            }
            else if (e.Bore is Bore)
            {
                Bore sampleBore = null;

                sampleBore = e.Bore;

                if (sampleBore != null)
                {
                    sampleBore.ValidateModel(string.Empty);
                    dgIndexUSCS.ItemsSource = sampleBore.ListLTI_USCS;
                }
            }
            else if (e.Bore is Bore)
            {
                Bore waterBore = null;

                waterBore = e.Bore;

                if (waterBore != null)
                {
                    waterBore.ValidateModel(string.Empty);
                    dgIndexUSCS.ItemsSource = waterBore.ListLTI_USCS;
                }
            }
            }
            }
            catch (Exception ex)
            {
                IxvoLia.Shared.ErrorManager.ManageError(ex);
            }
        }

        private void dgIndexUSCS_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            try
            {
            // Setting Bore ties a row typed into the grid's new-item row to the bore currently
            // selected in navigation; with no selection the test gets a null Bore.
            ModelUSCS earthBoreLaboratory_USCSTest = new ModelUSCS { Bore = ucNavigationBoreView.SelectedBore };

            e.NewItem = earthBoreLaboratory_USCSTest;
            }
            catch (Exception ex)
            {
                IxvoLia.Shared.ErrorManager.ManageError(ex);
            }
        }

        internal bool IsTestSelected()
        {
            // False when nothing is selected or when the selection is the grid's new-item
            // placeholder, as neither is a ModelUSCS.
            return dgIndexUSCS.SelectedItem is ModelUSCS;
        }
    }
}
