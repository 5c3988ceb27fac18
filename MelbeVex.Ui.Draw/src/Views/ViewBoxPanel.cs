/*
 * Panel that stacks its children vertically and scales them uniformly, so their combined natural
 * height fills the available height. Measure computes the scale, and Arrange applies it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelbeVex.Ui.Draw.Views
{
    public class ViewBoxPanel : Panel
    {
        #region Private Fields

        private double _scale;

        #endregion Private Fields

        #region Protected Methods

        protected override Size ArrangeOverride(Size finalSize)
        {
            Transform tsfm = new ScaleTransform(_scale, _scale);
            double verticalSize = 0;

            foreach (UIElement child in Children)
                try
                {
                    child.RenderTransform = tsfm;
                    // Each child sits at the scaled sum of the heights above it. It is given a
                    // width of finalSize.Width / scale, which the scale transform enlarges back to
                    // the full width.
                    child.Arrange(new Rect(new Point(0, _scale * verticalSize), new Size(finalSize.Width / _scale, child.DesiredSize.Height)));
                    verticalSize += child.DesiredSize.Height;
                }
                catch (Exception)
                {
                }

            return finalSize;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double verticalSize = 0;
            // Unlimited space lets each child report its natural height.
            Size areaAvailabled = new Size(double.PositiveInfinity, double.PositiveInfinity);

            foreach (UIElement child in Children)
            {
                child.Measure(areaAvailabled);

                verticalSize += child.DesiredSize.Height;
            }

            // Available height divided by the total natural height; for example, 600 available
            // with children of 200 and 100 gives a scale of 2.
            _scale = availableSize.Height / verticalSize;

            return availableSize;
        }

        #endregion Protected Methods
    }
}
