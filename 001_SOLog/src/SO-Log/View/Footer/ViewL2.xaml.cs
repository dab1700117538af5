using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Footer
{
    /// <summary>
    /// Logique d'interaction pour ViewL2.xaml
    /// </summary>
    public partial class ViewL2 : UserControl
    {
        /// <summary>
        /// Only loads the XAML markup; this footer view has no code-behind logic.
        /// </summary>
        public ViewL2()
        {
            InitializeComponent();
        }
    }
}
