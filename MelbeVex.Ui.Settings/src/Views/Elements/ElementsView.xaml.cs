/*
 * Code-behind for the elements grid. It loads its XAML by pack URI and attaches a selection
 * handler to the grid's table view, retrying on Loaded if the grid is not yet reachable. It then
 * hands each new selection to the ElementsViewModel.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using MelbeVex.Ui.Settings.ViewModels.Elements;

namespace MelbeVex.Ui.Settings.Views.Elements
{
    public partial class ElementsView : UserControl
    {
        private bool _initialized;
        private bool _hooksAttached;

        public ElementsView()
        {
            if (!_initialized)
            {
                // LoadComponent builds the named XAML content into this instance, which the
                // FindName lookup below relies on.
                Application.LoadComponent(this, new Uri("/MelbeVex.Ui.Settings;component/Views/Elements/ElementsView.xaml", UriKind.Relative));
                _initialized = true;
            }

            // Try to hook now, but if we're not ready, try again on Loaded
            AttachElementsGridHandlers();
            if (!_hooksAttached)
            {
                Loaded += ElementsView_CompleteHookup;
            }
        }

        private void ElementsView_CompleteHookup(object sender, RoutedEventArgs e)
        {
            // We no longer need to stay subscribed
            Loaded -= ElementsView_CompleteHookup;
            AttachElementsGridHandlers();
        }

        private void AttachElementsGridHandlers()
        {
            // The flag keeps a second call from subscribing twice, which would report each
            // selection change twice.
            if (_hooksAttached) return;

            // Defensive: FindName may return null (e.g. name not in scope)
            if (FindName("ElementsDataGrid") is GridControl grid &&
                grid.View is TableView tableView)
            {
                tableView.SelectionChanged += ElementsTableView_OnSelectionChanged;
                _hooksAttached = true;
            }
        }

        private void ElementsTableView_OnSelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            if (!(sender is TableView tableView)) return;
            var grid = tableView.Grid;
            if (!(DataContext is ElementsViewModel vm)) return;

            // The whole current selection is sent, not just the change; rows that are not
            // ElementWrapper are dropped.
            var selectedItems = grid.SelectedItems.OfType<ElementWrapper>().ToList();
            vm.UpdateElementsGridSelection(selectedItems);
        }
    }
}
