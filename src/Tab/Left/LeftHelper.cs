using System.Windows;
using System.Windows.Media;

namespace SyleVia.Tab.Left
{
    /// <summary>
    /// Static forwarder to LeftTabControl.FindVirtualizingTabPanel, with no state of its own.
    /// </summary>
    public class LeftHelper
    {
        public static VirtualizingLeftTabPanel FindVirtualizingTabPanel(Visual visual)
        {
            return LeftTabControl.FindVirtualizingTabPanel(visual);
        }
    }
}
