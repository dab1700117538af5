/*
 * Code-behind for a WPF window: the constructor builds its XAML-defined content through
 * InitializeComponent, and the install button's click handler has an empty body.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Windows.Controls.Primitives;

namespace IxvoLia.MVVM.View.Shared
{
    /// <summary>
    /// Interaction logic for ViewServiceInstaller.xaml
    /// </summary>
    public partial class ViewServiceInstaller : Window
    {
        Process pSAEMaster;

        public ViewServiceInstaller() { this.InitializeComponent(); }

        private void BtnInstallService_Click(object sender, RoutedEventArgs e) { }
    }
}
