using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Footer
{
    /// <summary>
    /// Interaction logic for ViewP4.xaml
    /// </summary>
    public partial class ViewP4 : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the XAML layout; named controls exist only afterwards.
        /// </summary>
        public ViewP4()
        {
            this.InitializeComponent();
        }
    }
}
