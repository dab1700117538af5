/*
 * A WPF user control for choosing a bore from a combo box and stepping to the previous or next
 * bore in the view model's VisitedBores list. When the selection changes, the bore is copied into
 * the view model, the list is refreshed, the prev/next tooltips are updated and BoreChanged is
 * raised with the bore and project. The prev/next buttons, name lookups and NavigateToBore all act
 * only by setting the combo box's SelectedItem, which BoreSelectionChanged then reads. A
 * SelectedProject change on the view model reloads the list.
 */
using IxvoLia.Model;
using IxvoLia.Shared;
using SOLog.ViewModel;
using System;
using System.Linq;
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
            // A view model is created only when none was supplied; the cast below requires the
            // DataContext to derive from BaseModel.
            if (this.DataContext == null)
                this.DataContext = new NavigationBoreViewModel();

            ((BaseModel)this.DataContext).PropertyChanged += OnModelPropertyChanged;
        }
        public NavigationBoreViewModel ViewModel
        {
            get { return DataContext as NavigationBoreViewModel; }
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
                // Rebuilds VisitedBores for the new project before rebinding the combo box to it.
                this.ViewModel.SelectItemsSource();
                cmbBoreList.ItemsSource = ViewModel.VisitedBores;
            }
        }

        private void BoreSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty selection makes SelectedBore null, and listeners still receive that null
            // bore.
            ViewModel.SelectedBore = (Bore)cmbBoreList.SelectedItem;
            ViewModel.SelectItemsSource();
            cmbBoreList.ItemsSource = ViewModel.VisitedBores;
            setNavigationLabels(ViewModel.SelectedBore);

            if (BoreChanged != null)
            {
                BoreChanged(this, new BoreNavigationEventArgs { SelectedBore = ViewModel.SelectedBore, Project = Project, PropertyChanged = true });
            }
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
            // With the selected bore at index 3 this gives 2; a bore missing from the list gives
            // -1 - 1 = -2, which the range check rejects.
            index = ViewModel.VisitedBores == null ? -1 : ViewModel.VisitedBores.IndexOf(ViewModel.SelectedBore) - 1;

            if (ViewModel.VisitedBores != null && ViewModel.VisitedBores.Count > 0 && index < ViewModel.VisitedBores.Count && index >= 0)
            {
                NavigateToBore(ViewModel.VisitedBores[index]);
            }
        }
        void NavNext_Click(Object sender, RoutedEventArgs e)
        {
            // A selected bore missing from the list gives -1 + 1 = 0, so Next jumps to the first
            // bore; a null list gives -1, which fails the first test before Count is read.
            int index = ViewModel.VisitedBores == null ? -1 : ViewModel.VisitedBores.IndexOf(ViewModel.SelectedBore) + 1;

            if (index >= 0 && index < ViewModel.VisitedBores.Count)
            {
                NavigateToBore(ViewModel.VisitedBores[index]);
            }
        }

        public void NavigateToBore(Bore destinationBre)
        {
            // A null destination, such as a failed name lookup, leaves the current selection
            // unchanged.
            if (destinationBre != null)
            cmbBoreList.SelectedItem = destinationBre;
        }

        /// <summary>Shows the names of the bores before and after the given one on the previous/next buttons.</summary>
        public void setNavigationLabels(Bore bore)
        {
            // With bores A, B and C, passing B gives index 1, so Prev shows A and Next shows C;
            // passing C gives index 2, so Next shows nothing because 2 is not less than 2.
            int index = ViewModel.VisitedBores == null || bore == null ? -1 : ViewModel.VisitedBores.IndexOf(bore);
            btnPrev.ToolTip = index > 0 ? ViewModel.VisitedBores[index - 1].Name : null;
            btnNext.ToolTip = index >= 0 && index < ViewModel.VisitedBores.Count - 1 ? ViewModel.VisitedBores[index + 1].Name : null;
        }

        public void BoreNavigationHandler(string boreName)
        {
            if (ViewModel.VisitedBores != null)
            {
                // Picks the first bore whose name matches exactly; no match yields null, which
                // NavigateToBore ignores.
                NavigateToBore(ViewModel.VisitedBores.FirstOrDefault(c => c.Name == boreName));
            }
        }

        /// <summary>Shows the project's SPT/DP choice beside the bore.</summary>
        public void UpdateBoreTechnique(PenetrationTestType penetrationTestType)
        {
            lblBoreTechnique.Content = penetrationTestType.ToString();
        }

        void OnVisibilityChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            // NewValue is a boxed bool, so this branch runs only when the control becomes visible.
            if (e.NewValue.Equals(true))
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

        /// <summary>
        /// Read-only public access to the internally set bore field.
        /// </summary>
        public Bore Bore
        {
            get { return SelectedBore; }
        }

        public Project Project { get; internal set; }

        /// <summary>True when the selected bore changed.</summary>
        public bool PropertyChanged { get; internal set; }
    }
}
