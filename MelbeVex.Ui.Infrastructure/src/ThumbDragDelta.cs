/*
 * Adds an attachable Command to a Thumb: while a command is set, each drag step executes it with a
 * new ThumbDragDelta carrying the horizontal and vertical change, and the step is marked handled.
 * The class is both the owner of the attached property and the command parameter type.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MelbeVex.Ui.Infrastructure
{
    public class ThumbDragDelta
    {
        public double HorizontalDelta;
        public double VerticalDelta;

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ThumbDragDelta),
                new UIPropertyMetadata(null, OnCommandChanged));

        public static ICommand GetCommand(DependencyObject o)
        {
            return (ICommand)o.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject o, ICommand value)
        {
            o.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Only Thumbs are wired. Removing the handler before adding it keeps a single handler when
        /// the command is replaced, and a null command detaches it.
        /// </summary>
        private static void OnCommandChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var s = o as Thumb;

            if (s == null) return;

            if (e.NewValue != null)
            {
                s.DragDelta -= Thumb_DragDelta;
                s.DragDelta += Thumb_DragDelta;
            }
            else
            {
                s.DragDelta -= Thumb_DragDelta;
            }
        }

        private static void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            GetCommand((DependencyObject)sender).Execute(new ThumbDragDelta
            {
                HorizontalDelta = e.HorizontalChange,
                VerticalDelta = e.VerticalChange
            });

            // Marking the event handled stops it from bubbling to DragDelta handlers on ancestor
            // elements.
            e.Handled = true;
        }
    }
}
