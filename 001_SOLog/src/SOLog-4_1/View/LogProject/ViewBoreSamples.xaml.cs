using LanreZo;
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.Shared.Data;
using IxvoLia.View.Layer;
using IxvoLia.View.Shared;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace IxvoLia.View.LogProject
{
    /// <summary>
    /// Interaction logic for ViewBoreSamples.xaml
    /// </summary>
    public partial class ViewBoreSamples : UserControl
    {
        #region Constructor

        public ViewBoreSamples()
        {
            try
            {
                this.InitializeComponent();

                // binding
                this.dgBoreSamples.SetBinding(DataGrid.ItemsSourceProperty, GlobalsShared.GetNewBinding("BoreModel.SelectedModel.BoreSamples", this, BindingMode.TwoWay));
                this.viewValidation.SetBinding(ValidationPanel.WarningMessageProperty, GlobalsShared.GetNewBinding("BoreModel.BoreSamplesWarningMessage", this, BindingMode.TwoWay));
            }
            catch (Exception ex)
            {
                ErrorManager.ManageError(ex);
            }
        }

        #endregion Constructor
        
        #region Events

        private void dgBoreSamples_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            try
            {
                if (this.dgBoreSamples.SelectedItems != null && this.dgBoreSamples.SelectedItems.Count == 1)
                {
                    BoreSample lBoreSampleToCopy = this.dgBoreSamples.SelectedItem as BoreSample;

                    if (lBoreSampleToCopy != null)
                    {
                        e.NewItem = new BoreSample
                        {
                            From = lBoreSampleToCopy.To,
                            To = BoreSample.GetNextSampleTo(lBoreSampleToCopy.To),
                            Passing200 = lBoreSampleToCopy.Passing200,
                            Description = lBoreSampleToCopy.Description
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorManager.ManageError(ex);
            }
        }

        #endregion Events
    }
}
