/*
 * Makes a TreeView's selected item bindable in both directions. A selection made in the tree is
 * copied into the SelectedItem dependency property. A value written to that property selects the
 * TreeViewItem whose DataContext is the same object. OnAttached and OnDetaching add and remove the
 * two tree handlers, and a layout handler reapplies the selection whenever the tree lays out
 * again.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Interactivity;
using MelbeVex.Ui.Infrastructure.Common;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public class BindableSelectedItemBehavior : Behavior<TreeView>
    {

        protected override void OnAttached()
        {
            base.OnAttached();

            if (AssociatedObject != null)
            {
                AssociatedObject.SelectedItemChanged += OnTreeViewSelectedItemChanged;
                AssociatedObject.LayoutUpdated += AssociatedObjectOnLayoutUpdated;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            if (AssociatedObject != null)
            {
                AssociatedObject.SelectedItemChanged -= OnTreeViewSelectedItemChanged;
                AssociatedObject.LayoutUpdated -= AssociatedObjectOnLayoutUpdated;
            }
        }

        private void AssociatedObjectOnLayoutUpdated(object sender, System.EventArgs e)
        {
            // After every layout pass, find the item whose DataContext is the same reference as
            // SelectedItem and select it. This way a selection set before its container existed is
            // applied once the container appears.
            var tvi = AssociatedObject.GetVisualDescendents<TreeViewItem>().ToList().FirstOrDefault(item => item.DataContext == GetValue(SelectedItemProperty));
            if (tvi != null)
            {
                tvi.IsSelected = true;
            }
        }

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem",
            typeof(object), typeof(BindableSelectedItemBehavior), new UIPropertyMetadata(null, OnSelectedItemChanged));

        /// <summary>
        /// Writing the property here raises OnSelectedItemChanged, which finds the already selected
        /// item and sets IsSelected to true again, so the round trip stops there.
        /// </summary>
        private void OnTreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SelectedItem = e.NewValue;
        }

        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }

        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var behavior = sender as BindableSelectedItemBehavior;
            if (behavior?.AssociatedObject == null)
            {
                return;
            }
            var tree = behavior.AssociatedObject;
            // Forcing layout first lets item containers be generated before they are searched.
            tree.UpdateLayout();
            var items = tree.GetVisualDescendents<TreeViewItem>().ToList();

            //deselect all if new value is null
            if (e.NewValue == null)
            {
                items.ForEach(item =>
                {
                    item.IsSelected = false;
                });
    
            }

            var tvi = items.FirstOrDefault(item => item.DataContext == e.NewValue);
            if (tvi != null)
            {
                tvi.IsSelected = true;
            }
        }
    }
}
