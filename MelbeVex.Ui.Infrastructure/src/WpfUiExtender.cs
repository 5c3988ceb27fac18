/*
 * Lets a ListBoxItem or TreeViewItem run a command when it becomes selected: setting the attached
 * Command hooks the item's Selected event, and the handler executes that command with the item's
 * attached CommandParameter. The two classes repeat the same pattern for the two item types and
 * differ only in that the tree version marks the event handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelbeVex.Ui.Infrastructure
{
    public class ListBoxItemExtension
    {
        /// <summary>
        /// Has no change callback; the parameter is read at selection time, so its latest value is
        /// passed.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(ListBoxItemExtension),
                new PropertyMetadata(null));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ListBoxItemExtension),
                new PropertyMetadata(null, OnCommandChanged));

        public static ICommand GetCommand(DependencyObject element)
        {
            return (ICommand) element.GetValue(CommandProperty);
        }

        public static object GetCommandParameter(DependencyObject element)
        {
            return element.GetValue(CommandParameterProperty);
        }

        public static void SetCommand(DependencyObject element, ICommand value)
        {
            element.SetValue(CommandProperty, value);
        }

        public static void SetCommandParameter(DependencyObject element, object value)
        {
            element.SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// Runs when the item becomes selected; if there is no command, including one cleared after
        /// hooking, it does nothing.
        /// </summary>
        private static void ItemOnSelected(object sender, RoutedEventArgs routedEventArgs)
        {
            var item = sender as ListBoxItem;
            var command = GetCommand(item);
            var cmdParam = GetCommandParameter(item);
            if (command != null)
                command.Execute(cmdParam);
        }

        /// <summary>
        /// Items that are not a ListBoxItem are ignored. Removing the handler before adding it
        /// keeps a single handler when the command is set again, and setting the command to null
        /// leaves the handler attached.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as ListBoxItem;
            if (item == null)
                return;

            item.Selected -= ItemOnSelected;
            item.Selected += ItemOnSelected;
        }
    }


    /// <summary>
    /// Mirrors ListBoxItemExtension for tree items; its properties are registered separately, so
    /// values set through one class are not seen by the other.
    /// </summary>
    public class TreeViewItemExtension
    {
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(TreeViewItemExtension),
                new PropertyMetadata(null));

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(TreeViewItemExtension),
                new PropertyMetadata(null, OnCommandChanged));

        public static ICommand GetCommand(DependencyObject element)
        {
            return (ICommand) element.GetValue(CommandProperty);
        }

        public static object GetCommandParameter(DependencyObject element)
        {
            return element.GetValue(CommandParameterProperty);
        }

        public static void SetCommand(DependencyObject element, ICommand value)
        {
            element.SetValue(CommandProperty, value);
        }

        public static void SetCommandParameter(DependencyObject element, object value)
        {
            element.SetValue(CommandParameterProperty, value);
        }

        private static void ItemOnSelected(object sender, RoutedEventArgs routedEventArgs)
        {
            // Selected bubbles from a nested TreeViewItem up through its parent items; marking it
            // handled keeps an ancestor's command from also running for the child's selection.
            routedEventArgs.Handled = true;
            var item = sender as TreeViewItem;
            var command = GetCommand(item);
            var cmdParam = GetCommandParameter(item);
            if (command != null)
                command.Execute(cmdParam);
        }

        /// <summary>
        /// Same wiring as for ListBoxItem, applied only to TreeViewItem instances.
        /// </summary>
        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var item = d as TreeViewItem;
            if (item == null)
                return;

            item.Selected -= ItemOnSelected;
            item.Selected += ItemOnSelected;
        }
    }
}
