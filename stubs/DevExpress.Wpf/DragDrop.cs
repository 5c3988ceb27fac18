// Stand-in for the DevExpress grid drag-and-drop managers (DevExpress.Xpf.Grid.DragDrop), as
// behaviours attached to a grid: rows dragged from one manager's grid are dropped on another's.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Xpf.Grid
{
    public abstract class DragDropManagerBase : Behavior<FrameworkElement>
    {
        private static DragDropManagerBase _dragSource;

        public bool AllowDrag { get; set; } = true;

        public bool AllowDrop { get; set; } = true;

        public FrameworkElement AssociatedControl => AssociatedObject;

        /// <summary>The rows being dragged (a List&lt;object&gt;).</summary>
        public IList DraggingRows { get; protected set; } = new List<object>();

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.AllowDrop = true;
            AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
            AssociatedObject.DragOver += OnDragOverEvent;
            AssociatedObject.Drop += OnDropEvent;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseMove -= OnPreviewMouseMove;
            AssociatedObject.DragOver -= OnDragOverEvent;
            AssociatedObject.Drop -= OnDropEvent;
            base.OnDetaching();
        }

        protected abstract IList GetSelectedRows();

        public virtual void OnDragOver(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
        }

        protected virtual void OnDrop(DragDropManagerBase sourceManager, UIElement source, Point pt)
        {
        }

        private void OnPreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!AllowDrag || e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
                return;
            DraggingRows = GetSelectedRows().Cast<object>().ToList();
            if (DraggingRows.Count == 0)
                return;
            _dragSource = this;
            System.Windows.DragDrop.DoDragDrop(AssociatedObject, new DataObject(typeof(DragDropManagerBase), this), DragDropEffects.Move);
            _dragSource = null;
        }

        private void OnDragOverEvent(object sender, DragEventArgs e)
        {
            if (_dragSource == null)
                return;
            OnDragOver(_dragSource, _dragSource.AssociatedObject, e.GetPosition(AssociatedObject));
            e.Effects = AllowDrop ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void OnDropEvent(object sender, DragEventArgs e)
        {
            if (_dragSource == null || !AllowDrop)
                return;
            OnDrop(_dragSource, _dragSource.AssociatedObject, e.GetPosition(AssociatedObject));
            e.Handled = true;
        }
    }

    public class GridDragDropManager : DragDropManagerBase
    {
        public GridControl GridControl => AssociatedObject as GridControl;

        /// <summary>The list behind the grid this manager is attached to.</summary>
        public IList ItemsSource => GridControl?.ItemsSource as IList;

        protected override IList GetSelectedRows() => GridControl?.SelectedItems ?? new List<object>();
    }
}
