/*
 * Shows a window of contact and credits text, which is filled in when the window loads. The window
 * closes when a mouse button is released anywhere over its grid, or when Escape is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace IxvoLia.View.Shared
{
    public partial class ViewAboutUs : Window
    {
        #region Constructor
        public ViewAboutUs()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Private Methods
        private void Window_Loaded(object sender, EventArgs e)
        {

            // The verbatim string keeps its line breaks and leading spaces, so the text box shows
            // the block exactly as it is laid out here, including the blank first line.
            this.txtSoilOfficeDesctiption.Text = @"
contact area is a section of software application.

Examples include a section to contact CONTOSO terms, or to contact CONTOSO designers, etc...
                         

- CONTOSO
 + CONTOSO Designers: Alex Morgan (alex.morgan@contoso.example) and Sam Carter (sam.carter@contoso.example)
 + Software CTO: Alex Morgan 
 + Software programer: Chris Taylor

";

        }

        private void Grid_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // PreviewMouseUp tunnels, so the grid sees the release before any child control can
            // handle it.
            this.Close();
        }

        #endregion Private Methods

        #region Protected Methods
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.Key == System.Windows.Input.Key.Escape)
                this.Close();
        }
        #endregion Protected Methods

    }
}
