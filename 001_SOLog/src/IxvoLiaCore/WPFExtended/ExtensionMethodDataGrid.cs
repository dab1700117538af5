/*
 * Locates WPF DataGrid parts in the visual tree. GetCell finds the row's first
 * DataGridCellsPresenter by depth-first search and asks its generator for the cell at the column
 * index; the other two helpers return null as written.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace IxvoLia.Shared
{
    public static class ExtensionMethodDataGrid
    {
        public static TContainer GetContainerFromIndex<TContainer>(this ItemsControl itemsControl, int index)
    where TContainer : DependencyObject { return null; }

        public static DataGridRow GetEditingRow(this DataGrid dataGrid) { return null; }

        /// <summary>The cell of the row in the given column (null while the row is not drawn).</summary>
        public static DataGridCell GetCell(this DataGridRow row, int column)
        {
            DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
            // A row not yet templated has no presenter, and a cell not yet generated has no
            // container, so both cases return null.
            return presenter == null ? null : (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(column);
        }

        static T GetVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // Each child's subtree is searched before its next sibling, so the first match in
                // depth-first order is returned.
                T found = child as T ?? GetVisualChild<T>(child);
                if (found != null)
                    return found;
            }
            return null;
        }

    }
    }
