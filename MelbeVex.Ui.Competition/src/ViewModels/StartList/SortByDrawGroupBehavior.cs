/*
 * Adds an attached property that, set on a DevExpress GridControl, hooks custom column sorting. In
 * the first visible column, integer or null values sort numerically with nulls placed after
 * numbers. DrawGroupDto values sort by their numeric value with 0 moved behind every real group.
 * For all other values the handler leaves Handled false, so the grid uses its default comparison.
 */
using System;
using System.Windows;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using ServiceContracts.Events.Entries;

namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    public class SortByDrawGroupBehavior
    {
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached(
            "IsEnabled", typeof(bool), typeof(SortByDrawGroupBehavior),
            new PropertyMetadata(default(bool), OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject element, bool value)
        {
            element.SetValue(IsEnabledProperty, value);
        }

        private static void GridOnCustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Runs only when both values are int or null, so the nullable casts below cannot fail.
            if (e.Column.VisibleIndex == 0 && (e.Value1 == null || e.Value1 is int) && (e.Value2 == null || e.Value2 is int))
            {
                var x = (int?)e.Value1;
                var y = (int?)e.Value2;

                if (x == null)
                {
                    // Null means no number, and a positive result puts the empty cell after the
                    // other value.
                    e.Result = 1;
                }
                else if (y == null)
                {
                    e.Result = -1;
                }
                else
                {
                    e.Result = x.Value.CompareTo(y.Value);
                }

                e.Handled = true;
            }
            else if (e.Value1 is DrawGroupDto)
            {
                // Reads the enum's underlying numbers. A value of 0 is raised to 100 so it
                // compares after the real groups: groups 0, 1 and 2 compare as 100, 1 and 2 and
                // sort as 1, 2, 0 ascending.
                var xi = (int)e.Value1;
                var yi = (int)e.Value2;

                if (xi == 0)
                {
                    xi += 100;
                }

                if (yi == 0)
                {
                    yi += 100;
                }

                // The comparison is negated for descending order, so 0 is moved to the other end
                // in that direction.
                e.Result = xi.CompareTo(yi) *
                           (e.SortOrder == ColumnSortOrder.Ascending
                               ? 1
                               : -1);

                e.Handled = true;
            }
        }

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is GridControl grid)
            {
                // Any change of the property on a GridControl subscribes the handler.
                grid.CustomColumnSort += GridOnCustomColumnSort;
            }
        }
    }
}
