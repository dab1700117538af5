using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

using IxvoLia.Model;
using IxvoLia.Controller;

namespace IxvoLia.View.LogProject
{
    /// <summary>
    /// Interaction logic for ViewProjectInfo.xaml
    /// </summary>
    public partial class ViewProjectInfo : UserControl
    {

        public ViewProjectInfo()
        {
            InitializeComponent();
        }

        private IxvoLia.Model.Project CurrentProject
        {
            get { return DataContext as IxvoLia.Model.Project; }
        }

        private void btnSelectLocation_Click(object sender, RoutedEventArgs e)
        {
            var openFolderDlg = FileDialogHelper.CreateOpenFileDialog(Window.GetWindow(this));
            openFolderDlg.Filter = "Picture (*.jpg)|*.jpg|Png (*.png)|*.png";

            bool? result = openFolderDlg.ShowDialog();

            if(result != null && result == true)
            {
                try
                {
                    imgLocationImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(openFolderDlg.FileName));
                    pnlMapImageAction.Visibility = System.Windows.Visibility.Visible;
                }
                catch(Exception ex)
                {

                }
            }
        }

        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            imgLocationImage.Source = null;
            pnlMapImageAction.Visibility = System.Windows.Visibility.Hidden;
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (CurrentProject == null || CurrentProject.LocationInformation == null)
                return;

            try
            {
                var locationImage = ImageHelper.ToImageSource(CurrentProject.LocationInformation);
                imgLocationImage.Source = locationImage;
            }
            catch(Exception ex)
            {
                imgLocationImage.Source = null;
            }

        }
    }
}
