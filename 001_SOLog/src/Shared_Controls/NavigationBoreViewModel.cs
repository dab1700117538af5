using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using IxvoLia;
using IxvoLia.Model;

namespace SOLog.ViewModel
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// The bores of the active project that the bore navigation offers, and the selected one.
    /// </summary>
    public class NavigationBoreViewModel : ViewModelBase
    {
        private Project _selectedProject;

        public NavigationBoreViewModel()
        {
            _selectedProject = ProjectManager.ActiveProject;
            SelectItemsSource();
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
            VisitedBores = SelectedProject == null ? null : SelectedProject.BoreList;
        }
    }
}
