/*
 * Row and column index pair that locates one grid cell.
 */
namespace CPEditor.DataTypes
{
    public class SelectedCell
    {
        public int RowIndex { get; set; }
        public int ColIndex { get; set; }
    }
}
