using Microsoft.Windows.Controls;

namespace GoldenLotto.Controls
{
    public static class helper
    {
        public static void AutoResizeColumnWidths(this DataGrid dataGrid)
        {
            foreach (DataGridColumn column in dataGrid.Columns)
            {
                column.Width = 0;
            }

            foreach (DataGridColumn column in dataGrid.Columns)
            {
                column.Width = DataGridLength.Auto;
            }

            dataGrid.UpdateLayout();
        }
    }
}
