/*
 * Code-behind for a WPF view listing a bore's unconfined compression strength tests in a DataGrid.
 * A bore change from the navigation control clears the grid, validates the bore and binds its
 * ListLTS_UnconfinedCompression. Rows added through the grid start attached to the selected bore,
 * ending any row edit triggers a project save, and double-clicks are passed to viewValidation.
 */
using IxvoLia.Model;
using IxvoLia.View.Shared;
using System;
using System.Windows;
using System.Windows.Controls;












namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Logique d'interaction pour ViewUnconfinedCompression.xaml
    /// </summary>
    public partial class ViewUnconfinedCompression : UserControl
    {
        /// <summary>
        /// Looked up through ProjectManager on every access, so the save below always targets
        /// whichever project is loaded when the edit ends.
        /// </summary>
        private Project CurrentProject
        {
            get
            {
                return ProjectManager.Instance.Project;
            }
        }
        public ViewUnconfinedCompression()
        {
            InitializeComponent();
            // RowEditEnding is raised on both commit and cancel, so either one forces a save.
            dgStrengthUnconfinedCompression.RowEditEnding += (c, a) => { CurrentProject.ForceSave(); };
            dgStrengthUnconfinedCompression.MouseDoubleClick += viewValidation.DataGridRow_MouseDoubleClick;
        }

        private void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            try
            {
            if ((e.Project == null) || (e.PropertyChanged))
            {
            // Reset before rebinding so that a null or non-Bore value leaves an empty grid.
            dgStrengthUnconfinedCompression.ItemsSource = null;
            if (e.Bore is Bore)
            {
                Bore earthBore = null;

                earthBore = e.Bore;

                if (earthBore != null)
                {
                    // ValidateModel runs on the bore before its list becomes the grid source.
                    earthBore.ValidateModel(string.Empty);
                    dgStrengthUnconfinedCompression.ItemsSource = earthBore.ListLTS_UnconfinedCompression;
                }
            }
            else if (e.Bore is Bore)
            {
                Bore sampleBore = null;

                sampleBore = e.Bore;

                if (sampleBore != null)
                {
                    sampleBore.ValidateModel(string.Empty);
                    dgStrengthUnconfinedCompression.ItemsSource = sampleBore.ListLTS_UnconfinedCompression;
                }
            }
            else if (e.Bore is Bore)
            {
                Bore waterBore = null;

                waterBore = e.Bore;

                if (waterBore != null)
                {
                    waterBore.ValidateModel(string.Empty);
                    dgStrengthUnconfinedCompression.ItemsSource = waterBore.ListLTS_UnconfinedCompression;
                }
            }
            }
            }
            catch (Exception ex)
            {
                IxvoLia.Shared.ErrorManager.ManageError(ex);
            }
        }

        private void dgStrengthUnconfinedCompression_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            try
            {
            // The grid uses this object as the new row, so the test is created already pointing at
            // the bore selected in ucNavigationBoreView.
            ModelUnconfinedCompression earthBoreLaboratory_UnconfinedCompressionTest = new ModelUnconfinedCompression { Bore = ucNavigationBoreView.SelectedBore };

            e.NewItem = earthBoreLaboratory_UnconfinedCompressionTest;
            }
            catch (Exception ex)
            {
                IxvoLia.Shared.ErrorManager.ManageError(ex);
            }
        }

        internal bool IsTestSelected()
        {
            // Returns true only for a real test row; no selection or the placeholder new-item row
            // both give false.
            return dgStrengthUnconfinedCompression.SelectedItem is ModelUnconfinedCompression;
        }
    }
}
