using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Common;

namespace MelbeVex.Ui.Infrastructure.DragDrop
{
    /// <summary>
    /// Attached properties that make an ItemsControl a drag source and/or a drop target. The
    /// DragHandler (default: DefaultDragHandler) fills the DragInfo; the DropHandler (default:
    /// DefaultDropHandler) decides on DragOver and performs the Drop.
    /// </summary>
    public static class DragDrop
    {
        public static readonly DependencyProperty IsDragSourceProperty =
            DependencyProperty.RegisterAttached("IsDragSource", typeof(bool), typeof(DragDrop), new UIPropertyMetadata(false, OnIsDragSourceChanged));

        public static readonly DependencyProperty IsDropTargetProperty =
            DependencyProperty.RegisterAttached("IsDropTarget", typeof(bool), typeof(DragDrop), new UIPropertyMetadata(false, OnIsDropTargetChanged));

        public static readonly DependencyProperty DragHandlerProperty =
            DependencyProperty.RegisterAttached("DragHandler", typeof(IDragSource), typeof(DragDrop));

        public static readonly DependencyProperty DropHandlerProperty =
            DependencyProperty.RegisterAttached("DropHandler", typeof(IDropTarget), typeof(DragDrop));

        private static readonly IDragSource DefaultDragHandler = new DefaultDragHandler();
        private static readonly IDropTarget DefaultDropHandler = new DefaultDropHandler();
        private static Point _dragStartPosition;
        private static DragInfo _dragInfo;

        public static bool GetIsDragSource(UIElement target) => (bool)target.GetValue(IsDragSourceProperty);

        public static void SetIsDragSource(UIElement target, bool value) => target.SetValue(IsDragSourceProperty, value);

        public static bool GetIsDropTarget(UIElement target) => (bool)target.GetValue(IsDropTargetProperty);

        public static void SetIsDropTarget(UIElement target, bool value) => target.SetValue(IsDropTargetProperty, value);

        public static IDragSource GetDragHandler(UIElement target) => (IDragSource)target.GetValue(DragHandlerProperty);

        public static void SetDragHandler(UIElement target, IDragSource value) => target.SetValue(DragHandlerProperty, value);

        public static IDropTarget GetDropHandler(UIElement target) => (IDropTarget)target.GetValue(DropHandlerProperty);

        public static void SetDropHandler(UIElement target, IDropTarget value) => target.SetValue(DropHandlerProperty, value);

        private static void OnIsDragSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.PreviewMouseLeftButtonDown -= DragSourceOnPreviewMouseLeftButtonDown;
            element.PreviewMouseMove -= DragSourceOnPreviewMouseMove;
            if ((bool)e.NewValue)
            {
                element.PreviewMouseLeftButtonDown += DragSourceOnPreviewMouseLeftButtonDown;
                element.PreviewMouseMove += DragSourceOnPreviewMouseMove;
            }
        }

        private static void OnIsDropTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (UIElement)d;
            element.AllowDrop = (bool)e.NewValue;
            element.PreviewDragOver -= DropTargetOnDragOver;
            element.PreviewDrop -= DropTargetOnDrop;
            if ((bool)e.NewValue)
            {
                element.PreviewDragOver += DropTargetOnDragOver;
                element.PreviewDrop += DropTargetOnDrop;
            }
        }

        private static void DragSourceOnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragInfo = null;
            var itemsControl = sender as ItemsControl;
            var container = WpfCommon.GetVisualAncestor<FrameworkElement>(e.OriginalSource as DependencyObject);
            if (itemsControl == null || container == null)
                return;

            var item = itemsControl.ItemContainerGenerator.ItemFromContainer(WpfCommon.GetVisualAncestor<ListBoxItem>(container) ?? (DependencyObject)container);
            if (item == DependencyProperty.UnsetValue)
                item = container.DataContext;
            if (item == null || item == itemsControl.DataContext)
                return;

            var selected = (itemsControl as MultiSelector)?.SelectedItems ?? (itemsControl as ListBox)?.SelectedItems;
            IEnumerable items = selected != null && selected.Contains(item) ? selected.Cast<object>().ToList() : new[] { item };
            _dragInfo = new DragInfo(itemsControl.ItemsSource ?? itemsControl.Items, items);
            _dragStartPosition = e.GetPosition((IInputElement)sender);
        }

        private static void DragSourceOnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_dragInfo == null || e.LeftButton != MouseButtonState.Pressed)
                return;

            var position = e.GetPosition((IInputElement)sender);
            if (System.Math.Abs(position.X - _dragStartPosition.X) < SystemParameters.MinimumHorizontalDragDistance
                && System.Math.Abs(position.Y - _dragStartPosition.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            var dragInfo = _dragInfo;
            (GetDragHandler((UIElement)sender) ?? DefaultDragHandler).StartDrag(dragInfo);
            if (dragInfo.Effects != DragDropEffects.None && dragInfo.Data != null)
            {
                System.Windows.DragDrop.DoDragDrop((DependencyObject)sender, new DataObject(typeof(DragInfo), dragInfo), dragInfo.Effects);
            }
            _dragInfo = null;
        }

        private static DropInfo CreateDropInfo(object sender, DragEventArgs e)
        {
            var dragInfo = e.Data.GetData(typeof(DragInfo)) as DragInfo;
            var itemsControl = sender as ItemsControl;
            if (dragInfo == null || itemsControl == null)
                return null;

            var target = (IEnumerable)itemsControl.ItemsSource ?? itemsControl.Items;
            var insertIndex = itemsControl.Items.Count;
            var container = WpfCommon.GetVisualAncestor<FrameworkElement>(e.OriginalSource as DependencyObject);
            if (container != null && container.DataContext != itemsControl.DataContext)
            {
                var index = itemsControl.Items.IndexOf(container.DataContext);
                if (index >= 0)
                    insertIndex = index;
            }
            return new DropInfo(dragInfo.Data, target, insertIndex, dragInfo);
        }

        private static void DropTargetOnDragOver(object sender, DragEventArgs e)
        {
            var dropInfo = CreateDropInfo(sender, e);
            if (dropInfo != null)
            {
                (GetDropHandler((UIElement)sender) ?? DefaultDropHandler).DragOver(dropInfo);
                e.Effects = dropInfo.Effects;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            e.Handled = true;
        }

        private static void DropTargetOnDrop(object sender, DragEventArgs e)
        {
            var dropInfo = CreateDropInfo(sender, e);
            if (dropInfo == null)
                return;

            var handler = GetDropHandler((UIElement)sender) ?? DefaultDropHandler;
            handler.DragOver(dropInfo);
            if (dropInfo.Effects != DragDropEffects.None)
                handler.Drop(dropInfo);
            e.Handled = true;
        }
    }
}
