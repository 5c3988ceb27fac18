namespace MelbeVex.Ui.Infrastructure.Common
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Walks the visual tree up to an ancestor or down to all descendants of a type.
    /// </summary>
    public static class WpfCommon
    {
        /// <summary>
        /// The element itself counts; null when no ancestor has the type.
        /// </summary>
        public static T GetVisualAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = element is Visual || element is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(element)
                    : LogicalTreeHelper.GetParent(element);
            }

            return (T)element;
        }

        /// <summary>
        /// Depth first, parents before their children; the element itself is not included.
        /// </summary>
        public static IEnumerable<T> GetVisualDescendents<T>(this DependencyObject element) where T : DependencyObject
        {
            var count = VisualTreeHelper.GetChildrenCount(element);
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match)
                    yield return match;

                foreach (var descendant in child.GetVisualDescendents<T>())
                    yield return descendant;
            }
        }
    }
}
