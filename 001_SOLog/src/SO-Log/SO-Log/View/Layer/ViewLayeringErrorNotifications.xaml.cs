/*
 * Modal notice that shows one panel for each problem bit in the mask passed by ViewLayer: bit 1
 * for compatibility, bit 2 for lower depth and bit 4 for higher depth. Panels whose bits are unset
 * are collapsed, so they take up no space.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxvoLia.View.Layer
{
    /// <summary>
    /// Logica di interazione per ViewLayeringErrorNotifications.xaml
    /// </summary>
    public partial class ViewLayeringErrorNotifications : Window
    {

        public ViewLayeringErrorNotifications(int mode)
        {
            InitializeComponent();

            //Compare mode
            if ((mode & 1) > 0)
                pnlCompatibility.Visibility = Visibility.Visible;
            else
                pnlCompatibility.Visibility = Visibility.Collapsed;

            //Lower depth mode
            if ((mode & 2) > 0)
                pnlLowerDepth.Visibility = Visibility.Visible;
            else
                pnlLowerDepth.Visibility = Visibility.Collapsed;

            //Higher depth mode
            if ((mode & 4) > 0)
                pnlHigherDepth.Visibility = Visibility.Visible;
            else
                pnlHigherDepth.Visibility = Visibility.Collapsed;


            // When the window unloads, this clears IsCommandRunning on the main window, which must
            // be a ViewMaster or the cast throws.
            this.Unloaded += (sender, e) => ((ViewMaster)Application.Current.MainWindow).IsCommandRunning = false;
        }

    

        protected override void OnKeyDown(KeyEventArgs e)
        {

            // Enter and Escape both close the dialog and mark the key as handled, while any other
            // key goes to the base handling.
            if (e.Key == Key.Enter)
            {
                this.Close();
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                this.Close();
                e.Handled = true;
            }
            else
                base.OnKeyDown(e);
          
        }

    }
}
