using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using SyleVia.Tab.FileMerge;

namespace SyleVia.Tab.Right
{
    /// <summary>
    /// The book strip's panel: one column of rows like VirtualizingFileMergeTabPanel; keeps the
    /// sub category's saved book order in step with the tabs.
    /// </summary>
    public class VirtualizingRightTabPanel : VirtualizingFileMergeTabPanel
    {
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            base.OnItemsChanged(sender, args);
            RightTabControl tabControl = this.TemplatedParent as RightTabControl;
            if (IsEnabled == true && tabControl != null)
            {
                tabControl.UpdateAllBooks();
            }
        }
    }
}
