/*
 * Extension methods for the toolkit DataGrid: one makes every column re-measure to fit its current
 * content, the other appends a text column bound to a property path.
 */
using Microsoft.Windows.Controls;
using DataGridColumn = System.Windows.Controls.DataGridColumn;
using DataGridLength = System.Windows.Controls.DataGridLength;

namespace GoldenLotto.Controls
{
    public static class helper
    {
        public static void AutoResizeColumnWidths(this DataGrid dataGrid)
        {
            foreach (DataGridColumn column in dataGrid.Columns)
            {
                // Zeroing first discards widths measured earlier, so the Auto pass below can
                // shrink columns as well as grow them.
                column.Width = 0;
            }

            foreach (DataGridColumn column in dataGrid.Columns)
            {
                column.Width = DataGridLength.Auto;
            }

            dataGrid.UpdateLayout();
        }

        public static void AddColumn(this DataGrid dataGrid, string header, string binding)
        {
            DataGridTextColumn column = new DataGridTextColumn();
            column.Header = header;
            column.Binding = new System.Windows.Data.Binding(binding);
            dataGrid.Columns.Add(column);
        }
    }
}
