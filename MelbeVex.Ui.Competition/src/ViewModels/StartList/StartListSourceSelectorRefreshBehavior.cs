/*
 * Two attached properties work together on one Selector: IsEnable adds or removes a
 * SelectionChanged handler, and ItemsSourceForRefresh names the collection to refresh. On each
 * selection change, the handler reads ItemsSourceForRefresh from that same selector. If it holds a
 * ListCollectionView, the handler edits and commits the selector's DataContext as the row item.
 * Both properties must therefore be set on the selector itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    /// <summary>
    /// Forces the bound collection view to re-evaluate a row after a selector in that row changes
    /// its value.
    /// </summary>
    public class StartListSourceSelectorRefreshBehavior : DependencyObject
    {
        public static readonly DependencyProperty IsEnableProperty = DependencyProperty.RegisterAttached(
            "IsEnable", typeof(bool), typeof(StartListSourceSelectorRefreshBehavior),
            new PropertyMetadata(default(bool), IsEnablePropertyChangedCallback));

        public static readonly DependencyProperty ItemsSourceForRefreshProperty =
            DependencyProperty.RegisterAttached("ItemsSourceForRefresh", typeof(object),
                typeof(StartListSourceSelectorRefreshBehavior), new PropertyMetadata(null));

        public static bool GetIsEnable(Selector element)
        {
            return (bool)element.GetValue(IsEnableProperty);
        }

        public static object GetItemsSourceForRefresh(DependencyObject element)
        {
            return element.GetValue(ItemsSourceForRefreshProperty);
        }

        private static void IsEnablePropertyChangedCallback(DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // This is a direct cast, so attaching IsEnable to an element that is not a Selector
            // throws InvalidCastException here.
            var selector = (Selector)dependencyObject;

            if ((bool)dependencyPropertyChangedEventArgs.NewValue)
            {
                selector.SelectionChanged += SelectorOnSelectionChanged;
            }
            else
            {
                // Setting IsEnable back to false removes the handler. The callback runs only when
                // the value actually changes, so repeated true settings do not stack
                // subscriptions.
                selector.SelectionChanged -= SelectorOnSelectionChanged;
            }

        }

        /// <summary>
        /// EditItem followed by CommitEdit makes the ListCollectionView re-apply sorting and
        /// grouping to the row's data item. Any other source type is left alone.
        /// </summary>
        private static void SelectorOnSelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            if (!(sender is Selector selector))
            {
                return;
            }

            // A null source or any other collection type fails this pattern, and the change is
            // ignored.
            if (!(GetItemsSourceForRefresh(selector) is ListCollectionView lstCollectionView))
            {
                return;
            }

            // The selector's DataContext is taken as the row item, so the selector must inherit
            // its DataContext from the row.
            lstCollectionView.EditItem(selector.DataContext);
            lstCollectionView.CommitEdit();
        }

        public static void SetIsEnable(Selector element, bool value)
        {
            element.SetValue(IsEnableProperty, value);
        }

        public static void SetItemsSourceForRefresh(DependencyObject element, object value)
        {
            element.SetValue(ItemsSourceForRefreshProperty, value);
        }
    }
}
