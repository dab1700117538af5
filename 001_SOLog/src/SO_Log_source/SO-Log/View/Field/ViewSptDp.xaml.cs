using System.Windows;
using System.Windows.Controls;
using SOLog.Localization.Controls;
using SOLog.Localization.View;
using IxvoLia.Model;
using IxvoLia.Model.Additionals;
using SOLog.Post;
using IxvoLia.Shared;
using IxvoLia.View.Shared;
using System.Windows.Input;
using System.Collections.Generic;
using SOLog.Classes;
using SOLog.Settings.View;

namespace IxvoLia.View.Field
{
    public partial class ViewSptDp : UserControl
    {
        private Project CurrentProject
        {
            get { return GenericManager.CurrentProject; }
        }

        #region constructor

        public ViewSptDp()
        {
            InitializeComponent();
            ucNavigationBoreView.BoreChanged += new BoreNavigationEventHandler(ucNavigationBoreView_BoreChanged);
        }

        #endregion

        #region boreNavigation

        void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            CurrentProject.LoadDataGridFromDb(ref dgSptDp);
        }
        #endregion

        private void dgSptDp_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            PenetrationTest sptDp = new PenetrationTest(GenericManager.GenerateId());
            e.NewItem = sptDp;
        }

        /********************************** NavigateToWindow ******************************/
        #region NavigateToBore
        public void NavigateToBore(Bore destinationBre)
        {
            ucNavigationBoreView.setNavigationLabels(destinationBre);
            ucNavigationBoreView.BoreNavigationHandler(destinationBre.Name);
        }

        #endregion NavigateToBore

        /********************************* RadioButtons ****************************/
        #region Radiobuttons Handling

        private void rbtnSPTDP_Checked(object sender, RoutedEventArgs e)
        {
            if (pnlInfo != null)
            {
                if (rbtnSPT.IsChecked == true)
                {
                    pnlPenetrationTestTypeConvertion.Visibility = Visibility.Visible;
                    pnlInfo.Visibility = Visibility.Visible;
                    chkConvertDpToSpt.IsChecked = true;
                    pnlInfo.Visibility = Visibility.Collapsed;
                    GenericManager.Borehole.BoreTechnique = BoreTechniques.SPT;
                    var gesamtListe = dgSptDp.ItemsSource as List<PenetrationTest>;
                    if (gesamtListe == null)
                    {
                        return;
                    }

                    foreach (var itemAllStack in gesamtListe)
                    {
                        itemAllStack.PenetrationTestType = BoreTechniques.SPT;
                    }
                }
                else
                {
                    pnlPenetrationTestTypeConvertion.Visibility = Visibility.Hidden;
                    pnlInfo.Visibility = Visibility.Hidden;
                    GenericManager.Borehole.BoreTechnique = BoreTechniques.DP1;
                    var gesamtListe = dgSptDp.ItemsSource as List<PenetrationTest>;
                    if (gesamtListe == null)
                    {
                        return;
                    }
                    foreach (var itemAllStack in gesamtListe)
                    {
                       
                            itemAllStack.PenetrationTestType = BoreTechniques.DP1;
                        
                    }
                }
                CurrentProject.LoadDataGridFromDb(ref dgSptDp);
            }
        }

        #endregion Radiobuttons Handling

        /*************************** ComparePenetrationTestTypeWithBoreTechnique ************/
        #region ComparePenetrationTestTypeWithBoreTechnique

        private void dgSptDp_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
           
                if (rbtnSPT.IsChecked == true)
                {
                    rbtnDP.IsChecked = true;
                    pnlPenetrationTestTypeConvertion.Visibility = Visibility.Visible;
                    pnlInfo.Visibility = Visibility.Visible;
                    chkConvertDpToSpt.IsChecked = true;
                    GenericManager.Borehole.BoreTechnique = BoreTechniques.SPT; 
                    var gesamtListe = dgSptDp.ItemsSource as List<PenetrationTest>;
                    if (gesamtListe == null)
                    {
                        return;
                    }

                    foreach (var itemAllStack in gesamtListe)
                    {
                        itemAllStack.PenetrationTestType = BoreTechniques.SPT;
                    }
                }
                else
                {
                    pnlPenetrationTestTypeConvertion.Visibility = Visibility.Hidden;
                    pnlInfo.Visibility = Visibility.Hidden;
                    GenericManager.Borehole.BoreTechnique = BoreTechniques.DP1;
                    var gesamtListe = dgSptDp.ItemsSource as List<PenetrationTest>;
                    if (gesamtListe == null)
                    {
                        return;
                    }

                    foreach (var itemAllStack in gesamtListe)
                    {
                        if (itemAllStack.PenetrationTestType == BoreTechniques.SPT)
                        {
                            itemAllStack.PenetrationTestType = BoreTechniques.DP1;
                        }
                    }
            }
           
        }
        #endregion ComparePenetrationTestTypeWithBoreTechnique

        /*************************************************************************************/
        #region Validation
        internal bool ValidateAllPages()
        {
            Project iProjekt = CurrentProject;
            ucNavigationBoreView.UpdateBoreTechnique(GenericManager.Borehole.BoreTechnique);
            foreach (Bore iBore in iProjekt.Bores)
            {
                if (iBore.BoreTechnique == BoreTechniques.SPT)
                {
                    iBore.PenetrationTestList = Functions.FourToThreeBlow(iBore.PenetrationTestList);
                }
                else if (iBore.BoreTechnique == BoreTechniques.DP1)
                {
                    DPType dpType = chkTestResultTo3032.IsChecked == true ? DPType.DPD30_32 : DPType.DPD50;
                    switch (dpType)
                    {
                        //Abstossversuch DPL
                        case DPType.DPL:
                            iBore.PenetrationTestList = Functions.DPLPenetration(iBore.PenetrationTestList);
                        break;

                        //Diameter 16mm
                        case DPType.DPM16:
                            iBore.PenetrationTestList = Functions.DPD16Blow(iBore.PenetrationTestList);
                        break;

                        //Diameter 25mm
                        case DPType.DPM25:
                            iBore.PenetrationTestList = Functions.DPD25Blow(iBore.PenetrationTestList);
                        break;

                        //DPSH
                        case DPType.DPSH:
                            iBore.PenetrationTestList = Functions.DPSHBlow(iBore.PenetrationTestList);
                        break;

                        //DPH
                        case DPType.DPH:
                            iBore.PenetrationTestList = Functions.DPHBlow(iBore.PenetrationTestList);
                        break;

                        //EN ISO 22476-2 Diameter 50mm
                        case DPType.DPD50:
                            iBore.PenetrationTestList = Functions.DPD50Blow(iBore.PenetrationTestList);
                        break;

                        //Diameter 35mm
                        case DPType.DPM35:
                            iBore.PenetrationTestList = Functions.DPD35Blow(iBore.PenetrationTestList);
                            break;
                       //Diameter 30|32mm
                        case DPType.DPD30_32:
                            iBore.PenetrationTestList = Functions.DPD50Blow(iBore.PenetrationTestList);
                        break;
                    }
               }

            }
            return true;
        }
        #endregion
    }
}
