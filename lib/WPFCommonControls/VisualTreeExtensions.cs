namespace WPFCommonControls.ExtensionMethods
{
    using System;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Searches of the visual tree below and above an element.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The first descendant of type T, depth first, that the predicate accepts; the predicate
        /// sees only elements of type T. Null when there is none.
        /// </summary>
        public static T FindChildInVisualTree<T>(this DependencyObject parent, Func<DependencyObject, bool> predicate)
            where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T match && predicate(child))
                {
                    return match;
                }

                var found = child.FindChildInVisualTree<T>(predicate);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// The nearest visual ancestor of type T, or null.
        /// </summary>
        public static T FindVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            var current = VisualTreeHelper.GetParent(element);
            while (current != null && !(current is T))
            {
                current = VisualTreeHelper.GetParent(current);
            }

            return current as T;
        }
    }
}
