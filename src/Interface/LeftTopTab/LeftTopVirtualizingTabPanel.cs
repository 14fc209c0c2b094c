using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using SyleVia.Interface.Tab;

namespace SyleVia.Interface.LeftTopTab
{
    /// <summary>
    /// The library strip's panel: lays tabs out like CustomVirtualizingTabPanel and keeps the
    /// saved library order in step with the tabs.
    /// </summary>
    public class LeftTopVirtualizingTabPanel : CustomVirtualizingTabPanel
    {
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            base.OnItemsChanged(sender, args);
            LeftTopTabControl tabControl = this.TemplatedParent as LeftTopTabControl;
            if (IsEnabled == true && tabControl != null)
            {
                tabControl.UpdateAllLibs();
            }
        }
    }
}
