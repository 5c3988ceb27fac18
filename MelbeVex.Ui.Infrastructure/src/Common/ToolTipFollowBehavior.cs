/*
 * Attached Enable property that makes a ToolTip follow the mouse while it is open. Setting it
 * subscribes to Opened. Each opening attaches a MouseMove handler to the tooltip's PlacementTarget
 * that moves the tooltip next to the pointer, plus a Closed handler that detaches both, so the
 * tracking handlers exist only between an open and its close.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MelbeVex.Ui.Infrastructure.Common
{
    public class ToolTipFollowBehavior
    {
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(ToolTipFollowBehavior),
                new PropertyMetadata(false, OnEnableChanged));

        public static bool GetEnable(DependencyObject element)
        {
            return (bool)element.GetValue(EnableProperty);
        }

        public static void SetEnable(DependencyObject element, bool value)
        {
            element.SetValue(EnableProperty, value);
        }

        private static void OnEnableChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var toolTip = d as ToolTip;

            if (toolTip != null)
            {
                toolTip.Opened += (sender, args) =>
                {
                    // PlacementTarget is read at open time, so the tooltip tracks whichever
                    // element it is currently shown for.
                    var target = toolTip.PlacementTarget;
                    if (target != null)
                    {
                        MouseEventHandler onMove = (sender1, args1) =>
                        {
                            // Relative placement measures the offsets from the target's top-left
                            // corner, matching the position taken relative to the sender, which is
                            // the target; e.g. a pointer at (40, 25) puts the tooltip at (50, 35).
                            toolTip.Placement = PlacementMode.Relative;
                            toolTip.HorizontalOffset =
                                args1.GetPosition((IInputElement)sender1).X + 10; // Plus the width of your Cursor
                            toolTip.VerticalOffset =
                                args1.GetPosition((IInputElement)sender1).Y + 10; // Plus the height of your Cursor
                        };
                        target.MouseMove += onMove;
                        // Declared before it is assigned so the lambda can refer to itself and
                        // unsubscribe from Closed.
                        RoutedEventHandler onClosed = null;
                        onClosed = (sender2, args2) =>
                        {
                            target.MouseMove -= onMove;
                            toolTip.Closed -= onClosed;
                        };
                        toolTip.Closed += onClosed;
                    }
                };
            }
        }
    }
}
