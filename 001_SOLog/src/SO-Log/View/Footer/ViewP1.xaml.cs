using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Footer
{
    /// <summary>
    /// Logique d'interaction pour ViewP1.xaml
    /// </summary>
    public partial class ViewP1 : UserControl
    {
        /// <summary>
        /// Only loads the XAML markup; this footer view has no code-behind logic.
        /// </summary>
        public ViewP1()
        {
            InitializeComponent();
        }
    }
}
