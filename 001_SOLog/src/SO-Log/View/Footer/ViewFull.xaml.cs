using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Footer
{
    /// <summary>
    /// Logique d'interaction pour ViewFull.xaml
    /// </summary>
    public partial class ViewFull : UserControl
    {
        /// <summary>
        /// Only loads the XAML markup; this footer view has no code-behind logic.
        /// </summary>
        public ViewFull()
        {
            InitializeComponent();
        }
    }
}
