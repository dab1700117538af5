using System;
using IxvoLia.Model;

namespace IxvoLia
{
    /// <summary>
    /// What the main window works on: the active project and the test whose view is shown.
    /// </summary>
    public static class MainModel
    {
        public static Project Project
        {
            get { return ProjectManager.ActiveProject; }
        }

        public static SelectedTest SelectedTest { get; set; }
    }

    /// <summary>
    /// The test shown; its view model is dropped when units or language change, so the view builds a new one.
    /// </summary>
    public class SelectedTest
    {
        public IDisposable ViewModel { get; set; }
    }
}
