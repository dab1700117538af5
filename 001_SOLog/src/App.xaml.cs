/*
 * Registers the code-page encodings with .NET's encoding system, then creates the ViewMaster
 * window, makes it the main window and shows it. Project reads ProjectManager's active project.
 */
using System.Windows;
using IxvoLia.Model;
using IxvoLia.View;

namespace IxvoLia
{
    public partial class App : Application
    {
        /// <summary>
        /// The active project (held by the ProjectManager).
        /// </summary>
        public Project Project
        {
            get { return ProjectManager.ActiveProject; }
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            ViewMaster viewMaster = new ViewMaster();
            MainWindow = viewMaster;
            viewMaster.Show();
        }
    }
}
