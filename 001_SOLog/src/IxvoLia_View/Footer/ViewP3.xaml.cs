/*
 * Code-behind for a footer user control that only loads its XAML layout and adds no behavior.
 */
using IxvoLia.Model;
using IxvoLia.View.Shared;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Footer
{
    /// <summary>
    /// Interaction logic for ViewP3.xaml
    /// </summary>
    public partial class ViewP3 : UserControl
    {
        public ViewP3()
        {
         this.InitializeComponent();
        }
    }
}
