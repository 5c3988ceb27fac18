using System;
using System.Data;
using System.Windows.Controls;

namespace CPEditor.Static
{
    public static class DataGridHelper
    {
        /// <summary>
        /// Index of the cell's row in its section table. The grids show the table's default view
        /// unsorted, so this is also the grid row. Throws for an item that is no table row.
        /// </summary>
        public static int GetRowIndex(DataGridCellInfo cell)
        {
            DataRowView rowView = cell.Item as DataRowView;
            if (rowView == null)
                throw new ArgumentException("The cell does not belong to a table row.");
            return rowView.Row.Table.Rows.IndexOf(rowView.Row);
        }

        /// <summary>
        /// Selects the cell at row and column index; indices outside the grid are ignored. Without
        /// addToSelection the earlier selection is cleared first.
        /// </summary>
        public static void SelectCellByIndex(DataGrid grid, int rowIndex, int colIndex, bool addToSelection)
        {
            if (!addToSelection)
                grid.SelectedCells.Clear();
            if (rowIndex < 0 || rowIndex >= grid.Items.Count || colIndex < 0 || colIndex >= grid.Columns.Count)
                return;
            DataGridCellInfo cell = new DataGridCellInfo(grid.Items[rowIndex], grid.Columns[colIndex]);
            grid.SelectedCells.Add(cell);
            grid.CurrentCell = cell;
        }
    }
}
