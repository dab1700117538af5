/*
 * Tracks which bore the user has picked in the project's bore grid and exposes it through the
 * read-only SelectedBore property, which is updated by cell selection changes and by right-clicks.
 * NavigateToBore and FocusBore select a bore's row from code and scroll it into view. The up and
 * down buttons reorder the project's Bores list, and rows added in the grid start with a suggested
 * name.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using IxvoLia.Model;
using IxvoLia.Shared;
using System.Windows.Threading;
using IxvoLia.View.Shared;

namespace IxvoLia.View.LogProject
{
    /// <summary>
    /// Interaction logic for ViewProjectBores.xaml
    /// </summary>
    public partial class ViewProjectBores : UserControl
    {

        /// <summary>
        /// Outside code can read or bind this value, but only this control sets it, through the
        /// private setter and SelectedBorePropertyKey.
        /// </summary>
        public IxvoLia.Model.Bore SelectedBore
        {
            get { return (IxvoLia.Model.Bore)GetValue(SelectedBoreProperty); }
            private set { SetValue(SelectedBorePropertyKey, value); }
        }

        private static readonly DependencyPropertyKey SelectedBorePropertyKey = 
            DependencyProperty.RegisterReadOnly("SelectedBore", typeof(IxvoLia.Model.Bore), typeof(ViewProjectBores), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SelectedBoreProperty = SelectedBorePropertyKey.DependencyProperty;


        public ViewProjectBores()
        {
            InitializeComponent();
        }

        private IxvoLia.Model.Project CurrentProject
        {
            get { return DataContext as IxvoLia.Model.Project; }
        }

        #region Data Grid Events

        /// <summary>
        /// No added cells clears the selection. Otherwise the loop overwrites SelectedBore for each
        /// cell, so the item of the last added cell wins, and a non-Bore item leaves null.
        /// </summary>
        private void dgBoreList_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            if (e.AddedCells.Count == 0)
            {
                SelectedBore = null;
                return;
            }

            foreach (var cellItem in e.AddedCells)
            {
                SelectedBore = cellItem.Item as IxvoLia.Model.Bore;
            }
        }

        private void dgBoreList_KeyboardFocusChanged(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        private void dgBoreList_PreviewMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The arrow cursor is forced during the hit test and released on both exit paths.
            Mouse.OverrideCursor = Cursors.Arrow;

            System.Windows.Point mousePosition = e.GetPosition(dgBoreList);

            DataGridHitTestResult hitTestResult = DataGridHitTestResult.HitTest(dgBoreList, mousePosition);

            IxvoLia.Model.Bore boreTarget = hitTestResult.cellTarget.Item as IxvoLia.Model.Bore;
            // SelectedBore changes only when the click lands on a row whose item is a Bore; clicks
            // on empty space keep the previous selection.
            if(hitTestResult.foundedRowInfo == null || boreTarget == null)
            {
                Mouse.OverrideCursor = null;
                return;
            }

            SelectedBore = boreTarget;

            Mouse.OverrideCursor = null;
        }
        #endregion

        /// <summary>
        /// FocusBore already scrolls the row into view; the extra scroll passes select=false, so
        /// the selection FocusBore made stays as it is.
        /// </summary>
        public void NavigateToBore(Bore destinationBre)
        {
            FocusBore(destinationBre);
            ScrollBoreToViewPort(destinationBre, false);
        }

        /// <summary>
        /// With no argument, the bore of the grid's current cell is used. Returns false when
        /// neither gives a Bore, so callers can fall back to another view.
        /// </summary>
        internal bool FocusBore(Bore readFocusBore = null)
        {
            DataGridCellInfo selectedCell = default(DataGridCellInfo);
            if(readFocusBore == null)
                readFocusBore = dgBoreList.CurrentCell.Item as Bore;
            
            if (readFocusBore == null)
                return false;

            if (dgBoreList.SelectedItem != null)
            {
                dgBoreList.SelectedItem = null;
                dgBoreList.SelectedCells.Clear();
            }

            // Scrolling and UpdateLayout come before ContainerFromItem so the row's container
            // exists when it is looked up.
            ScrollBoreToViewPort(readFocusBore, false);
            dgBoreList.UpdateLayout();
            DataGridRow selectedRow = (DataGridRow)dgBoreList.ItemContainerGenerator.ContainerFromItem(readFocusBore);
            // The selected cell is the one in column BoreColumns.Index of the bore's row.
            selectedCell = new DataGridCellInfo(selectedRow.GetCell(BoreColumns.Index));
            dgBoreList.SelectedItem = readFocusBore;
            
            dgBoreList.SelectedCells.Add(selectedCell);
            return true;
        }

        private void btnNavigationUp_Click(object sender, RoutedEventArgs e)
        {
            IxvoLia.Model.Bore selectedBore = null;

            
            if(dgBoreList.CurrentItem is IxvoLia.Model.Bore)
            {
                // The bore is looked up in the project by Name, so with duplicate names the match
                // is whichever one Find returns. If the current item is not a Bore, null is passed
                // on.
                selectedBore = CurrentProject.Bores.Find((b) => b.Name.Equals((dgBoreList.CurrentItem as IxvoLia.Model.Bore).Name));
            }
                
            CurrentProject.Bores.MoveItemUp(selectedBore);
        }


        private void btnNavigationDown_Click(object sender, RoutedEventArgs e)
        {
            IxvoLia.Model.Bore selectedBore = null;
            if(dgBoreList.CurrentItem is IxvoLia.Model.Bore)
            {
                selectedBore = CurrentProject.Bores.Find((b) => b.Name.Equals((dgBoreList.CurrentItem as IxvoLia.Model.Bore).Name));
            }

            CurrentProject.Bores.MoveItemDown(selectedBore);
        }

        /// <summary>Brings the bore's row into view, and selects it when asked.</summary>
        void ScrollBoreToViewPort(Bore bore, bool select)
        {
            dgBoreList.ScrollIntoView(bore);
            if (select)
                dgBoreList.SelectedItem = bore;
        }

        private void dgBoreList_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            // Each new grid row starts with a name suggested for a machine-excavated bore and is
            // marked for export.
            e.NewItem = new Bore { Name = CurrentProject.BoreNameSuggestion(BoreTechniques.MachineExcavated), Export = true };
        }
    }
}
