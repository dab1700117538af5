/*
 * Finds the row and cell of a DataGrid under a point by hit-testing the visual tree and walking up
 * the parents of the element that was hit.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace IxvoLia
{
    /// <summary>
    /// The row and the cell of a data grid under a point.
    /// </summary>
    public class DataGridHitTestResult
    {
        public DataGridRow foundedRowInfo;
        public DataGridCellInfo cellTarget;

        public static DataGridHitTestResult HitTest(DataGrid dataGrid, Point point)
        {
            DataGridHitTestResult result = new DataGridHitTestResult();
            HitTestResult hit = VisualTreeHelper.HitTest(dataGrid, point);
            DependencyObject element = hit == null ? null : hit.VisualHit;

            // The walk stops at the first DataGridRow or at the root. A cell met on the way is
            // kept; if the hit is on nothing, both fields keep their defaults and foundedRowInfo
            // is null.
            while (element != null && !(element is DataGridRow))
            {
                if (element is DataGridCell)
                    result.cellTarget = new DataGridCellInfo((DataGridCell)element);
                element = VisualTreeHelper.GetParent(element);
            }

            result.foundedRowInfo = element as DataGridRow;
            return result;
        }
    }
}
