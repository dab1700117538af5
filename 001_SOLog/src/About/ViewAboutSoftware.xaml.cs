/*
 * Shows an about window that writes the running assembly's version into a label once the window
 * has loaded, and closes the window when Escape is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Shared
{
    public partial class ViewAboutSoftware : Window
    {

        #region Constructor
        public ViewAboutSoftware()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Private Methods
        private void Window_Loaded(object sender, EventArgs e)
        {
            try
            {
                lblVersion.Content = "Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
            catch ( Exception ex )
            {
            }
        }
        #endregion Private Methods

        #region Protected Methods
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // The base handler runs first, so Escape closes the window only after the inherited
            // key handling has seen the event.
            if (e.Key == System.Windows.Input.Key.Escape)
                this.Close();
        }
        #endregion Protected Methods

    }
}
