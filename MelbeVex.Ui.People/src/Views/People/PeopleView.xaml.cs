/*
 * Code-behind for the people browse view: after loading its XAML, it hooks the people grid's
 * column sort and selection change so the view model is told which people are selected. Hookup
 * runs in the constructor. If the grid named DxPeopleBrowseGrid isn't found then, one retry runs
 * when the view first raises Loaded. _hooksAttached stops the handlers from being subscribed
 * twice, which would make each event run them twice.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.People.ViewModels.People;

namespace MelbeVex.Ui.People.Views.People {
    /// <summary>
    /// Interaction logic for PeopleView.xaml
    /// </summary>
    public partial class PeopleView {
        private readonly bool _initialized;
        private bool _hooksAttached;

        public PeopleView() {
            if (!_initialized) {
                Application.LoadComponent(this, new Uri("/MelbeVex.Ui.People;component/Views/People/PeopleView.xaml", UriKind.Relative));
                _initialized = true;
            }
            // If the control doesn't exist yet, retry once loaded.
            AttachPeopleGridHandlers();
            // A retry is queued only when the constructor's attempt did not find the grid.
            if (!_hooksAttached) {
                Loaded += PeopleView_CompleteHookup;
            }
        }

        private void AttachPeopleGridHandlers()
        {
            if (_hooksAttached)
            {
                return;
            }

            var grid = FindName("DxPeopleBrowseGrid") as GridControl;
            if (grid == null)
            {
                return;
            }

            grid.CustomColumnSort += PeopleGrid_OnCustomColumnSort;
            if (grid.View is TableView tv)
            {
                tv.SelectionChanged += PeopleBrowseTableView_OnSelectionChanged;
            }
            _hooksAttached = true;
        }

        private void PeopleBrowseTableView_OnSelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            if (!(sender is TableView tableView))
            {
                return;
            }

            var gridControl = tableView.Grid;
            // Rows that aren't PersonWrapper are filtered out. With nothing selected, the view
            // model gets an empty list.
            var selectedPeople = gridControl.SelectedItems.OfType<PersonWrapper>().ToList();
            var viewModel = DataContext as PeopleViewModel;
            // If DataContext isn't a PeopleViewModel, the selection change is ignored.
            viewModel?.UpdatePeopleGridSelection(selectedPeople);
        }


        private static void PeopleGrid_OnCustomColumnSort(object sender, CustomColumnSortEventArgs e) {
            // FederationId and AccreditationId are the only columns given the shared string
            // comparison. Any other column keeps the grid's built-in sort because Handled remains
            // false.
            if (!string.Equals(e.Column.FieldName, "FederationId") && !string.Equals(e.Column.FieldName, "AccreditationId")) return;

            // Get the values to compare
            var value1 = (string)e.Value1;
            var value2 = (string)e.Value2;

            // Handled makes the grid use Result in place of its own comparison of the two values.
            e.Handled = true;

            e.Result = DataGridExtensions.CustomStringSort(value1, value2);
        }

        private void PeopleView_CompleteHookup(object sender, RoutedEventArgs e)
        {
            // Detaching before retrying makes this run at most once per view instance.
            Loaded -= PeopleView_CompleteHookup;
            AttachPeopleGridHandlers();
        }
    }
}
