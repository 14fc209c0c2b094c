using System.Windows;
using System.Windows.Media;
using SyleVia.Interface.LeftTopTab;

namespace SyleVia.Tab.FileMerge
{
    /// <summary>
    /// Static forwarders to LeftTopHelper and FileMergeTabControl. This class holds no state of its
    /// own.
    /// </summary>
    public class FileMergeHelper
    {
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            return LeftTopHelper.FindParentControl<T>(outerDepObj);
        }

        public static VirtualizingFileMergeTabPanel FindVirtualizingTabPanel(Visual visual)
        {
            return FileMergeTabControl.FindVirtualizingTabPanel(visual);
        }
    }
}
