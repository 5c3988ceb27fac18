/*
 * Code-behind for the couples browse view: it loads its XAML, then wires the couples grid's custom
 * sort and selection events so the view model learns which couples are selected. Wiring is tried
 * right after loading. If the named grid can't be found yet, it is tried once more on Loaded.
 * _hooksAttached keeps the handlers from being added twice.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.People.ViewModels.Couples;

namespace MelbeVex.Ui.People.Views.Couples {
    /// <summary>
    /// Interaction logic for CoupleView.xaml
    /// </summary>
    public partial class CoupleView {
        private readonly bool _initialized;
        private bool _hooksAttached;

        public CoupleView() {
            if (!_initialized) {
                Application.LoadComponent(this, new Uri("/MelbeVex.Ui.People;component/Views/Couples/CoupleView.xaml", UriKind.Relative));
                _initialized = true;
            }
            // If the control doesn't exist yet, retry once loaded.
            AttachCouplesGridHandlers();
            // Loaded is subscribed only when the first attempt found no grid, so no retry is
            // queued once wiring has succeeded.
            if (!_hooksAttached) {
                Loaded += CoupleView_CompleteHookup;
            }
        }

        private void AttachCouplesGridHandlers()
        {
            if (_hooksAttached)
            {
                return;
            }

            var grid = FindName("DxCouplesBrowseGrid") as GridControl;
            // Returning here leaves _hooksAttached false, so the Loaded retry can still wire the
            // grid.
            if (grid == null)
            {
                return;
            }

            grid.CustomColumnSort += Couples_OnCustomColumnSort;
            if (grid.View is TableView tv)
            {
                tv.SelectionChanged += CouplesTableView_OnSelectionChanged;
            }
            _hooksAttached = true;
        }

        private static void Couples_OnCustomColumnSort(object sender, CustomColumnSortEventArgs e) {
            // Only FederationId gets the shared string comparison. For other columns Handled stays
            // false and the grid sorts them its own way.
            if (!string.Equals(e.Column.FieldName, "FederationId")) return;

            // Get the values to compare
            var value1 = (string)e.Value1;
            var value2 = (string)e.Value2;

            e.Handled = true;

            e.Result = DataGridExtensions.CustomStringSort(value1, value2);
        }

        private void CouplesTableView_OnSelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            if (!(sender is TableView tableView))
            {
                return;
            }

            var gridControl = tableView.Grid;
            // OfType drops any selected row that isn't a CoupleWrapper, so the view model receives
            // only couples, possibly an empty list.
            var selectedCouples = gridControl.SelectedItems.OfType<CoupleWrapper>().ToList();
            var viewModel = DataContext as CoupleViewModel;
            viewModel?.UpdateCouplesGridSelection(selectedCouples);
        }

        private void CoupleView_CompleteHookup(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first makes this a one-time retry even if Loaded is raised again
            // later.
            Loaded -= CoupleView_CompleteHookup;
            AttachCouplesGridHandlers();
        }
    }
}
