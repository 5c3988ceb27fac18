/*
 * Attached to a TextBox, switches off the drag source and drop target flags of
 * AttachedDragDropElement while the pointer is over the text box, and switches them back on when
 * the pointer leaves or the text box loses keyboard focus. A mouse press is swallowed and replaced
 * by a queued step that makes the text box's data the current item of the element (when it is a
 * Selector), focuses the text box and selects all of its text. Handlers are wired in OnAttached
 * and removed in OnDetaching.
 */
using DevExpress.Mvvm.UI.Interactivity;
using MelbeVex.Ui.Infrastructure.DragDrop;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;

namespace MelbeVex.Ui.Infrastructure.BasicComponents
{
    public class TextBoxSelectAllWithAsDragDropBehavior : Behavior<TextBox>
    {
        /// <summary>
        /// Bindable in XAML; while it is null, the drag-drop toggling does nothing and no item is
        /// made current.
        /// </summary>
        public static readonly DependencyProperty AttachedDragDropElementProperty = DependencyProperty.Register(
                nameof(AttachedDragDropElement),
                typeof(FrameworkElement),
                typeof(TextBoxSelectAllWithAsDragDropBehavior),
                new PropertyMetadata(default(FrameworkElement)));

        public FrameworkElement AttachedDragDropElement
        {
            get => (FrameworkElement)GetValue(AttachedDragDropElementProperty);
            set => SetValue(AttachedDragDropElementProperty, value);
        }

        private void AssociatedObjectOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            // Pointer entering the text box turns both drag-drop flags off.
            ManageWorkingDragDropBehavior(false);
        }

        private void AssociatedObjectOnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            ManageWorkingDragDropBehavior(true);
        }

        /// <summary>
        /// Focus loss also turns the flags back on, so they are restored by whichever happens, the
        /// mouse leaving or focus moving away.
        /// </summary>
        private void AssociatedObjectOnPreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs keyboardFocusChangedEventArgs)
        {
            ManageWorkingDragDropBehavior(true);
        }

        /// <summary>
        /// Marks the press as handled so default mouse handling does not run, and queues the
        /// selection and focus at Input priority so it runs after the current input event finishes.
        /// </summary>
        private void AssociatedObjectOnPreviewMouseDown(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            // Register as selected item
            // https://stackoverflow.com/questions/5752561/how-to-select-treeview-item-on-right-click-without-setting-datacontext-it-to-nul
            Application.Current.Dispatcher.BeginInvoke(
                                                       DispatcherPriority.Input,
                                                       new Action(
                                                                  () =>
                                                                  {
                                                                      // The behavior may have been detached by the time
                                                                      // the queued action runs, so AssociatedObject is
                                                                      // checked again here.
                                                                      if (AssociatedObject != null)
                                                                      {
                                                                          (AttachedDragDropElement as Selector)?.Items.MoveCurrentTo(AssociatedObject.DataContext);

                                                                          // Focus and Keyboard.Focus are both called, then
                                                                          // SelectAll, so the text box holds keyboard focus
                                                                          // with its whole text selected.
                                                                          AssociatedObject.Focus();
                                                                          Keyboard.Focus(AssociatedObject);
                                                                          AssociatedObject.SelectAll();
                                                                      }
                                                                  }));

            mouseButtonEventArgs.Handled = true;
        }

        /// <summary>
        /// Sets both flags to the same value, true to allow dragging and dropping on the element,
        /// false to block both.
        /// </summary>
        private void ManageWorkingDragDropBehavior(bool isEnable)
        {
            if (AttachedDragDropElement != null)
            {
                DragDrop.DragDrop.SetIsDragSource(AttachedDragDropElement, isEnable);
                DragDrop.DragDrop.SetIsDropTarget(AttachedDragDropElement, isEnable);
            }
        }

        #region Overrides of Behavior

        /// <summary>
        /// Called after the behavior is attached to an object.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            // Wires four handlers; OnDetaching must remove the same four.
            if (AssociatedObject != null)
            {
                // PreviewMouseDown required for sidebar (serialport) inside tab - because mouse together with focus won't work
                AssociatedObject.PreviewMouseDown += AssociatedObjectOnPreviewMouseDown;

                AssociatedObject.PreviewLostKeyboardFocus += AssociatedObjectOnPreviewLostKeyboardFocus;

                AssociatedObject.MouseEnter += AssociatedObjectOnMouseEnter;
                AssociatedObject.MouseLeave += AssociatedObjectOnMouseLeave;
            }
        }

        /// <summary>
        /// Called when detaching from an object.
        /// </summary>
        protected override void OnDetaching()
        {
            // Handlers are removed before base.OnDetaching, while AssociatedObject is still set.
            if (AssociatedObject != null)
            {
                AssociatedObject.PreviewMouseDown -= AssociatedObjectOnPreviewMouseDown;

                AssociatedObject.PreviewLostKeyboardFocus -= AssociatedObjectOnPreviewLostKeyboardFocus;

                AssociatedObject.MouseEnter -= AssociatedObjectOnMouseEnter;
                AssociatedObject.MouseLeave -= AssociatedObjectOnMouseLeave;
            }

            base.OnDetaching();
        }

        #endregion Overrides of Behavior
    }
}
