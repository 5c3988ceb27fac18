// Stand-in for the DevExpress WPF data grid (DevExpress.Xpf.Grid): grid control, views and columns as plain WPF controls.
// The grid shows its rows in a WPF DataGrid (its columns, or one per property) and reports the selection to its view.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DevExpress.Xpf.Grid
{
    public class GridColumn : FrameworkContentElement
    {
        public string FieldName { get; set; }

        /// <summary>
        /// VisibleIndex has no effect in this stub: OnApplyTemplate adds the columns in collection
        /// order, whereas DevExpress orders visible columns by VisibleIndex.
        /// </summary>
        public int VisibleIndex { get; set; }

        public object Header { get; set; }
    }

    public class GridColumnCollection : System.Collections.ObjectModel.ObservableCollection<GridColumn>
    {
    }

    public abstract class DataViewBase : Control
    {
        public DataControlBase DataControl { get; internal set; }

        /// <summary>
        /// FocusedRowHandle is a plain value here and is not tied to the DataGrid's current row; in
        /// DevExpress, setting it moves the focused row.
        /// </summary>
        public int FocusedRowHandle { get; set; }

        public void ScrollIntoView(object row)
        {
            DataControl?.ScrollIntoView(row);
        }

        /// <summary>Opens the editor of the focused cell.</summary>
        public virtual void ShowEditor()
        {
        }
    }

    public class GridSelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

    public class GridViewBase : DataViewBase
    {
        public GridControl Grid => DataControl as GridControl;

        public event GridSelectionChangedEventHandler SelectionChanged;

        protected void OnSelectionChanged() => SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());

        internal void RaiseSelectionChanged() => OnSelectionChanged();
    }

    public class TableView : GridViewBase
    {
    }

    public abstract class DataControlBase : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(DataControlBase), null);

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(DataControlBase), null);

        private DataViewBase view;

        static DataControlBase()
        {
            var grid = new FrameworkElementFactory(typeof(DataGrid), "PART_Grid");
            grid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { RelativeSource = RelativeSource.TemplatedParent });
            grid.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedItemProperty,
                new Binding(nameof(SelectedItem)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay });
            TemplateProperty.OverrideMetadata(typeof(DataControlBase), new FrameworkPropertyMetadata(new ControlTemplate(typeof(DataControlBase)) { VisualTree = grid }));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (!(GetTemplateChild("PART_Grid") is DataGrid grid))
                return;
            grid.AutoGenerateColumns = Columns.Count == 0;
            foreach (var column in Columns)
                grid.Columns.Add(new DataGridTextColumn { Header = column.Header ?? column.FieldName, Binding = new Binding(column.FieldName) });
            // A cell of a property without a setter is not edited.
            grid.BeginningEdit += (sender, args) => args.Cancel = args.Column is DataGridBoundColumn { Binding: Binding binding }
                && args.Row.Item.GetType().GetProperty(binding.Path.Path)?.CanWrite != true;
            grid.SelectionChanged += (sender, args) =>
            {
                if (args.OriginalSource != grid)
                    return;
                SelectedItems.Clear();
                foreach (var item in grid.SelectedItems)
                    SelectedItems.Add(item);
                (View as GridViewBase)?.RaiseSelectionChanged();
            };
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public DataViewBase View
        {
            get => view;
            set
            {
                view = value;
                if (view != null)
                    view.DataControl = this;
            }
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();

        public IList SelectedItems { get; set; } = new System.Collections.ObjectModel.ObservableCollection<object>();

        /// <summary>
        /// The body is empty here, so DataViewBase.ScrollIntoView does nothing either; DevExpress
        /// scrolls the row into view.
        /// </summary>
        public virtual void ScrollIntoView(object row)
        {
        }

        /// <summary>The row handle (here the position in ItemsSource) of the row, or -1.</summary>
        public int FindRow(object value)
        {
            var index = 0;
            foreach (var item in ItemsSource ?? new object[0])
            {
                if (Equals(item, value))
                    return index;
                index++;
            }
            return -1;
        }

        public void UnselectAll() => SelectedItems.Clear();

        /// <summary>
        /// The body is empty here; DevExpress re-reads the data source and redraws the rows.
        /// </summary>
        public virtual void RefreshData()
        {
        }
    }

    public class CustomColumnSortEventArgs : System.EventArgs
    {
        public GridColumn Column { get; set; }

        public object Value1 { get; set; }

        public object Value2 { get; set; }

        public int ListSourceRowIndex1 { get; set; }

        public int ListSourceRowIndex2 { get; set; }

        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }

        /// <summary>Negative, zero or positive, as in IComparer.</summary>
        public int Result { get; set; }

        public bool Handled { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class GridControl : DataControlBase
    {
        /// <summary>
        /// Nothing in this stub raises this event, because the inner DataGrid sorts on its own;
        /// DevExpress raises it for columns whose sort mode is Custom.
        /// </summary>
        public event CustomColumnSortEventHandler CustomColumnSort;

        /// <summary>Lets a sorting grid ask the handlers to compare two values.</summary>
        protected bool RaiseCustomColumnSort(CustomColumnSortEventArgs e)
        {
            CustomColumnSort?.Invoke(this, e);
            return e.Handled;
        }
    }
}
