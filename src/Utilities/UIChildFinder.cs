using System.Windows;
using System.Windows.Media;

namespace SyleVia.Tab.Left
{
    /// <summary>
    /// Finds a named element in the visual tree below a parent.
    /// </summary>
    public static class UIChildFinder
    {
        /// <summary>
        /// The first descendant of parent whose Name is childName, or null.
        /// </summary>
        public static DependencyObject FindChild(DependencyObject parent, string childName)
        {
            return FindChild<DependencyObject>(parent, childName);
        }

        /// <summary>
        /// The first descendant of parent of type T whose Name is childName (any T when childName
        /// is null), or null.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null) return null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found)
                {
                    if (childName == null) return found;
                    FrameworkElement fe = child as FrameworkElement;
                    if (fe != null && fe.Name == childName) return found;
                }
                T result = FindChild<T>(child, childName);
                if (result != null) return result;
            }
            return null;
        }
    }
}
