/*
 * Hosts the field-test pages in a tab control and keeps the same bore selected when the user
 * switches tabs. Moving on to report output requires the project to pass validation and at least
 * one bore to be marked for the report.
 */
using IxvoLia.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IxvoLia.View.Shared;

namespace IxvoLia.View.Field
{
    /// <summary>
    /// Interaction logic for ViewFieldTests.xaml
    /// </summary>
    public partial class ViewFieldTests : UserControl
    {
        public ViewFieldTests()
        {
            this.InitializeComponent();
        }

        /// <param name="brBore"></param>
        /// <param name="strColName"></param>
        internal void HandleNewTestSaved(Bore brBore, string strColName)
        {
        }

        /// <returns></returns>
        public bool VerificationPassed()
        {
            // The single & runs every page's validation even after one has failed. The result is
            // true only when all four pass.
            return viewSptDp.ValidateAllPages() & viewInsituSoilDensity.ValidateAllPages() & viewInsituDirectShear.VerificationPassed() & viewPLT.ValidateAllPages();
        }



        /// <summary>The page brought up shows the bore the page left showed.</summary>
        private void tabControlInsitu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from selectors inside the tabs. Only events raised
            // by the tab control itself, with both a left tab and a newly shown tab, are handled.
            if (e.Source != tbControlFieldTest || e.RemovedItems.Count == 0 || e.AddedItems.Count == 0)
            {
                return;
            }

            // Each tab's content is searched by name for its navigation control. If the control is
            // missing or of another type, the result is null and no bore is carried over.
            NavigationBoreView from = ((FrameworkElement)((TabItem)e.RemovedItems[0]).Content).FindName("ucNavigationBoreView") as NavigationBoreView;
            NavigationBoreView to = ((FrameworkElement)((TabItem)e.AddedItems[0]).Content).FindName("ucNavigationBoreView") as NavigationBoreView;
            if (from != null && to != null && from.SelectedBore != null)
            {
                to.NavigateToBore(from.SelectedBore);
            }
        }


        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProceedToReport_Click(object sender, RoutedEventArgs e)
        {
            if (!VerificationPassed())
            {
                ViewMessage.ShowMessage(ViewMaster.SYSTEM_NAME, Message.PROJECT_IS_NOT_VALID + Environment.NewLine + ProjectManager.GetInvalidMessages(ProjectManager.Instance.Project), type: MessageType.Warning);
                return;
            }
            if (!ProjectManager.Instance.Project.ReportActiveBores.Any())
            {
                ViewMessage.ShowMessage(ViewMaster.SYSTEM_NAME, Message.NO_BORE_TO_REPORT, type: MessageType.Warning);
                return;
            }

            // The report window opens modally and is owned by the main window. The cast requires
            // that window to be a ViewMaster.
            ViewMaster master = (ViewMaster)Application.Current.MainWindow;
            new IxvoLia.View.Output.ViewOutput(master) { Owner = master }.ShowDialog();
        }
    }
}
