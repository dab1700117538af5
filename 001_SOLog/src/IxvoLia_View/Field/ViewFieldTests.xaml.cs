using IxvoLia.Model;
using System;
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
            Boolean boValidationResult = true;
            return boValidationResult;
        }



        private void tabControlInsitu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }


        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProceedToReport_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
