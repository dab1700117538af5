using IxvoLia.Model;
using IxvoLia.View.Shared;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Laboratory
{
    /// <summary>
    /// Interaction logic for ViewLaboratoryTests.xaml
    /// </summary>
    public partial class ViewLaboratoryTests : UserControl
    {
        public ViewLaboratoryTests()
        {
            InitializeComponent();
        }

        private void tbControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
        bool loaded;
        bool initialized;
    }
}
