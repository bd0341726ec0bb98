/*
 * Extension methods for walking up the visual tree from an element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace CatchEggs
{
    static class TreeHelpers
    {

        public static IEnumerable<FrameworkElement> GetVisualAncestors(this  FrameworkElement node)
        {
            FrameworkElement current = node;
            // Stops at the root or at the first parent that is not a FrameworkElement. The start
            // node itself is never yielded, and the walk runs lazily.
            while ((current = GetVisualParent(current)) != null)
            {
                yield return current;
            }
        }

        public static FrameworkElement GetVisualParent(this FrameworkElement node)
        {
            return VisualTreeHelper.GetParent(node) as FrameworkElement;
        }
    }
}
