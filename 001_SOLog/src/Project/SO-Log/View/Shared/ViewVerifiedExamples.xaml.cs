/*
 * Dialog for picking a CSV file. A confirmed choice is stored in SelectedFile and sets
 * DialogResult to true; cancelling sets it to false. Setting DialogResult closes the window when
 * it was opened with ShowDialog.
 */
using System.Windows;
using System.IO;
using IxvoLia.Model;
using IxvoLia.Shared;


namespace IxvoLia.View.Shared
{
    /// <summary>
    /// Interaktionslogik für ViewVerifiedExamples.xaml
    /// </summary>
    public partial  class ViewVerifiedExamples : Window
    {

        public ViewVerifiedExamples()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Holds null until a file is confirmed.
        /// </summary>
        public string SelectedFile;
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // The starting folder is the current directory plus "\Sample\TES001\Intellisense".
            // When DebugMode is true, "\..\..\..\..\Release" is inserted between them, climbing
            // four levels first.
            Microsoft.Win32.OpenFileDialog open = new Microsoft.Win32.OpenFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "Strings Table (*.csv)|*.csv|All files (*.*)|*.*",
                InitialDirectory = Directory.GetCurrentDirectory() +
                 ((bool.Parse(System.Configuration.ConfigurationSettings.AppSettings["DebugMode"])) ? @"\..\..\..\..\Release" : "")
                + @"\Sample\TES001\Intellisense"
            };
            if (open.ShowDialog() == true)
            {

                SelectedFile = open.FileName;

                DialogResult = true;
            }
            else
                DialogResult = false;
        }


    }
}
