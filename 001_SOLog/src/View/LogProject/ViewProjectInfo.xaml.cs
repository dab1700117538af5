/*
 * Shows and edits the project's location image. The picture can come from a file, or from the map
 * dialog when the project has none, and it can be saved or removed. Each action keeps
 * imgLocationImage, the visibility of pnlMapImageAction and CurrentProject.MapImage in step.
 * UserControl_DataContextChanged rebuilds the view from the project's MapImageBytes, both when the
 * project changes and after a failed load.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

using IxvoLia.Model;
using IxvoLia.View.Shared;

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
            var openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = "Picture (*.jpg)|*.jpg|Png (*.png)|*.png";

            bool? result = openFileDlg.ShowDialog();

            // The dialog returns a nullable bool; only an explicit true continues.
            if(result != null && result == true)
            {
                try
                {
                    // The image is loaded before the project is touched, so a file that fails to
                    // load leaves MapImage unchanged.
                    imgLocationImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(openFileDlg.FileName));
                    pnlMapImageAction.Visibility = System.Windows.Visibility.Visible;
                    CurrentProject.MapImage = imgLocationImage.Source;
                }
                catch(Exception ex)
                {
                    IxvoLia.Shared.ErrorManager.ManageError(ex);
                    // After a failure the view is rebuilt from the project's stored image, undoing
                    // any partial change to the image and panel.
                    UserControl_DataContextChanged(this, new DependencyPropertyChangedEventArgs());
                }
            }
        }

        private void btnSaveAs_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog() { Filter = "Picture (*.jpg)|*.jpg|Png (*.png)|*.png" };

            if (CurrentProject != null && CurrentProject.MapImageBytes != null && saveFileDialog.ShowDialog(Window.GetWindow(this)) == true)
            {
                // The stored bytes are written unchanged, so the file's format follows
                // MapImageBytes, not the chosen filter.
                File.WriteAllBytes(saveFileDialog.FileName, CurrentProject.MapImageBytes);
            }
        }

        /// <summary>Edits the project's position on the map; the map's picture becomes the location image when there is none.</summary>
        private void btnPosition_Click(object sender, RoutedEventArgs e)
        {
            ViewMap viewMap = new ViewMap(CurrentProject.GlobalPosition, false) { Owner = Window.GetWindow(this) };
            if (viewMap.ShowDialog() == true)
            {
                CurrentProject.GlobalPosition = viewMap.GlobalPosition;

                // A picture the user already chose is kept; the map image is used only when no
                // bytes are stored and the map offers a BitmapSource.
                if (CurrentProject.MapImageBytes == null && viewMap.ImageSource is BitmapSource)
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create((BitmapSource)viewMap.ImageSource));
                    MemoryStream stream = new MemoryStream();
                    encoder.Save(stream);
                    // The stream is rewound so the BitmapImage reads the PNG from its start.
                    stream.Position = 0;
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    // OnLoad makes the image decode all of its data at EndInit.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = stream;
                    image.EndInit();
                    CurrentProject.MapImage = image;
                    imgLocationImage.Source = image;
                    pnlMapImageAction.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            imgLocationImage.Source = null;
            // Hidden keeps the panel's layout space while hiding its actions.
            pnlMapImageAction.Visibility = System.Windows.Visibility.Hidden;
            CurrentProject.MapImage = null;
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The view is cleared first, so a project without an image, or no project at all,
            // shows nothing.
            imgLocationImage.Source = null;
            pnlMapImageAction.Visibility = System.Windows.Visibility.Hidden;

            if (CurrentProject == null || CurrentProject.MapImageBytes == null)
                return;

            try
            {
                var locationImage = CurrentProject.MapImage;
                imgLocationImage.Source = locationImage;
                pnlMapImageAction.Visibility = System.Windows.Visibility.Visible;
            }
            catch(Exception ex)
            {
                // If reading MapImage fails, the image stays empty and the panel stays hidden,
                // because its visibility is set only after a successful read.
                imgLocationImage.Source = null;
            }

        }
    }
}
