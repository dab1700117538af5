/*
 * Hosts the project pages, which radio buttons switch between, and sends its sub-views to a given
 * bore. NavigateToCompatibilityError uses the model name to choose the field-test page or the
 * laboratory-test page. It opens the bore on that page and also in the layer view. Checking the
 * layers button opens the layer view on the bore selected in the project overview.
 */
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.View.Field;
using IxvoLia.View.Laboratory;
using IxvoLia.View.Layer;
using System;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.LogProject
{
    /// <summary>
    /// Interaction logic for ViewProject.xaml
    /// </summary>
    public partial class ViewProject : UserControl
    {
        #region Properties

        Project SelectedProject
        {
            get
            {
                // Returns the navigation view model's displayed project, or null when no data
                // context is set.
                if(this.DataContext != null)
                {
                    return (this.DataContext as ViewModelProjectNavigation).DisplayedProject;
                }
                else
                {
                    return null;
                }
            }
        }

        #endregion Properties

        #region Constructor

        public ViewProject()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
                ErrorManager.ManageError(ex);
            }
        }

        #endregion Constructor

        #region Methods

        public void NavigateToCompatibilityError(Bore destinationBore, string model)
        {
            // Only this exact model name leads to viewSptDp under the field tests; any other
            // value, including null, goes to viewUSCS under the laboratory tests.
            if (model == "Carottes de sol")
            {
                this.rBtnLaboratoryTest.IsChecked = false;
                this.rBtnFieldTest.IsChecked = true;
                this.viewFieldTests.viewSptDp.NavigateToBore(destinationBore);
            }
            else
            {
                this.rBtnLaboratoryTest.IsChecked = true;
                this.rBtnFieldTest.IsChecked = false;
                this.viewLaboratoryTests.viewUSCS.ucNavigationBoreView.NavigateToBore(destinationBore);
            }
            // The layer view follows to the same bore, whichever page was chosen.
            this.viewLayer.NavigateToCompatibilityErrorBore(destinationBore);
        }

        #endregion Methods

        private void RbtnLayers_Checked(object sender, RoutedEventArgs e)
        {
            // the layers page opens on the bore selected in the project overview
            this.viewLayer.NavigateToCompatibilityErrorBore(this.viewProjectOveralInfo.viewProjectBores.SelectedBore);
        }
    }


}
