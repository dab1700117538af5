/*
 * Lets the user edit the penetration test rows (ListFT_SptDP) of the selected bore and switch the
 * test type between SPT and DP. The project's PenetrationTestType is shared state. The radio
 * buttons and the grid's double-click both write it to the project and to every row in the shown
 * list, and new rows take it too. Before validating, ValidateAllPages pushes the project type to
 * the navigation control. It then runs a blow-count conversion from Functions on each bore's list,
 * chosen by that bore's test type. Only after that does it run ValidateModelTotal over all rows.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IxvoLia.Model;
using IxvoLia.Shared;
using IxvoLia.View.Shared;
using System.Windows.Input;
using System.Collections.Generic;

namespace IxvoLia.View.Field
{
    public partial class ViewSptDp : UserControl
    {
        /// <summary>
        /// Resolved through ProjectManager.Instance on each access, so these handlers and
        /// validation always see the current project.
        /// </summary>
        private Project CurrentProject
        {
            get { return ProjectManager.Instance.Project; }
        }

        #region constructor

        public ViewSptDp()
        {
            InitializeComponent();
            ucNavigationBoreView.BoreChanged += new BoreNavigationEventHandler(ucNavigationBoreView_BoreChanged);
            // RowEditEnding fires for both committed and cancelled edits, and each one saves the
            // project.
            dgSptDp.RowEditEnding += (c, a) => { CurrentProject.ForceSave(); };
        }

        #endregion

        #region boreNavigation

        void ucNavigationBoreView_BoreChanged(object sender, BoreNavigationEventArgs e)
        {
            // A null bore clears the grid.
            dgSptDp.ItemsSource = ucNavigationBoreView.SelectedBore == null ? null : ucNavigationBoreView.SelectedBore.ListFT_SptDP;
            // The type panel and test grid bind to the project itself, not the bore, so the SPT/DP
            // setting is project-wide.
            pnlPenetrationTestTypeConvertion.DataContext = grdTests.DataContext = CurrentProject;
        }
        #endregion

        private void dgSptDp_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            // New rows inherit the project's current test type. For example, after SPT is chosen,
            // every added row starts as SPT.
            ModelSptDp sptDp = new ModelSptDp { PenetrationTestType = CurrentProject.PenetrationTestType };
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
            // Checked can be raised while InitializeComponent is still building the elements, when
            // pnlInfo is still null. In that case this check skips the whole handler.
            if (pnlInfo != null)
            {
                if (rbtnSPT.IsChecked == true)
                {
                    pnlPenetrationTestTypeConvertion.Visibility = Visibility.Visible;
                    pnlInfo.Visibility = Visibility.Visible;
                    chkConvertDpToSpt.IsChecked = true;
                    pnlInfo.Visibility = Visibility.Collapsed;
                    CurrentProject.PenetrationTestType = PenetrationTestType.SPT;
                    // The cast yields null when no bore is bound. The project type is already set
                    // by then; only the row updates and the rebind are skipped.
                    var gesamtListe = dgSptDp.ItemsSource as IList<ModelSptDp>;
                    if (gesamtListe == null)
                    {
                        return;
                    }

                    // Every row of the shown bore is forced to SPT, whatever its previous type
                    // was.
                    foreach (var itemAllStack in gesamtListe)
                    {
                        itemAllStack.PenetrationTestType = PenetrationTestType.SPT;
                    }
                }
                else
                {
                    // Hidden, not Collapsed, keeps the panels' layout space reserved while in DP
                    // mode.
                    pnlPenetrationTestTypeConvertion.Visibility = Visibility.Hidden;
                    pnlInfo.Visibility = Visibility.Hidden;
                    CurrentProject.PenetrationTestType = PenetrationTestType.DP;
                    var gesamtListe = dgSptDp.ItemsSource as IList<ModelSptDp>;
                    if (gesamtListe == null)
                    {
                        return;
                    }
                    foreach (var itemAllStack in gesamtListe)
                    {
                       
                            itemAllStack.PenetrationTestType = PenetrationTestType.DP;
                        
                    }
                }
                // Rebinds the grid to the selected bore's list after the row types have changed.
                dgSptDp.ItemsSource = ucNavigationBoreView.SelectedBore == null ? null : ucNavigationBoreView.SelectedBore.ListFT_SptDP;
            }
        }

        #endregion Radiobuttons Handling

        /*************************** ComparePenetrationTestTypeWithBoreTechnique ************/
        #region ComparePenetrationTestTypeWithBoreTechnique

        private void dgSptDp_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
           
                // This mirrors the radio button handler but differs in the DP branch. On
                // double-click, only rows that are SPT are changed to DP, while the radio handler
                // overwrites all of them.
                if (rbtnSPT.IsChecked == true)
                {
                    rbtnSPT.IsChecked = true;
                    pnlPenetrationTestTypeConvertion.Visibility = Visibility.Visible;
                    pnlInfo.Visibility = Visibility.Visible;
                    chkConvertDpToSpt.IsChecked = true;
                    CurrentProject.PenetrationTestType = PenetrationTestType.SPT; 
                    var gesamtListe = dgSptDp.ItemsSource as IList<ModelSptDp>;
                    // Returns early when no bore list is bound, after the project type and panels
                    // have already been updated.
                    if (gesamtListe == null)
                    {
                        return;
                    }

                    foreach (var itemAllStack in gesamtListe)
                    {
                        itemAllStack.PenetrationTestType = PenetrationTestType.SPT;
                    }
                }
                else
                {
                    pnlPenetrationTestTypeConvertion.Visibility = Visibility.Hidden;
                    pnlInfo.Visibility = Visibility.Hidden;
                    // The project type is set to DP before the rows are touched, so rows added
                    // afterwards start as DP.
                    CurrentProject.PenetrationTestType = PenetrationTestType.DP;
                    var gesamtListe = dgSptDp.ItemsSource as IList<ModelSptDp>;
                    if (gesamtListe == null)
                    {
                        return;
                    }

                    foreach (var itemAllStack in gesamtListe)
                    {
                        if (itemAllStack.PenetrationTestType == PenetrationTestType.SPT)
                        {
                            itemAllStack.PenetrationTestType = PenetrationTestType.DP;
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
            // This runs before the loop, which reads each bore's own PenetrationTestType, so the
            // navigation control receives the project-level type first.
            ucNavigationBoreView.UpdateBoreTechnique(CurrentProject.PenetrationTestType);
            foreach (Bore iBore in iProjekt.BoreList)
            {
                if (iBore.PenetrationTestType == PenetrationTestType.SPT)
                {
                    // SPT bores go through FourToThreeBlow on their own row list before validation
                    // reads those rows.
                    Functions.FourToThreeBlow(iBore.ListFT_SptDP);
                }
                else if (iBore.PenetrationTestType == PenetrationTestType.DP)
                {
                    // The DP variant comes from the checkbox. Checked selects DPD30_32 and
                    // unchecked selects DPD50, and the switch calls the matching Functions
                    // routine.
                    DPType dpType = chkTestResultTo3032.IsChecked == true ? DPType.DPD30_32 : DPType.DPD50;
                    switch (dpType)
                    {
                        //Abstossversuch DPL
                        case DPType.DPL:
                            Functions.DPLPenetration(iBore.ListFT_SptDP);
                        break;

                        //Diameter 16mm
                        case DPType.DPM16:
                            Functions.DPD16Blow(iBore.ListFT_SptDP);
                        break;

                        //Diameter 25mm
                        case DPType.DPM25:
                            Functions.DPD25Blow(iBore.ListFT_SptDP);
                        break;

                        //DPSH
                        case DPType.DPSH:
                            Functions.DPSHBlow(iBore.ListFT_SptDP);
                        break;

                        //DPH
                        case DPType.DPH:
                            Functions.DPHBlow(iBore.ListFT_SptDP);
                        break;

                        //EN ISO 22476-2 Diameter 50mm
                        case DPType.DPD50:
                            Functions.DPD50Blow(iBore.ListFT_SptDP);
                        break;

                        //Diameter 35mm
                        case DPType.DPM35:
                            Functions.DPD35Blow(iBore.ListFT_SptDP);
                            break;
                       //Diameter 30|32mm
                        case DPType.DPD30_32:
                            Functions.DPD30_32Blow(iBore.ListFT_SptDP);
                        break;
                    }
               }

            }
            // Validation runs after every bore's conversion, so ValidateModelTotal sees the lists
            // as the Functions calls left them. A bore with no rows passes.
            return iProjekt.BoreList.All(b => b.ListFT_SptDP.All(t => t.ValidateModelTotal()));
        }
        #endregion
    }
}
