/*
 * Shows one section of the open document, a DataTable held in ViewModel.CpDocument.Sections, as an
 * editable WPF DataGrid, and carries out the cell, record and column edits offered by its context
 * menu and shortcuts. Each edit changes the DataTable directly, then calls GenerateTable, which
 * builds a brand-new DataGrid and raises GridChanged so the host can show it. Column names are
 * stored in the table with each underscore doubled, and blank names get a "##EMPTY##" placeholder
 * that shows as an empty header. The ';'-separated entry in DocumentHead.Definitions for the table
 * is kept in step with the column list. Settings and ViewModel must be assigned before
 * CurentDisplayedSection, because setting that property builds the first grid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using CPEditor.ClipboardObjects;
using CPEditor.DataTypes;
using CPEditor.EditorSettings;
using CPEditor.Interfaces;
using CPEditor.Static;
using CPEditor.ViewModels;
using CPEditor.Views;

namespace CPEditor.UIElementGenerator
{
    /// <summary>
    /// Serves as the ISectionDataGridGenerator for sections. All of its state lives in one
    /// instance, and the last built grid is exposed through TableGrid.
    /// </summary>
    public class DefaultDataGrid : ISectionDataGridGenerator
    {
        /// <summary>
        /// Raised after every rebuild, with this generator as the argument. Each rebuild replaces
        /// TableGrid with a new control, so subscribers must read TableGrid again to show the new
        /// one.
        /// </summary>
        public event Action<object> GridChanged;
        private Settings _settings;
        private ContextMenu _tableContextMenu;
        /// <summary>
        /// Holds the cell text captured when an edit starts. grid_CellEditEnding compares the
        /// edited text against it. Copy and cut also overwrite it with the last value they read.
        /// </summary>
        private string _currentCellText;
        private string _currentDisplayedSection;
        /// <summary>
        /// True while Ctrl is held down in the grid. ColumnHeaderClick then adds columns to the
        /// existing selection instead of replacing it.
        /// </summary>
        private bool _multiSelectColumns;
        private FileViewModel _model;
        public Settings Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }
        /// <summary>
        /// Supplies the document and the selected list item. The menu handlers find their table
        /// through SelectedListItem.Content, not through CurentDisplayedSection, so both must name
        /// the same section for edits to land in the table on screen.
        /// </summary>
        public FileViewModel ViewModel
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
            }
        }
        /// <summary>
        /// Setting this builds a grid for the named section right away, which reads
        /// ViewModel.CpDocument.
        /// </summary>
        public string CurentDisplayedSection
        {
            get
            {
                return _currentDisplayedSection;
            }
            set
            {
                _currentDisplayedSection = value;
                OnCurrentDisplayedSectionChanged();
            }
        }
        /// <summary>
        /// Stays null until the first section is shown. After that, every GenerateTable call
        /// replaces it.
        /// </summary>
        public DataGrid TableGrid {
            get; private set;
        }
        /// <summary>
        /// The context menu is built once here and shared by every grid this instance creates
        /// later.
        /// </summary>
        public DefaultDataGrid()
        {
            CreateTableContextMenu();
        }
        /// <summary>
        /// Uses the configured table style when there is one. Otherwise it falls back to a 12-point
        /// font.
        /// </summary>
        private Table CreateStyle()
        {
            if (_settings.StyleSettings != null &&
                _settings.StyleSettings.Table != null)
            {
                return _settings.StyleSettings.Table;
            }
            else
            {
                var ts = new Table();
                ts.FontSize = 12;
                return ts;
            }
        }
        /// <summary>
        /// Falls back to a header style with a dark grey (75,75,75) background, white text and
        /// border, and a bold 12-point font.
        /// </summary>
        private TableHead CreateHeaderStyle()
        {
            if (_settings.StyleSettings != null &&
                _settings.StyleSettings.TableHead != null)
            {
                return _settings.StyleSettings.TableHead;
            }
            else
            {
                var thd = new TableHead();
                thd.BackgroundRed = 75;
                thd.BackgroundGreen = 75;
                thd.BackgroundBlue = 75;
                thd.FontRed = 255;
                thd.FontGreen = 255;
                thd.FontBlue = 255;
                thd.BorderRed = 255;
                thd.BorderGreen = 255;
                thd.BorderBlue = 255;
                thd.BorderThickness = .5;
                thd.Padding = 1.5;
                thd.FontWeight = "Bold";
                thd.FontSize = 12;
                return thd;
            }
        }
        /// <summary>
        /// The Ctrl+C, Ctrl+X, Ctrl+V and Del texts here are only labels. The real keys are bound
        /// in CreateSectionTableKeyBindings, and they call the same handlers.
        /// </summary>
        void CreateTableContextMenu()
        {
            _tableContextMenu = new ContextMenu();
            MenuItem mItem = new MenuItem()
            {
                Header = "Copy selected Cell(s)",
                InputGestureText = "Ctrl+C"
            };
            mItem.Click += mItem_CopyCell_Click;
            _tableContextMenu.Items.Add(mItem);
            mItem = new MenuItem()
            {
                Header = "Cut selected Cell(s)",
                InputGestureText = "Ctrl+X"
            };
            mItem.Click += mItem_CutCell_Click;
            _tableContextMenu.Items.Add(mItem);
            mItem = new MenuItem()
            {
                Header = "Paste Cell(s)",
                InputGestureText = "Ctrl+V"
            };
            mItem.Click += new RoutedEventHandler(mItem_PasteCells_Click);
            _tableContextMenu.Items.Add(mItem);
            mItem = new MenuItem()
            {
                Header = "Delete selected Cell(s)",
                InputGestureText = "Del"
            };
            mItem.Click += new RoutedEventHandler(mItem_DeleteCellContent_Click);
            _tableContextMenu.Items.Add(mItem);
            _tableContextMenu.Items.Add(new Separator());
            mItem = new MenuItem()
            {
                Header = "Add Record",
            };
            mItem.Click += new RoutedEventHandler(mItem_AddRow_Click);
            _tableContextMenu.Items.Add(mItem); 
            mItem = new MenuItem()
            {
                Header = "Insert Record"
            };
            mItem.Click += new RoutedEventHandler(mItem_InsertRow_Click);
            _tableContextMenu.Items.Add(mItem);
            mItem = new MenuItem()
            {
                Header = "Delete selected Record"
            };
            mItem.Click += new RoutedEventHandler(mItem_DeleteRow_Click);
            _tableContextMenu.Items.Add(mItem);
            mItem = new MenuItem()
            {
                Header = "Copy selected Record",
            };
            mItem.Click += new RoutedEventHandler(mItem_CopyRow_Click);
            _tableContextMenu.Items.Add(mItem);
            mItem = new MenuItem()
            {
                Header = "Paste Record",
            };
            mItem.Click += new RoutedEventHandler(mItem_PasteRow_Click);
            _tableContextMenu.Items.Add(mItem);
            _tableContextMenu.Items.Add(new Separator());
            mItem = new MenuItem()
            {
                Header = "Add Column"
            };
            mItem.Click += new RoutedEventHandler(mItem_AddColumn_Click);
            _tableContextMenu.Items.Add(mItem);
            mItem = new MenuItem()
            {
                Header = "Insert Column"
            };
            mItem.Click += new RoutedEventHandler(mItem_InsertColumn_Click);
            _tableContextMenu.Items.Add(mItem);
            mItem = new MenuItem()
            {
                Header = "Remove Column",
            };
            mItem.Click += new RoutedEventHandler(mItem_RemoveColumn_Click);
            _tableContextMenu.Items.Add(mItem);
            mItem = new MenuItem()
            {
                Header = "Rename Column",
            };
            mItem.Click += new RoutedEventHandler(mItem_RenameColumn_Click);
            _tableContextMenu.Items.Add(mItem);
        }
        /// <summary>
        /// Builds a new grid over the table's DefaultView. The index-based handlers assume that
        /// grid row i is table.Rows[i] and that a column's DisplayIndex is its ordinal. Sorting,
        /// column reordering and new-row entry are turned off so these assumptions hold.
        /// </summary>
        private void CreateTable(DataTable table)
        {
            // Commits pending row states before the view is bound, so the view and the Rows
            // collection start from the same committed rows.
            table.AcceptChanges();
            var thd = CreateHeaderStyle();
            var ts = CreateStyle();
            FontWeight fw = FontWeights.Normal;
            // Matches the header weight without regard to case: "Bold" gives bold, "light" gives
            // light, and any other value gives normal.
            switch (thd.FontWeight.ToLower())
            {
                case "bold":
                    fw = FontWeights.Bold;
                    break;
                case "light":
                    fw = FontWeights.Light;
                    break;
            }
            var tc = Color.FromRgb(thd.BackgroundRed, thd.BackgroundGreen, thd.BackgroundBlue);
            var fc = Color.FromRgb(thd.FontRed, thd.FontGreen, thd.FontBlue);
            var bc = Color.FromRgb(thd.BorderRed, thd.BorderGreen, thd.BorderBlue);
            var bt = thd.BorderThickness;
            var th = thd.Padding;
            var fs = thd.FontSize;
            // Cells are selected one by one, in extended mode, so copy, cut and paste work on
            // arbitrary cell sets. Columns are added by hand below instead of being generated.
            TableGrid = new DataGrid()
            {
                ItemsSource = table.DefaultView,
                SelectionMode = DataGridSelectionMode.Extended,
                SelectionUnit = DataGridSelectionUnit.Cell,
                HeadersVisibility = DataGridHeadersVisibility.Column,
                CanUserResizeRows = false,
                RowHeaderWidth = 20,
                CanUserReorderColumns = false,
                EnableColumnVirtualization = false,
                EnableRowVirtualization = false,
                FontSize = ts.FontSize,
                ContextMenu = _tableContextMenu,
                AutoGenerateColumns = false,
                CanUserSortColumns = false,
                CanUserAddRows = false
            };
            // Adds one text column per table column, bound by the column's name. A header whose
            // name starts with "##EMPTY##" shows as blank, so "##EMPTY##2" appears with an empty
            // header.
            foreach(var column in table.Columns)
            {
                var h = column.ToString();
                if (h.StartsWith("##EMPTY##")) h = "";
                TableGrid.Columns.Add(new DataGridTextColumn()
                {
                    Header = h,
                    Binding = new Binding(column.ToString())
                });
            }
            TableGrid.AutoGeneratingColumn += grid_AutoGeneratingColumn;
            TableGrid.PreparingCellForEdit += grid_PreparingCellForEdit;
            TableGrid.CellEditEnding += grid_CellEditEnding;
            TableGrid.CurrentCellChanged += grid_CurrentCellChanged;
            CreateSectionTableKeyBindings();
            // columnStyle carries the header look and the header click handler. The second style
            // becomes the grid's own Style and only tracks the Ctrl key.
            var columnStyle = new Style();
            var rowStyle = new Style();
            var tableBSetter = new Setter()
            {
                Property = DataGrid.BackgroundProperty,
                Value = new SolidColorBrush(tc)
            };
            var tableFSetter = new Setter()
            {
                Property = DataGrid.ForegroundProperty,
                Value = new SolidColorBrush(fc)
            };
            var tableBorderSetter = new Setter()
            {
                Property = DataGrid.BorderBrushProperty,
                Value = new SolidColorBrush(bc)
            };
            var tableThicknessSetter = new Setter()
            {
                Property = DataGrid.BorderThicknessProperty,
                Value = new Thickness(bt)
            };
            var paddingSetter = new Setter()
            {
                Property = DataGrid.PaddingProperty,
                Value = new Thickness(th)
            };
            var fwSetter = new Setter()
            {
                Property = DataGrid.FontWeightProperty,
                Value = fw
            };
            var fsSetter = new Setter()
            {
                Property = DataGrid.FontSizeProperty,
                Value = fs
            };
            // HandledEventsToo makes ColumnHeaderClick run even after the header has already
            // handled the mouse press itself.
            var msSetter = new EventSetter()
            {
                Event = DataGridColumnHeader.MouseDownEvent,
                Handler = new MouseButtonEventHandler(ColumnHeaderClick),
                HandledEventsToo  = true
            };
            // KeyDown and KeyUp are the shared keyboard routed events, so these setters on the
            // grid's style see Ctrl presses from any focused element inside the grid.
            var keydSetter = new EventSetter()
            {
                Event = DataGridColumnHeader.KeyDownEvent,
                Handler = new KeyEventHandler(ColumnHeaderKeyDown),
                HandledEventsToo = true
            };
            var keyuSetter = new EventSetter()
            {
                Event = DataGridRow.KeyUpEvent,
                Handler = new KeyEventHandler(ColumnHeaderKeyUp),
                HandledEventsToo = true
            };
            columnStyle.Setters.Add(tableBSetter);
            columnStyle.Setters.Add(tableBorderSetter);
            columnStyle.Setters.Add(tableThicknessSetter);
            columnStyle.Setters.Add(paddingSetter);
            columnStyle.Setters.Add(tableFSetter);
            columnStyle.Setters.Add(fwSetter);
            columnStyle.Setters.Add(fsSetter);
            columnStyle.Setters.Add(msSetter);
            rowStyle.Setters.Add(keydSetter);
            rowStyle.Setters.Add(keyuSetter);
            TableGrid.ColumnHeaderStyle = columnStyle;
            TableGrid.Style = rowStyle;
        }
        /// <summary>
        /// Called after every change to the table, so the new grid and its listeners always reflect
        /// the current data.
        /// </summary>
        private void GenerateTable(DataTable table)
        {
            CreateTable(table);
            OnGridChanged(this);
        }
        /// <summary>
        /// Makes new commands for each grid, because the bindings belong to the grid that is about
        /// to be replaced. Each key gesture reuses the matching context menu handler.
        /// </summary>
        void CreateSectionTableKeyBindings()
        {
            var copyCommand = new RoutedCommand();
            copyCommand.InputGestures.Add(new KeyGesture(Key.C, ModifierKeys.Control));
            TableGrid.CommandBindings.Add(
                new CommandBinding(copyCommand, mItem_CopyCell_Click));
            var cutCommand = new RoutedCommand();
            cutCommand.InputGestures.Add(new KeyGesture(Key.X, ModifierKeys.Control));
            TableGrid.CommandBindings.Add(
                new CommandBinding(cutCommand, mItem_CutCell_Click));
            var pasteCommand = new RoutedCommand();
            pasteCommand.InputGestures.Add(new KeyGesture(Key.V, ModifierKeys.Control));
            TableGrid.CommandBindings.Add(
                new CommandBinding(pasteCommand, mItem_PasteCells_Click));
            var delCommand = new RoutedCommand();
            delCommand.InputGestures.Add(new KeyGesture(Key.Delete));
            TableGrid.CommandBindings.Add(
                new CommandBinding(delCommand, mItem_DeleteCellContent_Click));
        }
        /// <summary>
        /// Copies the selected cells in selection order. A new clipboard row starts whenever the
        /// row index changes, so a block of 2 rows by 3 columns becomes two lists of three strings.
        /// If a row index cannot be found, the previous one is reused. If that happens before any
        /// row, the method returns without copying anything.
        /// </summary>
        private void mItem_CopyCell_Click(object sender, RoutedEventArgs e)
        {
            int lastRowCopied = -1;
            CellData cd = new CellData();
            foreach (DataGridCellInfo dtc in TableGrid.SelectedCells)
            {
                var column = dtc.Column as DataGridBoundColumn;
                int rowIndex;
                try
                { rowIndex = DataGridHelper.GetRowIndex(dtc); }
                catch (Exception) { rowIndex = lastRowCopied; if (rowIndex < 0) return; }
                if (column == null)
                    continue;
                if (lastRowCopied != rowIndex)
                {
                    cd.RowCollection.Add(new List<string>());
                    lastRowCopied = rowIndex;
                }
                // Reads the cell's value by binding a throwaway element's Tag to the column's own
                // binding, with the row as its DataContext. This gives the same value the grid
                // shows. Null values are skipped.
                FrameworkElement fe = new FrameworkElement
                { DataContext = dtc.Item };
                BindingOperations.SetBinding(fe,
                      FrameworkElement.TagProperty, column.Binding);
                if (fe.Tag == null)
                {
                    continue;
                }
                _currentCellText = new string(fe.Tag.ToString().ToArray());
                cd[cd.RowCollection.Count - 1].Add(_currentCellText);
            }
            // Paste reads this back by looking up the type's full name on the clipboard.
            cd.CopyToClipboard(typeof(CellData));
        }
        /// <summary>
        /// Works like copy, but also blanks each copied cell in the section table, using the row
        /// index and the column's DisplayIndex as the ordinal. It then commits, rebuilds the grid,
        /// marks the document changed, and fills the clipboard.
        /// </summary>
        private void mItem_CutCell_Click(object sender, RoutedEventArgs e)
        {
            int lastRowCopied = -1;
            CellData cd = new CellData();
            foreach (DataGridCellInfo dtc in TableGrid.SelectedCells)
            {
                var column = dtc.Column as DataGridBoundColumn;
                int rowIndex;
                try
                { rowIndex = DataGridHelper.GetRowIndex(dtc); }
                catch (Exception) { rowIndex = lastRowCopied; if (rowIndex < 0) return; }
                if (column == null)
                    continue;
                if (lastRowCopied != rowIndex)
                {
                    cd.RowCollection.Add(new List<string>());
                    lastRowCopied = rowIndex;
                }
                FrameworkElement fe = new FrameworkElement
                { DataContext = dtc.Item };
                BindingOperations.SetBinding(fe,
                      FrameworkElement.TagProperty, column.Binding);
                if (fe.Tag == null)
                {
                    continue;
                }
                _currentCellText = new string(fe.Tag.ToString().ToArray());
                cd[cd.RowCollection.Count - 1].Add(_currentCellText);
                ((System.Data.DataTable)ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()]).Rows[rowIndex][column.DisplayIndex] = "";
            }
            ((System.Data.DataTable)ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()]).AcceptChanges();
            GenerateTable((System.Data.DataTable)ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()]);
            _model.OnContentChanged(true);
            cd.CopyToClipboard(typeof(CellData));
        }
        /// <summary>
        /// Pastes the clipboard block with its top left at the first selected cell. A single
        /// selected cell takes the whole block, limited by the table edges. With several cells
        /// selected, the paste is also limited to the selection's size.
        /// </summary>
        private void mItem_PasteCells_Click(object sender, RoutedEventArgs e)
        {
            // Saves the selection as plain indexes, because the rebuild below replaces the grid
            // and loses its selection.
            var selectedCells = GetSelectedCellsCoordinates();
            var cd = GetSectionDataFromClipboard(
                typeof(CellData)) as CellData;
            if (cd == null) return;
            int cI = 0; int rI = 0;
            int lastSelectRow = 0;
            int lastSelectCel = 0;
            // Used as limits: any target row or column at or beyond these counts ends the current
            // clipboard row.
            int maxRow = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()].Rows.Count;
            int maxCol = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()].Columns.Count;
            int startRow = DataGridHelper.GetRowIndex(TableGrid.SelectedCells[0]);
            int startCol = TableGrid.SelectedCells[0].Column.DisplayIndex;
            // Finds the selection's size by counting how many times the column index, and
            // separately the row index, rises above the largest value seen so far. For a
            // row-by-row 2x3 selection, lastSelectCel ends at 2 and lastSelectRow at 1, one less
            // than the width and the height.
            if (TableGrid.SelectedCells.Count > 1)
            {
                int lastRow = -1;
                int lastCell = -1;
                int currRow = -1;
                foreach (DataGridCellInfo dc in TableGrid.SelectedCells)
                {
                    int cRow = 0;
                    try
                    {
                        cRow = DataGridHelper.GetRowIndex(dc);
                    }
                    catch (Exception) { cRow = currRow; }
                    if (currRow != cRow)
                    {
                        currRow = cRow;
                    }
                    if (lastCell < 0) lastCell = dc.Column.DisplayIndex;
                    else if (lastCell >= 0 && lastCell < dc.Column.DisplayIndex)
                    {
                        lastSelectCel++;
                        lastCell = dc.Column.DisplayIndex;
                    }
                    if (lastRow < 0) lastRow = cRow;
                    else if (lastRow >= 0 && lastRow < cRow)
                    {
                        lastSelectRow++;
                        lastRow = cRow;
                    }
                }
            }
            // Example: a 3x3 clipboard block, with only cell (1,1) selected in a table of 3 rows
            // and 4 columns, writes rows 1 and 2 in columns 1 to 3. Row 3 is past maxRow, so the
            // third clipboard row writes nothing. If a 2x2 selection starts at (1,1) instead, the
            // third value in each row is skipped and the loop stops after two rows.
            foreach (List<string> list in cd.RowCollection)
            {
                foreach (string s in list)
                {
                    if (maxRow <= startRow + rI || maxCol <= startCol + cI)
                    {
                        break;
                    }
                    if (cI <= lastSelectCel || TableGrid.SelectedCells.Count <= 1)
                    {
                        ((System.Data.DataTable)ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()]).Rows[startRow + rI][startCol + cI] = s;
                        // Marks the document changed for each cell written. If no cell is written,
                        // it is not marked changed.
                        _model.OnContentChanged(true);
                    }
                    cI++;
                    if (cI > cd[rI].Count)
                    {
                        break;
                    }
                }
                rI++;
                cI = 0;
                if (rI >= cd.RowCollection.Count ||
                    (rI > lastSelectRow && TableGrid.SelectedCells.Count > 1))
                {
                    break;
                }
            }
            ((System.Data.DataTable)ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()]).AcceptChanges();
            GenerateTable((System.Data.DataTable)ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()]);
            SelectCellsAfterPaste(selectedCells);
        }
        /// <summary>
        /// Blanks every selected cell it can find. A cell whose row or column cannot be found is
        /// skipped without a message. The document is marked changed even if nothing was blanked.
        /// </summary>
        private void mItem_DeleteCellContent_Click(object sender, RoutedEventArgs e)
        {
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            foreach (DataGridCellInfo dtc in TableGrid.SelectedCells)
            {
                try
                {
                    int rowIndex = DataGridHelper.GetRowIndex(dtc);
                    int colIndex = dtc.Column.DisplayIndex;
                    table.Rows[rowIndex][colIndex] = "";
                }
                catch { }
            }
            GenerateTable(table);
            _model.OnContentChanged(true);
        }
        /// <summary>
        /// Puts an empty row before the current record's position in the grid. Any failure from the
        /// insert is reported in a message box instead of being thrown.
        /// </summary>
        private void mItem_InsertRow_Click(object sender, RoutedEventArgs e)
        {
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            DataRow new_row = table.NewRow();
            try
            {
                table.Rows.InsertAt(new_row, TableGrid.Items.IndexOf(TableGrid.CurrentItem));
                GenerateTable(table);
                _model.OnContentChanged(true);
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to insert Row", "Érror",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Adds an empty row, holding the columns' default values, at the end of the table.
        /// </summary>
        private void mItem_AddRow_Click(object sender, RoutedEventArgs e)
        {
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            DataRow new_row = table.NewRow();
            try
            {
                table.Rows.Add(new_row);
                GenerateTable(table);
                _model.OnContentChanged(true);
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to insert Row", "Error",
                        MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// With several cells selected, removes every distinct row they touch. Otherwise it removes
        /// the current record. The grid is rebuilt even when removal fails.
        /// </summary>
        private void mItem_DeleteRow_Click(object sender, RoutedEventArgs e)
        {
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            try
            {
                if (TableGrid.SelectedCells.Count > 1)
                {
                    List<int> rows = new List<int>();
                    // Where is checked lazily against the list as it grows, so each row index is
                    // added only once, even when several selected cells share that row.
                    foreach(var row in TableGrid.SelectedCells.Select(DataGridHelper.GetRowIndex).Where(index => !rows.Contains(index)))
                    {
                        rows.Add(row);
                    }
                    // The indexes are turned into DataRow objects before anything is removed. If
                    // indexes were removed one by one, deleting rows 2 and 3 would remove row 2,
                    // shift the old row 3 into index 2, and then remove the wrong row.
                    List<DataRow> deletables = rows.Select(i1 => table.Rows[i1]).ToList();
                    foreach(var deletable in deletables)
                    {
                        table.Rows.Remove(deletable);
                    }
                }
                else
                {
                    table.Rows.RemoveAt(TableGrid.Items.IndexOf(TableGrid.CurrentItem));
                }
                _model.OnContentChanged(true);
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to delete Row", "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
            GenerateTable(table);
        }
        /// <summary>
        /// Copies the current record's values as strings, with database nulls becoming empty
        /// strings. Nothing is copied when there is no current record.
        /// </summary>
        private void mItem_CopyRow_Click(object sender, RoutedEventArgs e)
        {
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            RowData rd = new RowData();
            int index = TableGrid.Items.IndexOf(TableGrid.CurrentItem);
            if (index < 0) return;
            DataRow row = table.Rows[index];
            foreach (var item in row.ItemArray)
            {
                rd.RowDataCollection.Add(item.ToString());
            }
            rd.CopyToClipboard(typeof(RowData));
        }
        /// <summary>
        /// Adds the copied values as a new last row. Rows.Add throws when the copied row has more
        /// values than the table has columns. A shorter row leaves the remaining columns at their
        /// defaults.
        /// </summary>
        private void mItem_PasteRow_Click(object sender, RoutedEventArgs e)
        {
            RowData rd = GetSectionDataFromClipboard(typeof(RowData))
                as RowData;
            if (rd == null) return;
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            try
            {
                table.Rows.Add(rd.RowDataCollection.ToArray());
            }
            catch (Exception)
            {
                MessageBox.Show("Cannot paste copied row " +
                    "in this Table, because there are too less Columns.",
                    "Row Copy Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
            GenerateTable(table);
            _model.OnContentChanged(true);
        }
        /// <summary>
        /// The window is not modal. The column is created in AddColumnWindow_Closing, once the user
        /// closes the dialog.
        /// </summary>
        private void mItem_AddColumn_Click(object sender, RoutedEventArgs e)
        {
            var twin = new TextInputWindow("Add Column")
            {
                Owner = System.Windows.Application.Current.MainWindow
            };
            twin.Closing += AddColumnWindow_Closing;
            twin.Show();
            twin.Focus();
        }
        /// <summary>
        /// The new column is placed at the current cell's column, so a current cell is required
        /// before the name is asked for.
        /// </summary>
        private void mItem_InsertColumn_Click(object sender, RoutedEventArgs e)
        {
            if (TableGrid.CurrentCell.Column == null)
            {
                MessageBox.Show("There is no Cell marked as positionmarker for new Column.",
                    "Column Insert Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            var twin = new TextInputWindow("Insert Column")
            {
                Owner = System.Windows.Application.Current.MainWindow
            };
            twin.Closing += InsertColumnWindow_Closing;
            twin.Show();
            twin.Focus();
        }
        /// <summary>
        /// Removes the current cell's column from the table and its entry from the definitions, at
        /// the same index. Having no current cell leads to a null column, and that failure ends up
        /// in the catch below.
        /// </summary>
        private void mItem_RemoveColumn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var r = MessageBox.Show("Do you want to delete this " +
                    "Column and all Data in it?", "Delete Column",
                    MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (r == MessageBoxResult.No) return;
                DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
                // The definitions string holds one ';'-separated entry per column, in column
                // order. For example, "A;B;C" with column B removed becomes "A;C".
                List<string> hlist = ViewModel.CpDocument.DocumentHead.Definitions[table.TableName].Split(';').ToList<string>();
                table.Columns.RemoveAt(TableGrid.CurrentCell.Column.DisplayIndex);
                hlist.RemoveAt(TableGrid.CurrentCell.Column.DisplayIndex);
                ViewModel.CpDocument.DocumentHead.Definitions[table.TableName] = string.Join(";", hlist);
                GenerateTable(table);
                _model.OnContentChanged(true);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
                MessageBox.Show("Failed to remove Column", "Error",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the rename dialog filled with the current name, with doubled underscores undone,
        /// so "unit__price" shows as "unit_price".
        /// </summary>
        private void mItem_RenameColumn_Click(object sender, RoutedEventArgs e)
        {
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            try
            {
                var cname = table.Columns[
                    TableGrid.CurrentCell.Column.DisplayIndex].
                    ColumnName.Replace("__", "_");
                var twin = new TextInputWindow("Rename Column", cname)
                {
                    Owner = System.Windows.Application.Current.MainWindow
                };
                twin.Closing += RenameColumnWindow_Closing;
                twin.Show();
                twin.Focus();
            }
            catch (Exception)
            {
                MessageBox.Show("Failed to rename Column", "Érror",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// A right click is ignored, so opening the context menu over a header keeps the selection.
        /// Otherwise the click selects the whole column, or adds it to the selection while Ctrl is
        /// held. Each cell is toggled, so Ctrl-clicking an already selected column deselects it.
        /// The current cell ends on the column's last row, and focus returns to the grid so the key
        /// bindings work.
        /// </summary>
        private void ColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            MouseButtonEventArgs mouse = e as MouseButtonEventArgs;
            if (mouse != null)
            {
                if (mouse.RightButton == MouseButtonState.Pressed) return;
            }
            DataGridColumnHeader dh = sender as DataGridColumnHeader;
            if (dh == null) return;
            if (!_multiSelectColumns) TableGrid.SelectedCells.Clear();
            foreach (var row in TableGrid.Items)
            {
                if (TableGrid.SelectedCells.Contains(new DataGridCellInfo(row, dh.Column)))
                {
                    TableGrid.SelectedCells.Remove(new DataGridCellInfo(row, dh.Column));
                }
                else
                {
                    TableGrid.SelectedCells.Add(new DataGridCellInfo(row, dh.Column));
                }
                TableGrid.CurrentCell = new DataGridCellInfo(row, dh.Column);
            }
            TableGrid.Focus();
        }
        private void ColumnHeaderKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                _multiSelectColumns = true;
            }
        }
        private void ColumnHeaderKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                _multiSelectColumns = false;
            }
        }
        /// <summary>
        /// Blanks placeholder headers in the same way as the manual column setup in CreateTable.
        /// </summary>
        void grid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.Column.Header.ToString().StartsWith("##EMPTY##")) e.Column.Header = "";
        }
        /// <summary>
        /// Records the cell's text as the edit begins. Any failure, including a null value where
        /// ToString throws, leaves an empty string instead.
        /// </summary>
        void grid_PreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            try
            {
                DataGrid dGrid = sender as DataGrid;
                if (dGrid == null) return;
                DataGridCellInfo current = dGrid.CurrentCell;
                DataGridBoundColumn column = current.Column as DataGridBoundColumn;
                if (column == null) return;
                FrameworkElement fe = new FrameworkElement
                { DataContext = current.Item };
                BindingOperations.SetBinding(fe,
                      FrameworkElement.TagProperty, column.Binding);
                _currentCellText = new string(fe.Tag.ToString().ToArray());
            }
            catch (Exception)
            {
                _currentCellText = "";
            }
        }
        /// <summary>
        /// The edited text is written back through the binding. This handler only marks the
        /// document changed when the text differs from what was recorded at the start.
        /// </summary>
        void grid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            var tb = e.EditingElement as TextBox;
            if (tb == null) return;
            string newcellText = tb.Text;
            if (_currentCellText.Equals(newcellText)) return;
            _model.OnContentChanged(true);
        }
        /// <summary>
        /// Writes a 1-based position to the status bar. For example, a single cell in the third
        /// record of ten gives "Record 3 of 10". A multi-cell selection reports its first and last
        /// rows and the cell count. If a row index cannot be found, the status is left as it was.
        /// </summary>
        void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            if (dg == null) return;
            try
            {
                if (dg.SelectedCells.Count > 1)
                {
                    int firstRowIndex = DataGridHelper.GetRowIndex(dg.SelectedCells[0]) + 1;
                    int lastRowIndex = DataGridHelper.GetRowIndex(dg.SelectedCells[dg.SelectedCells.Count - 1]) + 1;
                    int recordCount = dg.Items.Count;
                    int selectedCellCount = dg.SelectedCells.Count;
                    _model.StatusInfoText = $"Selected {selectedCellCount} Cells | First Record: {firstRowIndex} | Last Record: {lastRowIndex} | Total Records: {recordCount}";
                }
                else
                {
                    int currentRow = DataGridHelper.GetRowIndex(dg.CurrentCell) + 1;
                    int recordCount = dg.Items.Count;
                    _model.StatusInfoText = $"Record {currentRow} of {recordCount}";
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Adds the column named in the dialog just before the current cell's column. The name is
        /// stored with doubled underscores, so "a_b" becomes column "a__b".
        /// </summary>
        void InsertColumnWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var twind = sender as TextInputWindow;
            if (twind == null || twind.Result == TextInputWindow.DialogResults.CANCEL) return;
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            string cname = twind.Text;
            // An empty name gets the first free placeholder. If "##EMPTY##0" is taken, the loop
            // moves on until it reaches, for example, "##EMPTY##1".
            if (string.IsNullOrEmpty(cname))
            {
                int i = 0;
                cname = $"##EMPTY##{i}";
                while (table.Columns.Contains(cname))
                {
                    cname = $"##EMPTY##{i}";
                    i++;
                }
            }
            // The duplicate check uses the stored form with doubled underscores, which is the form
            // the columns actually hold.
            if (table.Columns.Contains(cname.Replace("_", "__")))
            {
                MessageBox.Show($"The column with the name: {cname} already exists.", "Add Column Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;
            }
            DataColumn newColumn = table.Columns.Add(cname.Replace("_", "__"));
            newColumn.SetOrdinal(TableGrid.CurrentCell.Column.DisplayIndex);
            // The new entry goes into the definitions at the same index, in front of the current
            // column's entry. Example: definitions "A;B;C", current column B (index 1), name X
            // gives "A;X;B;C". For placeholder names the entry is empty.
            List<string> hlist = ViewModel.CpDocument.DocumentHead.Definitions[table.TableName].Split(';').ToList<string>();
            hlist.Insert(TableGrid.CurrentCell.Column.DisplayIndex, cname.StartsWith("##EMPTY##") ? "" : cname);
            ViewModel.CpDocument.DocumentHead.Definitions[table.TableName] = string.Join(";", hlist);
            GenerateTable(table);
            _model.OnContentChanged(true);
        }
        /// <summary>
        /// Renames the current cell's column, storing the name with doubled underscores. An empty
        /// name or a cancelled dialog changes nothing.
        /// </summary>
        void RenameColumnWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var twind = sender as TextInputWindow;
            if (twind == null || twind.Result == TextInputWindow.DialogResults.CANCEL ||
                string.IsNullOrEmpty(twind.Text)) return;
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            try
            {
                if (table.Columns.Contains(twind.Text.Replace("_", "__")))
                {
                    MessageBox.Show($"The column with the name: {twind.Text} already exists.", "Add Column Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                    return;
                }
                // The ColumnName setter can still throw on a name clash. The catch reports that
                // and returns before the definitions are touched.
                table.Columns[TableGrid.CurrentCell.Column.DisplayIndex].ColumnName =
                twind.Text.Replace("_", "__");
            }
            catch (Exception)
            {
                MessageBox.Show("The Column name does already exist" +
                    " in this Table.", "Rename Column Error",
                      MessageBoxButton.OK,
                      MessageBoxImage.Error);
                return;
            }
            // The definition entry at the column's index is replaced. Example: renaming
            // "Price" to "Cost" sets that entry to "Cost".
            List<string> hlist = ViewModel.CpDocument.DocumentHead.Definitions[table.TableName].Split(';').ToList<string>();
            // The definition entry keeps the name as typed, without doubled underscores.
            hlist[TableGrid.CurrentCell.Column.DisplayIndex] = twind.Text;
            ViewModel.CpDocument.DocumentHead.Definitions[table.TableName] = string.Join(";", hlist);
            GenerateTable(table);
            _model.OnContentChanged(true);
        }
        /// <summary>
        /// Adds the named column at the end. Naming works as in InsertColumnWindow_Closing. The
        /// definitions get one more entry, so "A;B" plus "C" becomes "A;B;C", and a placeholder
        /// column adds an empty entry, giving "A;B;".
        /// </summary>
        void AddColumnWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var twind = sender as TextInputWindow;
            if (twind == null || twind.Result == TextInputWindow.DialogResults.CANCEL) return;
            DataTable table = ViewModel.CpDocument.Sections[_model.SelectedListItem.Content.ToString()];
            string cname = twind.Text;
            if (string.IsNullOrEmpty(cname))
            {
                int i = 0;
                cname = $"##EMPTY##{i}";
                while (table.Columns.Contains(cname))
                {
                    cname = $"##EMPTY##{i}";
                    i++;
                }
            }
            if (table.Columns.Contains(cname.Replace("_", "__")))
            {
                MessageBox.Show($"The column with the name: {cname} already exists.", "Add Column Error",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;
            }
            table.Columns.Add(cname.Replace("_", "__"));
            ViewModel.CpDocument.DocumentHead.Definitions[table.TableName] = ViewModel.CpDocument.DocumentHead.Definitions[table.TableName] + ";" + (cname.StartsWith("##EMPTY##") ? "" : cname);
            GenerateTable(table);
            _model.OnContentChanged(true);
        }
        /// <summary>
        /// Applies the saved row and column indexes to the newly built TableGrid.
        /// </summary>
        private void SelectCellsAfterPaste(IEnumerable<SelectedCell> selectedCells)
        {
            // Select cells after paste
            foreach(var cell in selectedCells)
            {
                DataGridHelper.SelectCellByIndex(TableGrid, cell.RowIndex, cell.ColIndex, true);
            }
        }
        /// <summary>
        /// Records each selected cell as row and column indexes. If a row index cannot be found,
        /// the previous row is reused. If that happens before any row, the cells gathered so far
        /// are returned.
        /// </summary>
        private IEnumerable<SelectedCell> GetSelectedCellsCoordinates()
        {
            List<SelectedCell> cells = new List<SelectedCell>();
            int currRow = -1;
            foreach (DataGridCellInfo dc in TableGrid.SelectedCells)
            {
                int cRow = 0;
                try
                {
                    cRow = DataGridHelper.GetRowIndex(dc); ;
                }
                catch (Exception) { cRow = currRow; if (cRow < 0) return cells; }
                if (currRow != cRow)
                {
                    currRow = cRow;
                }
                int cCol = dc.Column.DisplayIndex;
                cells.Add(new SelectedCell { RowIndex = cRow, ColIndex = cCol });
            }
            return cells;
        }
        /// <summary>
        /// Returns null when the clipboard holds nothing, or holds nothing stored under the type's
        /// full name.
        /// </summary>
        static object GetSectionDataFromClipboard(Type type)
        {
            object returnables = null;

            IDataObject data = Clipboard.GetDataObject();
            if (data == null) return null;
            string t = type.FullName;
            // Check if data is present on the clipboard, if so then let it land. 
            if (data.GetDataPresent(t))
            {
                returnables = data.GetData(t);
            }
            return returnables;
        }
        /// <summary>
        /// Always passes this generator to the listeners, whatever sender is given.
        /// </summary>
        private void OnGridChanged(object sender)
        {
            if (GridChanged != null) GridChanged(this);
        }
        /// <summary>
        /// Builds a grid for the section named by _currentDisplayedSection, looked up in the view
        /// model's document.
        /// </summary>
        private void OnCurrentDisplayedSectionChanged()
        {
            GenerateTable(ViewModel.CpDocument.Sections[_currentDisplayedSection]);
        }
    }
}
