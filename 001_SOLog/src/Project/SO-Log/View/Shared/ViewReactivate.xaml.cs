/*
 * Asks the user for a code, passes it to SOLicenseHelper.Reactivate and reports the result in a
 * message box. On success it also asks the master window to show its deactivation window, then
 * closes. Both message captions depend on the DebugMode app setting.
 */
using System.Windows;
using IxvoLia.Model;
using IxvoLia.Shared;
using System.Configuration;


namespace IxvoLia.View.Shared
{
    /// <summary>
    /// Interaktionslogik für ViewReactivate.xaml
    /// </summary>
    public partial  class ViewReactivate : Window
    {
        /// <summary>
        /// Master window from the constructor; it supplies the state Id for debug captions and
        /// shows the deactivation window after success.
        /// </summary>
        private ViewMaster _ViewManager;

       

        public ViewReactivate(ViewMaster masterWindow)
        {
            InitializeComponent();

            _ViewManager = masterWindow;


        }
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void btnReactive_Click(object sender, RoutedEventArgs e)
        {
            if (SOLicenseHelper.Reactivate(txtDeactivationCode.Text))
            {
                // The "DebugMode" app setting must parse as a boolean. When it is true, the
                // caption is the master's current state Id followed by " -  Initialize action
                // service proxy"; otherwise the caption is "Hinweis".
                MessageBox.Show("Die Reaktivierung war erfolgreich.",
                bool.Parse(ConfigurationSettings.AppSettings["DebugMode"].ToString()) ? _ViewManager.CurrentState.Id + " - " +" Initialize action service proxy"
                :  "Hinweis", MessageBoxButton.OK, MessageBoxImage.Information);

                // The master is told before this window closes, so its deactivation window opens
                // in the same click.
                _ViewManager.DisplayDeactivationWindow();

                this.Close();
            }
            else
            {
                // On failure the window stays open, so the user can correct the code and try
                // again.
                MessageBox.Show("Die Reaktivierung ist fehlgeschlagen.",
                    bool.Parse(ConfigurationSettings.AppSettings["DebugMode"].ToString()) ? _ViewManager.CurrentState.Id + " - " +" Initialize action service proxy"
                    : "Hinweis", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
