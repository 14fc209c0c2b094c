/*
 * Keeps the left tab strip and the selected library's data in step, and handles moving between its
 * tabs. UpdateThisLib reorders the dsfoo32ro32o90s3 entry list to follow tab order.
 * UpdateSelectedItemName pushes a tab's edited header text into both entry lists and queues a
 * rename command on the main window's file command stack. DoubleCheckItems compares the two
 * orders. The keyboard, context-menu and helper paths share one pattern: find the
 * VirtualizingLeftTabPanel in the visual tree, bring the tab into view, select it and focus it.
 * Entries are matched to tabs by comparing each tab's Tag text with an entry's ID or
 * adfs234dfsdfd.
 */
namespace SyleVia.Tab.Left
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Automation.Peers;
    using System.Windows.Automation.Provider;
    using System.Windows.Media;
    using SyleVia.BookData;
    using System.Windows.Automation;
    using System.Windows.Documents;

    public partial class LeftTabControl : TabControl, IDisposable {
        
        /// <summary>
        /// If Current Tab Control is The Selected Lib in Explorer List, Can Change Project Structure and Save to File.
        /// </summary>
        public void UpdateThisLib()
        { 
            if(IsWorkingOnData)return;
            if (this != allControls.dfd967856dfg) return;
            if (allLibs == null || allLibs.dsfoo32ro32o90s3 == null) return;
            
            // kjfgh34fgdhhgf runs before either list is read. rte4rtertre runs only at the end of
            // a completed reorder, so the empty-tab and count-mismatch returns below skip it.
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            List<sdf3423dsfsd> temp = new List<sdf3423dsfsd>();
            
            // With no tabs left, both lists and y4543dsfs3432dfd are emptied instead of reordered.
            if (this.Items.Count == 0 && allLibs!=null && allLibs.dsfoo32ro32o90s3 != null)
            {
                allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Clear();
                allLibs.dsfoo32ro32o90s3.sdf34e23fds.Clear();
                allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd = null;
                return;
            }

            // When the tab count differs from the entry count, the list keeps its current order.
            if (this.Items.Count != allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count)
                return;

            // For each tab in order, the first entry whose ID equals the tab's Tag text moves into
            // temp and leaves the source list. Later tabs then search only the remaining entries,
            // so no entry is taken twice. Example: tabs tagged B, A, C over entries [A, B, C] give
            // temp [B, A, C].
            for (int i = 0; i < this.Items.Count; i++)
            {
                for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; j++)
                {
                    if ((this.Items[i] as LeftTabItem).Tag != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[j].ID == (this.Items[i] as LeftTabItem).Tag.ToString())
                        {
                            temp.Add(allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[j]);
                            allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.RemoveAt(j);
                            break;
                        }
                    }
                }
            }

            // Entries no tab matched are appended after the matched ones in their old relative
            // order. If nothing matched, the list keeps its order.
            if(temp.Count > 0)
            {
                temp.AddRange(allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs);
                allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Clear();
                allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.AddRange(temp);
            }

            allLibs.dsfoo32ro32o90s3.rte4rtertre();
        }

        #region KeyDown
        /// <summary>
        /// Moves the selection one tab forward for a positive direction and one tab back otherwise,
        /// so zero also counts as backward. At either end it stops instead of wrapping. The new tab
        /// is scrolled into view when the panel is found, and is focused either way.
        /// </summary>
        private void shuffSelectedItem(int direction)
        {
            if (direction > 0)
            {
                if (this.SelectedIndex < this.Items.Count - 1)
                {
                    this.SelectedIndex++;
                    var item = this.Items[this.SelectedIndex] as LeftTabItem;
                    if (item != null)
                    {
                        VirtualizingLeftTabPanel tabPanel = LeftTabControl.FindVirtualizingTabPanel(this);
                        if (tabPanel != null)
                            tabPanel.MakeVisible(item, Rect.Empty);

                        item.Focus();
                    }
                }
            }
            else
            {
                if (this.SelectedIndex > 0)
                {
                    this.SelectedIndex--;
                    var item = this.Items[this.SelectedIndex] as LeftTabItem;
                    if (item != null)
                    {
                        VirtualizingLeftTabPanel tabPanel = LeftTabControl.FindVirtualizingTabPanel(this);
                        if (tabPanel != null)
                            tabPanel.MakeVisible(item, Rect.Empty);
                        item.Focus();
                    }
                }
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Items added as LeftTabItem serve as their own containers. Any other item gets a new
        /// LeftTabItem from GetContainerForItemOverride.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is LeftTabItem;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new LeftTabItem();
        }

        /// <summary>
        /// Home and End jump to the last and first tab. Any other key leaves item null and goes to
        /// the base handler. With no tabs at all the method returns before the base handler, so no
        /// key reaches it.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (this.Items.Count == 0) return;

            LeftTabItem item = null;

            switch (e.Key)
            {
                case Key.End:
                    {
                        item = (this.Items[this.Items.Count - 1] as LeftTabItem);
                        break;
                    }
                case Key.Home:
                    {
                        item = (this.Items[0] as LeftTabItem);
                        break;
                    }
            }

            VirtualizingLeftTabPanel tabPanel = LeftHelper.FindVirtualizingTabPanel(this);
            // The key counts as handled only if focus actually moved to the tab; otherwise the
            // base TabControl still processes it. A first or last item that is not a LeftTabItem
            // is null here and also falls through.
            if (tabPanel != null && item != null)
            {
                tabPanel.MakeVisible(item, Rect.Empty);
                this.SelectedItem = item;
                e.Handled = item.Focus();
            }

            if (!e.Handled)
                base.OnPreviewKeyDown(e);
        }
        #endregion

        private void ContextMenuItem_Click(Object sender, RoutedEventArgs e)
        {
            var item = sender as MenuItem;
            int index;
            // The clicked menu item's Tag carries the target tab's index as text, and a Tag that
            // does not parse is ignored. Selection changes only when the tab panel is found, while
            // focus is always attempted.
            if (item != null && int.TryParse(item.Tag.ToString(), out index))
            {
                var tabItem = this.Items[index] as LeftTabItem;
                if (tabItem != null)
                {
                    VirtualizingLeftTabPanel tabPanel = LeftHelper.FindVirtualizingTabPanel(this);
                    if (tabPanel != null)
                    {
                        this.SelectedIndex = index;
                        tabPanel.MakeVisible(tabItem, Rect.Empty);
                    }
                    tabItem.Focus();
                }
            }
        }

        /// <summary>
        /// find parent control with type of current control, ( find parent of page recursively. )
        /// </summary>
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            // The search starts at the visual parent, so outerDepObj itself is never returned even
            // when it is a T. It climbs until it finds a T, or returns null at the root.
            DependencyObject dObjReal = VisualTreeHelper.GetParent(outerDepObj);
            if (dObjReal == null) return null;
            if(dObjReal is T) return dObjReal as T;
            while (dObjReal != null)
            {
                if (dObjReal is T)
                {
                    return (T)dObjReal;
                }

                dObjReal = VisualTreeHelper.GetParent(dObjReal);
            }

            return null;
        }

        /// <summary>
        /// Search for an element of a certain type in the visual tree.
        /// </summary>    
        /// <param name="visual">The parent element.</param>
        public static VirtualizingLeftTabPanel FindVirtualizingTabPanel(Visual visual)
        {

            if (visual == null)
            {
                return null;
            }

            // Depth-first search: each child is tested, then its whole subtree is searched before
            // the next sibling, so the first panel in that order is returned. Children that are
            // not a Visual, such as a Visual3D, are skipped.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                Visual child = VisualTreeHelper.GetChild(visual, i) as Visual;
                if (child != null)
                {
                    if (child is VirtualizingLeftTabPanel)
                        return (VirtualizingLeftTabPanel)(object)child;

                    VirtualizingLeftTabPanel t = LeftTabControl.FindVirtualizingTabPanel(child);
                    if (t != null)
                        return (VirtualizingLeftTabPanel)(object)t;
                }
            }

            return null;
        }
        #region Methods

        internal void RemoveItem(LeftTabItem item)
        {
            // TabItemClosing is raised with the tab as sender and can stop the removal through
            // Cancel. TabItemClosed is raised with this control as sender, even when the tab was
            // not in Items.
            LeftTabItemCancelEventArgs args = new LeftTabItemCancelEventArgs(item);
            if (this.TabItemClosing != null) { this.TabItemClosing(item, args); }   
            if (args.Cancel) { return; }

            if (this.Items.Contains(item)) { this.Items.Remove(item); }

            if (this.TabItemClosed != null) { this.TabItemClosed(this, new LeftTabItemEventArgs(item)); }
        }

        public void BringRightPanelFront(bool IsDefault)
        {
            // Looks up the control by its registered name on the main window and selects the first
            // tab whose TextBlock header equals the localized Titles string. Tabs with other
            // header types are skipped. When IsDefault is false, the main window's OpenTabs is
            // also called. If no tab matches, nothing happens.
            TabControl RightTopTabControl = (Application.Current.MainWindow.FindName("RightTopTabControl") as TabControl);
            if (RightTopTabControl == null) return;
            foreach (TabItem item in RightTopTabControl.Items)
            {
                if (item.Header is TextBlock)
                {
                    TextBlock tb = (item.Header as TextBlock);
                    if (tb.Text != null && tb.Text == SyleVia.Resources.Languages.Strings.Titles)
                    {
                        RightTopTabControl.SelectedItem = item;
                        if (IsDefault) break;
                        (Application.Current.MainWindow as mainWindow).OpenTabs();
                        break;
                    }
                }
            }
        }

        public void UpdateSelectedItemName(String OldName, LeftTabItem lti)
        {
            if (lti != null) {
                // The header TextBlock is found using the tab's Tag text as the element name.
                // Unchanged text ends the method before any data is touched.
                var txtblk = UIChildFinder.FindChild(lti, lti.Tag.ToString()) as TextBlock;
                if (txtblk != null && lti.Tag!=null) {
                    if (txtblk.Text == OldName) return;
                    // Collects each distinct sdf32432dsfsdf value across sdf34e23fds, read after
                    // kjfgh34fgdhhgf, as the name list that FindNextName receives.
                    List<string> templist = new List<string>();
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++) {
                        if (!templist.Contains(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdf32432dsfsdf))
                            templist.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdf32432dsfsdf);
                    }
                    // An over-long name keeps its first MAX_NAME_LENGTH - 20 characters, then
                    // "...", then its last 17, so the result is exactly MAX_NAME_LENGTH long. With
                    // a limit of 50, a 60-character name becomes 30 + 3 + 17 = 50 characters.
                    if (txtblk.Text.Length > Utilities.Utilities.MAX_NAME_LENGTH)
                    {
                        txtblk.Text = txtblk.Text.Substring(0, Utilities.Utilities.MAX_NAME_LENGTH - 20) + "..." + txtblk.Text.Substring(txtblk.Text.Length - 17, 17);
                    }
                    txtblk.Text = Utilities.Utilities.FindNextName(txtblk.Text, templist);

                    // Only the first entry whose adfs234dfsdfd equals the tab's Tag is renamed.
                    // The new value is written between calls to fghfgh443rfgrnuy56tgh and
                    // fhfg546hggfh5654gfg. A RenameTopCatCommandItem holding the old and new names
                    // and the library, entry, control and tab IDs is then queued on the main
                    // window's stack.
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; ++i)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == lti.Tag.ToString())
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].sdf32432dsfsdf = txtblk.Text;
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
                            // FileCommandStack.IsWorkingOnFiles is static and is true only while
                            // the command is built and enqueued.
                            SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = true;
                            SyleVia.Controls.RenameTopCatCommandItem fci = new SyleVia.Controls.RenameTopCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack);
                            fci.TabType = SyleVia.Controls.TabControlType.LeftTabControl;
                            fci.CreatedTimeTick = DateTime.Now.Ticks;
                            fci.LibID = allLibs.sdfsdf32343232sdf32;
                            fci.TopCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd;
                            fci.RenamedName = txtblk.Text;
                            // A null or empty old name is recorded as a single space.
                            if (String.IsNullOrEmpty(OldName))
                            {
                                fci.OrigName = " ";
                            }
                            else
                            {
                                fci.OrigName = OldName;
                            }
                            if (this.Tag != null) fci.TabControlID = this.Tag.ToString();
                            if (lti.Tag != null) fci.TabItemID = lti.Tag.ToString();
                            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(fci);
                            SyleVia.Controls.FileCommandStack.IsWorkingOnFiles = false;
                            break;
                        }
                    }

                    // The entry in sdf3423dsfgefs with the matching ID gets the same final text,
                    // so both lists agree before rte4rtertre runs.
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; ++i)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID == lti.Tag.ToString()) {
                            allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].Name = txtblk.Text;
                            break;
                        }
                    }
                    allLibs.dsfoo32ro32o90s3.rte4rtertre();
                }
            }
        }


        public void DoubleCheckItems()
        {
            bool IsAllValid = true;
            // Re-reads allLibs from the main window on each call, then runs three checks in turn.
            // First, entry and tab counts must be equal. Second, when this control has a Tag, the
            // selected tab's Tag must equal y4543dsfs3432dfd. Third, entry IDs must follow tab
            // order position by position. A failed check sets IsAllValid to false and skips the
            // later checks.
            allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
            if (allLibs == null) return;
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count != this.Items.Count)
                IsAllValid = false;
            if (IsAllValid && this.Tag != null && (this.SelectedItem as LeftTabItem).Tag.ToString() != allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                IsAllValid = false;
            if (IsAllValid)
            {
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID != (this.Items[i] as LeftTabItem).Tag.ToString()) {
                        IsAllValid = false;
                        break;
                    }
                }
            }
        }
        #endregion Methods
    }

    /// <summary>
    /// Carries the affected tab for TabItemClosed.
    /// </summary>
    public class LeftTabItemEventArgs : EventArgs {
        private LeftTabItem _item;
        public LeftTabItem TabItem {
            get { return _item; }
        }

        public LeftTabItemEventArgs(LeftTabItem item) {
            _item = item;
        }
    }

    /// <summary>
    /// Carries the tab for TabItemClosing; handlers set the inherited Cancel to keep the tab open.
    /// </summary>
    public class LeftTabItemCancelEventArgs : CancelEventArgs {
        private LeftTabItem _item;
        public LeftTabItem TabItem {
            get { return _item; }
        }

        public LeftTabItemCancelEventArgs(LeftTabItem item) {
            _item = item;
        }
    }
}
