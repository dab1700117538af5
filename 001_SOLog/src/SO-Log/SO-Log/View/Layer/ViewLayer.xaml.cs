using Microsoft.Win32;
using PdfSharp.Pdf;
using LanreZo.Model.DOM;
using LanreZo.View.Document;
using SOLog.Manager;
using IxvoLia.Model;
using IxvoLia.Shared.CompatibilityManager.Model;
using System;
using System.Linq;
using System.Printing;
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
            get { return ((SOLog.MainWindow)SOLog.IModules.Shared.SharedModel.allModulesTabs.First(w => w.GetType() == typeof(MasterProjectManager))._application).currentProject; }
        }

  
        public ViewLayer()
        {
            InitializeComponent();
            
        }


        private void ucNavigationBoreView_BoreChanged(object sender, IxvoLia.View.Shared.BoreNavigationEventArgs e)
        {
        }



        private void btnPrintCompatibility_Click(object sender, RoutedEventArgs e)
        {
            try {

                    SaveFileDialog saveC = new SaveFileDialog();
                    saveC.Filter = "Pdf (*.pdf)|*.pdf";
                    saveC.FileName = "TEST";
                    bool? saved = saveC.ShowDialog();

                    if (saved == true && saveC.FileName != "")
                    {

                        PdfDocument doc = PdfSharp.Xps.XpsModel.XpsConverter.Convert(CompatibilityManager.Instance.view.paginator);
                        doc.Save(saveC.FileName);
                        doc.Close();

                        UIEssentialsManager.GetInstance().ShowWindow("StandardDll", "CALCOLO AVVIATO", "La stampa è stata completata con successo");
                    }

            }
            catch { }


        }

                public void NavigateToCompatibilityErrorBore (Bore destinationBore)
                {

                  
                    ucNavigationBoreView.SelectBore(destinationBore);
                   
    
                }

               

                internal bool IsViewReady()
                {
                    return true;
                }
    }
}
