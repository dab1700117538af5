/*
 * Shows the layer list of the bore chosen in the navigator, runs automatic layering on it and
 * reports any problems found afterwards in a modal dialog. It also exports the compatibility
 * printout to PDF. The automatic-layering handler builds a bitmask that
 * ViewLayeringErrorNotifications decodes into panels.
 */
using Microsoft.Win32;
using PdfSharp.Pdf;
using SOLog.Manager;
using IxvoLia.Model;
using IxvoLia.View.Shared;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Layer
{
    /// <summary>
    /// Logica di interazione per ViewLayer.xaml
    /// </summary>
    public partial class ViewLayer : UserControl
    {

        public Model.Project CurrentProject
        {
            get { return ProjectManager.Instance.Project; }
        }

  
        public ViewLayer()
        {
            InitializeComponent();
            
        }


        private void ucNavigationBoreView_BoreChanged(object sender, IxvoLia.View.Shared.BoreNavigationEventArgs e)
        {
            dgLayers.ItemsSource = e.Bore == null ? null : e.Bore.LayerCollection.LayerList;
        }

        private void btnAutomaticLayering_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no bore is selected.
            Bore bore = ucNavigationBoreView.SelectedBore;
            if (bore == null)
                return;

            bore.LayerCollection.AutomaticLayeringCommand.Execute(null);

            // 1: tests the boring method does not allow, 2: a layer above the ground, 4: a layer below the bore's depth
            int mode = ((int)bore.LayerValidationStatus & (int)IxvoLia.Shared.LayerValidationStatus.Compatibility) | (bore.LayerCollection.Any(c => c.Ceil < 0) ? 2 : 0) | (bore.Depth != null && bore.LayerCollection.Any(c => c.Depth.DoubleValue > bore.Depth.DoubleValue) ? 4 : 0);
            // Mode 0 means no problem was found, so no dialog appears. For example, the
            // compatibility bit set plus a layer with a negative Ceil gives 1|2 = 3, which shows
            // the compatibility and lower-depth panels. The depth test is skipped when the bore
            // has no depth.
            if (mode > 0)
                new ViewLayeringErrorNotifications(mode) { Owner = Window.GetWindow(this) }.ShowDialog();
        }



        private void btnPrintCompatibility_Click(object sender, RoutedEventArgs e)
        {
            try {

                    SaveFileDialog saveC = new SaveFileDialog();
                    saveC.Filter = "Pdf (*.pdf)|*.pdf";
                    saveC.FileName = "TEST";
                    bool? saved = saveC.ShowDialog();

                    // Cancelling the dialog or clearing the name skips the export. Otherwise the
                    // compatibility paginator is converted from XPS into a PdfDocument, which is
                    // written and closed before the success message appears.
                    if (saved == true && saveC.FileName != "")
                    {

                        PdfDocument doc = PdfSharp.Xps.XpsModel.XpsConverter.Convert(CompatibilityManager.Instance.view.paginator);
                        doc.Save(saveC.FileName);
                        doc.Close();

                        ViewMessage.ShowMessage("CALCOLO AVVIATO", "La stampa è stata completata con successo", type: MessageType.Success);
                    }

            }
            catch (Exception ex) { IxvoLia.Shared.ErrorManager.ManageError(ex); }


        }

                /// <summary>
                /// Public entry point that lets other views move the navigator to the bore a
                /// compatibility error refers to.
                /// </summary>
                public void NavigateToCompatibilityErrorBore (Bore destinationBore)
                {

                  
                    ucNavigationBoreView.NavigateToBore(destinationBore);
                   
    
                }

               

                internal bool IsViewReady()
                {
                    return true;
                }
    }
}
