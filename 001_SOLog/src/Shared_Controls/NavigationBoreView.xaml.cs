using LanreZo.View.Shared;
using IxvoLia.Model;
using SOLog.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.View.Shared
{
    public partial class NavigationBoreView : UserControl
    {
        public String ModelTag { get; set; }
        public event BoreNavigationEventHandler BoreChanged;

        private bool showAllItem = true;
        public bool ShowAllItem
        {
            get { return showAllItem; }
            set { showAllItem = value; }
        }

        public NavigationBoreView()
        {
            InitializeComponent();
            if (this.DataContext == null)
                this.DataContext = new NavigationBoreViewModel();

            ((ViewModelBase)this.DataContext).PropertyChanged += OnModelPropertyChanged;
        }
        private Project Project
        {
            get { return ViewModel.SelectedProject; }
        }
        void OnModelPropertyChanged(Object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("SelectedProject"))
            {
                ViewModel.SelectedProject = (this.DataContext as NavigationBoreViewModel).SelectedProject;
                this.ViewModel.SelectItemsSource();
                cmbBoreList.ItemsSource = ViewModel.VisitedBores;
            }
        }

        private void BoreSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.SelectedBore = (Bore)cmbBoreList.SelectedItem;
            ViewModel.SelectItemsSource();
            cmbBoreList.ItemsSource = ViewModel.VisitedBores;
        }

        public Bore SelectedBore
        {
            get
            {
                return (Bore)cmbBoreList.SelectedItem;
            }
            set
            {
                cmbBoreList.SelectedItem = value;
            }
        }

        void NavPrev_Click(Object sender, RoutedEventArgs e)
        {
            int index;
            index = ViewModel.VisitedBores.IndexOf(ViewModel.SelectedBore) - 1;

            if (ViewModel.VisitedBores != null && ViewModel.VisitedBores.Count > 0 && index < ViewModel.VisitedBores.Count && index >= 0)
            {
                NavigateToBore(ViewModel.VisitedBores[index] as Bore);
            }
        }
        public void NavigateToBore(Bore destinationBre)
        {
            if (destinationBre != null)
            cmbBoreList.SelectedItem = destinationBre;
        }

        void OnVisibilityChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue.Equals(Visibility.Visible))
            {
                if (cmbBoreList != null)
                {
                    cmbBoreList.ItemsSource = ViewModel.VisitedBores;
                    ViewModel.SelectItemsSource();
                }
            }
        }
    }
    /// <summary>
    /// Event args for events triggered by <see cref="NavigationBoreView"/>
    /// </summary>
    public class BoreNavigationEventArgs : EventArgs
    {
        /// <summary>Gets the currently selected <see cref="Bore"/></summary>
        internal Bore SelectedBore;
    }
}
