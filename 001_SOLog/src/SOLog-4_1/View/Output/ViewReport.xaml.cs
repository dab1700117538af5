using LanreZo;
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.Shared.Output;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace IxvoLia.View.Output
{
    /// <summary>
    /// Interaction logic for ViewReport.xaml
    /// </summary>
    public partial class ViewReport : UserControl
    {
        #region Model

        public ViewModelOutput OutputModel
        {
            get
            {
                ViewModelOutput lVmOutput = this.viewHeader.DataContext as ViewModelOutput;

                if (lVmOutput != null)
                {
                    return lVmOutput;
                }
                else
                {
                    throw new CustomException("Impossible de récupérer le modèle de vue.");
                }
            }
        }

        #endregion Model

        #region Constructor

        public ViewReport()
        {
            try
            {
                this.InitializeComponent();

                this.DataContextChanged += new DependencyPropertyChangedEventHandler(ViewReport_DataContextChanged);

                // if project infos is print
                if (GlobalsCore.UserGroup == UserGroup.ReadWrite)
                {
                    this.lblLicensedTo.SetBinding(TextBlock.TextProperty, GlobalsShared.GetNewBinding("ProjectNavigationModel.DisplayedProject.Information.ContractingFor", this, BindingMode.TwoWay));
                }
                else
                {
                    this.lblLicensedTo.SetBinding(TextBlock.TextProperty, GlobalsShared.GetNewBinding("TransporterModel.DisplayedTransporter", this, BindingMode.TwoWay));
                }

                // current page binding
                this.lblCurrentPage.SetBinding(TextBlock.TextProperty, GlobalsShared.GetNewBinding("OutputModel.SelectedModel.CurrentPage", this, BindingMode.TwoWay));
            }
            catch (Exception ex)
            {
                ErrorManager.ManageError(ex);
            }
        }

        #endregion Constructor
    }
}
