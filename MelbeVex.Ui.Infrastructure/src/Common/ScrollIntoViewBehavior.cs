/*
 * Attached SelectedItem property that makes a DevExpress TableView scroll to each new value
 * assigned to it.
 */
using System.Windows;
using DevExpress.Xpf.Grid;

namespace MelbeVex.Ui.Infrastructure.Common
{
    public class ScrollIntoViewBehavior
    {
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(ScrollIntoViewBehavior),
                new PropertyMetadata(null, OnSelectedItemChanged));

        public static object GetSelectedItem(DependencyObject element)
        {
            return element.GetValue(SelectedItemProperty);
        }

        public static void SetSelectedItem(DependencyObject element, object value)
        {
            element.SetValue(SelectedItemProperty, value);
        }

        /// <summary>
        /// The callback only runs when the value actually changes, so assigning the same item again
        /// does not scroll; on anything other than a TableView the call is skipped.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TableView)?.ScrollIntoView(e.NewValue);
        }
    }
}
