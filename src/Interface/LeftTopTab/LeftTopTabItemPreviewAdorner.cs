using System.Windows;
using System.Windows.Documents;
using SyleVia.Interface.Tab;

namespace SyleVia.Interface.LeftTopTab
{
    /// <summary>
    /// Drag preview of one library tab: the image of CustomTabItemPreviewAdorner for a single tab.
    /// </summary>
    public class LeftTopTabItemPreviewAdorner : CustomTabItemPreviewAdorner
    {
        public LeftTopTabItemPreviewAdorner(UIElement adornedElement, double opacity, AdornerLayer layer)
            : base(adornedElement, null, opacity, layer)
        {
        }
    }
}
