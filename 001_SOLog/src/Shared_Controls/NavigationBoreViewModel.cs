/*
 * Holds the project whose bores the navigation lists, following ProjectManager's active project,
 * and exposes that project's BoreList as VisitedBores.
 */
using System.Collections.ObjectModel;
using IxvoLia;
using IxvoLia.Model;

namespace SOLog.ViewModel
{
    /// <summary>
    /// The bores of the active project that the bore navigation offers, and the selected one.
    /// </summary>
    public class NavigationBoreViewModel : BaseModel
    {
        private Project _selectedProject;

        public NavigationBoreViewModel()
        {
            _selectedProject = ProjectManager.ActiveProject;
            SelectItemsSource();
            // A project change only updates SelectedProject; VisitedBores keeps the old list until
            // SelectItemsSource runs again.
            ProjectManager.ActiveProjectChanged += (s, e) => SelectedProject = ProjectManager.ActiveProject;
        }

        public Project SelectedProject
        {
            get { return _selectedProject; }
            set
            {
                if (_selectedProject != value)
                {
                    _selectedProject = value;
                    OnPropertyChanged("SelectedProject");
                }
            }
        }

        public Bore SelectedBore { get; set; }

        public ObservableCollection<Bore> VisitedBores { get; private set; }

        public void SelectItemsSource()
        {
            // A null project gives a null list. The list is the project's own collection, not a
            // copy, and replacing it raises no change notification.
            VisitedBores = SelectedProject == null ? null : SelectedProject.BoreList;
        }
    }
}
