/*
 * Attached Enable property that takes over mouse selection on a WPF DataGrid whose SelectionUnit
 * is FullRow. Enabling hooks PreviewMouseDown. The handler finds the DataGridRow under the pointer
 * and passes it to SelectSingleOrMultipleRows, which reproduces single click, Ctrl+click toggle
 * and Shift+click range selection by setting row IsSelected and the grid's SelectedItem directly.
 * For ranges, SelectRow marks every row between two indexes.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelbeVex.Ui.Infrastructure.Common
{
    public class SelectFullDataGridRowBehavior
    {
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(SelectFullDataGridRowBehavior),
                new PropertyMetadata(false, OnEnableChanged));

        public static bool GetEnable(DependencyObject element)
        {
            return (bool)element.GetValue(EnableProperty);
        }

        public static void SetEnable(DependencyObject element, bool value)
        {
            element.SetValue(EnableProperty, value);
        }

        private static void GridOnPreviewMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            var grid = sender as DataGrid;

            // Grids using cell or mixed selection keep their built-in behaviour because the
            // handler returns before touching selection.
            if (grid != null && grid.SelectionUnit != DataGridSelectionUnit.FullRow)
            {
                return;
            }

            // Walks up from the clicked element to its containing row; clicks on column headers or
            // empty grid space have no row and are ignored.
            var row = WpfCommon.GetVisualAncestor<DataGridRow>((UIElement)mouseButtonEventArgs.OriginalSource);

            if (row == null)
            {
                return;
            }

            var currentRow = (DataGridRow)row;

            SelectSingleOrMultipleRows(mouseButtonEventArgs, grid, currentRow);
        }

        private static void OnEnableChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var grid = sender as DataGrid;
            var isEnabled = (bool)args.NewValue;

            if (grid == null)
            {
                return;
            }

            // Turning Enable off removes the same static handler that turning it on added.
            if (isEnabled)
            {
                grid.PreviewMouseDown += GridOnPreviewMouseDown;
            }
            else
            {
                grid.PreviewMouseDown -= GridOnPreviewMouseDown;
            }
        }

        /// <summary>
        /// Selects every row from startIndex to endIndex inclusive, in item order; e.g. indexes 2
        /// and 5 select rows 2, 3, 4 and 5. Rows already selected stay selected and nothing is
        /// deselected.
        /// </summary>
        private static void SelectRow(ItemsControl grid, int startIndex, int endIndex)
        {
            for (var i = startIndex; i <= endIndex; i++)
            {
                var item = grid.Items.GetItemAt(i);
                var row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(item);

                if (!row.IsSelected)
                {
                    row.IsSelected = true;
                }
            }
        }

        private static void SelectSingleOrMultipleRows(RoutedEventArgs mouseButtonEventArgs, DataGrid grid,
            DataGridRow row)
        {
            //Handle ctrlDown + Click that selects multiple rows
            var isCtrlDown = (Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) > 0;

            //Handle Click single full row selection
            if (grid != null && grid.SelectionMode == DataGridSelectionMode.Single)
            {
                // Clearing SelectedItem first drops the current selection, so the clicked row ends
                // up the only one selected.
                grid.SelectedItem = null;
                row.IsSelected = true;
            }

            //Handle multiple row selection when Ctrl is pressed
            else if (isCtrlDown)
            {
                // Ctrl+click flips the clicked row, so it joins or leaves the existing selection
                // without disturbing the others.
                row.IsSelected = !row.IsSelected;

                if (WpfCommon.GetVisualAncestor<DataGridCell>((UIElement)mouseButtonEventArgs.OriginalSource) != null)
                {
                    // Marking the event handled on a cell keeps the grid's own mouse handling from
                    // also processing this click and overriding the toggle.
                    mouseButtonEventArgs.Handled = true;
                }
            }
            else
            {
                // Only the left Shift key is checked here, as only the left Ctrl key is checked
                // above.
                var isShiftDown = (Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) > 0;

                if (isShiftDown && grid != null)
                {
                    // The grid's SelectedItem is the anchor of the range; if its row container
                    // cannot be found, the click changes nothing.
                    var previousRowRaw = grid.SelectedItem;
                    var previousRow = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(previousRowRaw);

                    if (previousRow == null)
                    {
                        return;
                    }

                    // The smaller index goes first so SelectRow always loops upward; e.g. anchor
                    // row 7 and clicked row 3 select rows 3 through 7.
                    if (previousRow.GetIndex() < row.GetIndex())
                    {
                        SelectRow(grid, previousRow.GetIndex(), row.GetIndex());
                    }
                    else
                    {
                        SelectRow(grid, row.GetIndex(), previousRow.GetIndex());
                    }
                }
                else
                {
                    if (grid == null)
                    {
                        return;
                    }

                    // A plain click behaves like single-selection mode: clear, then select only
                    // the clicked row.
                    grid.SelectedItem = null;
                    row.IsSelected = true;
                }
            }
        }
    }
}
