using System.Windows;
using System.Windows.Media;

namespace SyleVia.Tab.Right
{
    /// <summary>
    /// Static wrappers that only forward to the matching static lookups on RightTabControl.
    /// </summary>
    public class RightHelper
    {
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            return RightTabControl.FindParentControl<T>(outerDepObj);
        }

        public static VirtualizingRightTabPanel FindVirtualizingTabPanel(Visual visual)
        {
            return RightTabControl.FindVirtualizingTabPanel(visual);
        }
    }
}
