using System.Windows;
using System.Windows.Controls;

namespace IxvoLia.Shared
{
    public static class ExtensionMethodDataGrid
    {
        public static TContainer GetContainerFromIndex<TContainer>(this ItemsControl itemsControl, int index)
    where TContainer : DependencyObject { return null; }

        public static DataGridRow GetEditingRow(this DataGrid dataGrid) { return null; }

    }
    }
