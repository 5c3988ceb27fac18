/*
 * Builds a DataGrid's judge columns at runtime from two attached properties. A change to
 * NumberOfJudges triggers a rebuild. JudgeColumnType has no change callback and is read only at
 * that moment, so it must be set before NumberOfJudges changes. The rebuild clears all columns and
 * adds leading columns, then one editable column per judge, then a referee column last; each judge
 * column is bound by index into the row item. Majority deduction grids get check box columns whose
 * cells take a highlight colour while the bound detail is dirty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace MelbeVex.Ui.RunSegment
{
    public class DynamicJudgeColumnBehavior
    {
        /// <summary>
        /// The default, None, takes the plain text column path.
        /// </summary>
        public static readonly DependencyProperty JudgeColumnTypeProperty
            = DependencyProperty.RegisterAttached("JudgeColumnType", typeof(DynamicJudgeColumnType),
                typeof(DynamicJudgeColumnBehavior), new PropertyMetadata(DynamicJudgeColumnType.None));

        /// <summary>
        /// Defaults to 0. OnDataChanged fires only when the value actually changes, so setting the
        /// same count again does not rebuild.
        /// </summary>
        public static readonly DependencyProperty NumberOfJudgesProperty
            = DependencyProperty.RegisterAttached("NumberOfJudges", typeof(int), typeof(DynamicJudgeColumnBehavior),
                new FrameworkPropertyMetadata(0, OnDataChanged));

        public static DynamicJudgeColumnType GetJudgeColumnType(DependencyObject element)
        {
            return (DynamicJudgeColumnType) element.GetValue(JudgeColumnTypeProperty);
        }

        public static int GetNumberOfJudges(DependencyObject element)
        {
            return ((int)element.GetValue(NumberOfJudgesProperty));
        }

        public static void SetJudgeColumnType(DependencyObject element, DynamicJudgeColumnType value)
        {
            element.SetValue(JudgeColumnTypeProperty, value);
        }

        public static void SetNumberOfJudges(DependencyObject element, int value)
        {
            element.SetValue(NumberOfJudgesProperty, value);
        }

        /// <summary>
        /// Extends the column's existing cell style, or a new one based on
        /// LeftAlignedDataGridCellStyle when it has none. When several triggers set Background, a
        /// later trigger in a style's Triggers collection wins, so the dirty triggers added after
        /// the selection trigger override the selection brush.
        /// </summary>
        private static void AddIsDirtyStyleTrigger(DataGridColumn column, string colorResource, string propertyPath)
        {
            var style = column.CellStyle ?? new Style(typeof(DataGridCell))
            {
                BasedOn = Application.Current.TryFindResource("LeftAlignedDataGridCellStyle") as Style,
            };

            var selectedTrigger = new Trigger
            {
                Property = DataGridCell.IsSelectedProperty,
                Value = true,
            };

            selectedTrigger.Setters.Add(new Setter
            {
                Property = DataGridCell.BackgroundProperty,
                Value = (SolidColorBrush)Application.Current.TryFindResource("BrushTreeViewItemBackgroundSelected"),
            });

            style.Triggers.Add(selectedTrigger);

            // Dirty and not selected: the background comes from colorResource. FindResource throws
            // when the key is missing, unlike TryFindResource above.
            var dirtyCellTrigger = new MultiDataTrigger();

            dirtyCellTrigger.Conditions.Add(new Condition
            {
                Binding = new Binding(propertyPath),
                Value = true,
            });

            dirtyCellTrigger.Conditions.Add(new Condition
            {
                Binding = new Binding
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.Self),
                    Path = new PropertyPath("IsSelected"),
                },
                Value = false,
            });

            dirtyCellTrigger.Setters.Add(new Setter
            {
                Property = DataGridCell.BackgroundProperty,
                Value = Application.Current.FindResource(colorResource)
            });

            style.Triggers.Add(dirtyCellTrigger);

            // Dirty and selected: the same brush, so a dirty cell keeps its colour when it is
            // selected.
            dirtyCellTrigger = new MultiDataTrigger();

            dirtyCellTrigger.Conditions.Add(new Condition
            {
                Binding = new Binding(propertyPath),
                Value = true,
            });

            dirtyCellTrigger.Conditions.Add(new Condition
            {
                Binding = new Binding
                {
                    RelativeSource = new RelativeSource(RelativeSourceMode.Self),
                    Path = new PropertyPath("IsSelected"),
                },
                Value = true,
            });

            dirtyCellTrigger.Setters.Add(new Setter
            {
                Property = DataGridCell.BackgroundProperty,
                Value = Application.Current.FindResource(colorResource)
            });

            style.Triggers.Add(dirtyCellTrigger);

            column.CellStyle = style;
        }

        /// <summary>
        /// Majority deduction rows get a read-only name column bound to Name, followed by a
        /// star-width filler that takes the spare width.
        /// </summary>
        private static void AppendMajorityDeductionColumns(DataGrid grid)
        {
            var nameColumn = new DataGridTextColumn
            {
                Header = "Majority Deduction",
                Binding = new Binding("Name"),
                IsReadOnly = true,
            };

            grid.Columns.Add(nameColumn);

            var filler = new DataGridTemplateColumn
            {
                Width = new DataGridLength(1, DataGridLengthUnitType.Star)
            };

            grid.Columns.Add(filler);
        }

        /// <summary>
        /// Judge index 0 is the referee, headed "Ref"; other indexes are headed "J" plus the index,
        /// so 3 gives "J3". Majority deductions use a check box bound to DeductionDetails[i].Value.
        /// Other types use a text column bound to [i].Value on the row item itself, for example
        /// "[3].Value". Columns are 40 wide and bound two-way, writing back on every change.
        /// </summary>
        private static DataGridColumn CreateDataGridColumn(int judgeIndex, DynamicJudgeColumnType judgeColumnType)
        {
            DataGridBoundColumn column;

            if (judgeColumnType == DynamicJudgeColumnType.MajorityDeductions)
            {
                column = new DataGridCheckBoxColumn();
            }
            else
            {
                column = new DataGridTextColumn();
            }

            column.Width = 40;
            // CellStyle is set here, so AddIsDirtyStyleTrigger below adds its triggers to this
            // style instead of creating a left-aligned one.
            column.CellStyle = new Style(typeof(DataGridCell)) { BasedOn = Application.Current.FindResource("JudgeScoreGridCellStyle") as Style };
            column.IsReadOnly = false;

            var propertyNestedSource = string.Empty;
            var judgeIndexStr = judgeIndex.ToString();
            var columnName = judgeIndex == 0 ? "Ref" : $"J{judgeIndex}";

            if (judgeColumnType == DynamicJudgeColumnType.MajorityDeductions)
            {
                propertyNestedSource = "DeductionDetails";

                // The dirty flag path uses the same index as the value, for example
                // DeductionDetails[2].IsDirty.
                AddIsDirtyStyleTrigger(column, "SelectedClockHigHighlightBorderBrush", $"{propertyNestedSource}[{judgeIndex}].IsDirty");
            }

            var bindingSource = $"{propertyNestedSource}[{judgeIndexStr}].Value";

            var binding = new Binding
            {
                Path = new PropertyPath(bindingSource),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
            };

            column.Binding = binding;
            column.Header = columnName;

            return column;
        }

        /// <summary>
        /// Ignored unless the property is attached to a DataGrid.
        /// </summary>
        private static void OnDataChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is DataGrid grid))
            {
                return;
            }

            var columnType = (DynamicJudgeColumnType) grid.GetValue(JudgeColumnTypeProperty);

            var columnCount = ((int?) e.NewValue).GetValueOrDefault();

            // The rebuild is queued on the application dispatcher instead of running inside the
            // property callback. The column type captured above is the one the rebuild uses.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() => { PrepareColumnsForDataGrid(grid, columnType, columnCount); }));
        }

        /// <summary>
        /// With columnCount 4 and a non-deduction type, the columns are filler, J1, J2, J3, Ref.
        /// The count includes the referee, so 0 or 1 yields only the leading columns and Ref.
        /// </summary>
        private static void PrepareColumnsForDataGrid(DataGrid grid, DynamicJudgeColumnType columnType, int columnCount)
        {
            grid.Columns.Clear();

            if (columnType == DynamicJudgeColumnType.MajorityDeductions)
            {
                AppendMajorityDeductionColumns(grid);
            }
            else
            {
                var filler = new DataGridTemplateColumn
                {
                    Width = new DataGridLength(1, DataGridLengthUnitType.Star),
                };

                grid.Columns.Add(filler);
            }

            // Starts at 1 because index 0 is reserved for the referee column added after the loop.
            for (var columnNumber = 1; columnNumber < columnCount; columnNumber++)
            {
                var dynamicColumn = CreateDataGridColumn(columnNumber, columnType);

                // Equals the column's position in the collection at the moment it is added.
                dynamicColumn.DisplayIndex = grid.Columns.Count;

                grid.Columns.Add(dynamicColumn);
            }

            var refereeColumn = CreateDataGridColumn(0, columnType);

            grid.Columns.Add(refereeColumn);
        }
    }
}
