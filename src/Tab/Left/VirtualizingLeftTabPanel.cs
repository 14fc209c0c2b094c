using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using SyleVia.Tab.FileMerge;

namespace SyleVia.Tab.Left
{
    /// <summary>
    /// The top category strip's panel: one column of rows like VirtualizingFileMergeTabPanel;
    /// keeps the library's saved top category order in step with the tabs.
    /// </summary>
    public class VirtualizingLeftTabPanel : VirtualizingFileMergeTabPanel
    {
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            base.OnItemsChanged(sender, args);
            LeftTabControl tabControl = this.TemplatedParent as LeftTabControl;
            if (IsEnabled == true && tabControl != null)
            {
                tabControl.UpdateThisLib();
            }
        }
    }
}
