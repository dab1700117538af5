using LanreZo;
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.Shared.Data;
using IxvoLia.View.Field;
using IxvoLia.View.Laboratory;
using IxvoLia.View.Layer;
using IxvoLia.View.Platform;
using IxvoLia.View.Project;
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
            if (model == "Carottes de sol")
            {
                this.rBtnLaboratoryTest.IsChecked = false;
                this.rBtnFieldTest.IsChecked = true;
            }
            else
            {
                this.rBtnLaboratoryTest.IsChecked = true;
                this.rBtnFieldTest.IsChecked = false;
            }
        }

        #endregion Methods

        private void RbtnLayers_Checked(object sender, RoutedEventArgs e)
        {
        }
    }


}
