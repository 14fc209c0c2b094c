/*
 * Handles the context-menu clicks of a custom tab item, choosing one branch by the clicked
 * MenuItem's Tag string. The branches move items to the front or back, undo or redo, reorder,
 * delete all or selected items, change the multi-selection, copy, cut and paste, or import PDF
 * files. The first, last and sort branches snapshot the item order before changing anything and
 * then enqueue a ChangeOrderSubCatCommandItem on the main window's MyFileCommandStack, with
 * FileCommandStack.IsWorkingOnFiles set true around the enqueue. The two delete branches enqueue a
 * RemoveSubCatCommandItem, purge entries from lock-guarded shared lists, queue RemoveFileInfo
 * records and make sure a 5-second DispatcherTimer is running. Copy and cut state lives in static
 * members of RightTabControl, CustomTabControl and LeftTabControl, and several branches reset all
 * three.
 */
namespace SyleVia.Interface.Tab
{
    using SyleVia.BookData;
    using SyleVia.Controls;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Threading;
    using SyleVia;
    using SyleVia.Tab.Left;
    using SyleVia.Tab.Right;
    using SyleVia.Resources.Languages;

    public partial class CustomTabItem : TabItem, IDisposable
    {
        #region ContextMenuItem_Click
        /// <summary>
        /// Returns at once when the sender is not a MenuItem. Otherwise at most one branch of the
        /// else-if chain runs, because each compares the Tag with a different literal. A branch
        /// that sets IsWorkingOnUI causes the shared refresh at the end of the method. The undo,
        /// redo, Copy and Cut branches never set it, so they skip that refresh.
        /// </summary>
        private void ContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Collects whether the chosen branch touched the displayed items. It is read once,
            // after the branch chain, to decide whether the sdf34e23fds entry for the current
            // y4543dsfs3432dfd gets its fhfg546hggfh5654gfg call.
            bool IsWorkingOnUI = false;
            // The `as` cast yields null for any sender that is not a MenuItem, and that null is
            // the only reason for the early return below.
            MenuItem mm = sender as MenuItem;
            if (mm == null)
            { return; }
            else
            {
                IsWorkingOnUI = false;
                // Tag is an object, so Equals compares by value when the Tag holds a string. A Tag
                // that matches none of the literals falls through every branch and leaves
                // IsWorkingOnUI false.
                if (mm.Tag.Equals("first"))
                {
                    #region first
                    // tb and orj hold the current dsfsdfs33qdcgdfds object and its adf4ygfgh54fg
                    // value as they are before the move. Both are handed to the command item at
                    // the end of this branch. They stay null when allLibs or dsfoo32ro32o90s3 is
                    // null.
                    fds43r45342dd tb = null;
                    List<sdf3423dsfsd> ll = new List<sdf3423dsfsd>();
                    string orj = null;
                    if (allLibs != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3 != null)
                        {
                            tb = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                orj = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            }
                        }
                    }

                    // Snapshots every displayed item as a (TextBlock text, Tag) pair in its
                    // current visual order, before any reordering. For items A(tag 1), B(tag 2),
                    // C(tag 3), ll becomes [(A,1),(B,2),(C,3)], and this pre-move order is what
                    // the enqueued command receives. Every entry in Items is treated as a
                    // CustomTabItem through `as`.
                    for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
                    {
                        sdf3423dsfsd thhh = new sdf3423dsfsd((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).TabItemTextBlock.Text, (allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
                        ll.Add(thhh);
                    }
                    // Set before the move so the shared refresh at the end of the method runs
                    // whichever of the two paths below is taken.
                    IsWorkingOnUI = true;
                    // When this item belongs to a non-empty multi-selection, the whole selection
                    // is moved by MoveMultiCustomTabItem(true); the last branch passes false for
                    // the same call. Otherwise only this item is moved, through the data-list path
                    // below.
                    if (MultiSelectedCustomItem.Count > 0 && MultiSelectedCustomItem.Contains(this.Tag.ToString()))
                    {
                        allControls.saddasdweqwewqeqwe.MoveMultiCustomTabItem(true);
                    }
                    else
                    {
                        // Falls back to the main window's allControls when this item has none, and
                        // gives up quietly when neither exists or the tab control is missing.
                        if (allControls == null && Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow)
                        {
                            allControls = (Application.Current.MainWindow as mainWindow).allControls;
                        }
                        if (allControls == null)
                        { return; }
                        if (allControls.saddasdweqwewqeqwe == null)
                        { return; }
                        // IsWorkingOnData stays true while Items is cleared and rebuilt from the
                        // data list, and is set back to false once the rebuild finishes.
                        allControls.saddasdweqwewqeqwe.IsWorkingOnData = true;
                        if (allLibs != null)
                        {
                            if (allControls.saddasdweqwewqeqwe.Tag != null)
                            {
                                if (allLibs.dsfoo32ro32o90s3 != null)
                                {
                                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                                    {
                                        // The data list is reordered only when y4543dsfs3432dfd
                                        // equals the tab control's Tag as a string. When they
                                        // differ, the list keeps its order, but the UI below is
                                        // still cleared and rebuilt from it.
                                        if (allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == allControls.saddasdweqwewqeqwe.Tag.ToString())
                                        {
                                            // Finds the first entry whose ID equals this item's
                                            // Tag and moves a two-field copy of it (Name, ID) to
                                            // index 0. For entries [X,Y,Z] with this item being Z,
                                            // RemoveAt(2) gives [X,Y] and Insert(0) gives [Z,X,Y].
                                            // The break stops after the first match, so any later
                                            // duplicate ID stays where it is.
                                            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Count; j++)
                                            {
                                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[j].ID == this.Tag.ToString())
                                                {
                                                    sdf3423dsfsd bb = new sdf3423dsfsd(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[j].Name, allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[j].ID);
                                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.RemoveAt(j);
                                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Insert(0, bb);
                                                    break;
                                                }
                                            }
                                            // Called after the loop whether or not a matching ID
                                            // was found, so it also runs when nothing moved.
                                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();

                                        }
                                    }
                                }
                            }
                        }

                        // The displayed items are thrown away and rebuilt one by one from
                        // dfg434dgdf, so the visual order matches the data order. Only the entry
                        // whose ID equals adf4ygfgh54fg is added with true as the third argument;
                        // every other entry gets false.
                        allControls.saddasdweqwewqeqwe.Items.Clear();
                        if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                        {
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Count; i++)
                                {
                                    string ns = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].Name;
                                    string id = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID;
                                    if (id == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg)
                                    {
                                        allControls.saddasdweqwewqeqwe.AddNewUIOnlySecondaryCat(ns, id, true);
                                    }
                                    else
                                    {
                                        allControls.saddasdweqwewqeqwe.AddNewUIOnlySecondaryCat(ns, id, false);
                                    }
                                }
                            }
                        }

                        allControls.saddasdweqwewqeqwe.IsWorkingOnData = false;
                        // Index 0 now holds the moved item whenever its ID was found, so selecting
                        // it, bringing it into view and adding the highlight adorner all act on
                        // the item just moved.
                        allControls.saddasdweqwewqeqwe.SelectedIndex = 0;
                        // FindName searches the applied control template. It yields null when the
                        // template has no element called PART_TabPanel, or when that element is
                        // not a CustomVirtualizingTabPanel, and in that case the scroll into view
                        // is skipped.
                        CustomVirtualizingTabPanel PART_TabPanel = allControls.saddasdweqwewqeqwe.Template.FindName("PART_TabPanel", allControls.saddasdweqwewqeqwe) as CustomVirtualizingTabPanel;
                        if (PART_TabPanel != null)
                        {
                            PART_TabPanel.MakeVisible(allControls.saddasdweqwewqeqwe.Items[0] as Visual, Rect.Empty);
                        }
                        (allControls.saddasdweqwewqeqwe.Items[0] as CustomTabItem).CreateHighLightAdorner();
                    }

                    // IsWorkingOnFiles is static and stays true only while the command item is
                    // built and enqueued, then goes back to false.
                    FileCommandStack.IsWorkingOnFiles = true;
                    // The command receives the stack it belongs to plus tb, orj and the pre-move
                    // snapshot ll. Any later undo of this move can therefore only draw on the
                    // order as it was before the click.
                    ChangeOrderSubCatCommandItem bvb = new ChangeOrderSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, tb, orj, ll);
                    bvb.TabType = TabControlType.CustomTabControl;
                    // DateTime.Now.Ticks counts 100-nanosecond intervals of local time, so two
                    // commands created in the same click still get distinct or non-decreasing
                    // values.
                    bvb.CreatedTimeTick = DateTime.Now.Ticks;
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        // TabControlID is set only when the main window is a mainWindow with
                        // allControls; otherwise the property keeps whatever value the command
                        // item starts with.
                        bvb.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.sada5643543;
                    }
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(bvb);
                    FileCommandStack.IsWorkingOnFiles = false;
                    #endregion
                }
                else if (mm.Tag.Equals("last"))
                {
                    #region last
                    // Same pre-move capture as the first branch: the current dsfsdfs33qdcgdfds
                    // object and its adf4ygfgh54fg, both null when the chain of owners is
                    // incomplete.
                    fds43r45342dd tb = null;
                    string orj = null;
                    if (allLibs != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3 != null)
                        {
                            tb = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                orj = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            }
                        }
                    }
                    // Snapshot of the visual order before the move, built exactly as in the first
                    // branch and passed unchanged to the command at the end.
                    List<sdf3423dsfsd> ll = new List<sdf3423dsfsd>();
                    for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
                    {
                        sdf3423dsfsd thhh = new sdf3423dsfsd((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).TabItemTextBlock.Text, (allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
                        ll.Add(thhh);
                    }
                    IsWorkingOnUI = true;
                    if (MultiSelectedCustomItem.Count > 0 && MultiSelectedCustomItem.Contains(this.Tag.ToString()))
                    {
                        // The multi-selection is moved by the same call as in the first branch,
                        // with false instead of true.
                        allControls.saddasdweqwewqeqwe.MoveMultiCustomTabItem(false);
                    }
                    else
                    {
                        // Same guarded path as the first branch, except that allControls is used
                        // directly instead of being resolved from the main window first.
                        allControls.saddasdweqwewqeqwe.IsWorkingOnData = true;
                        if (allLibs != null)
                        {
                            if (allControls.saddasdweqwewqeqwe.Tag != null)
                            {
                                if (allLibs.dsfoo32ro32o90s3 != null)
                                {
                                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                                    {
                                        if (allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd == allControls.saddasdweqwewqeqwe.Tag.ToString())
                                        {
                                            // Moves the first entry whose ID equals this item's
                                            // Tag to the end. For [X,Y,Z] with this item being X,
                                            // RemoveAt(0) gives [Y,Z]. Count is then 2, and
                                            // Insert(2) appends, giving [Y,Z,X]. Reading Count
                                            // after RemoveAt is what places the entry at the new
                                            // end.
                                            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Count; j++)
                                            {
                                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[j].ID == this.Tag.ToString())
                                                {
                                                    sdf3423dsfsd bb = new sdf3423dsfsd(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[j].Name, allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[j].ID);
                                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.RemoveAt(j);
                                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Insert(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Count, bb);
                                                    break;
                                                }
                                            }
                                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
                                        }
                                    }
                                }
                            }
                        }
                        // Rebuilds the displayed items from the reordered data list with the same
                        // rule: only the entry whose ID equals adf4ygfgh54fg is added with true.
                        allControls.saddasdweqwewqeqwe.Items.Clear();
                        if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                        {
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Count; i++)
                                {
                                    string ns = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].Name;
                                    string id = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID;
                                    if (id == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg)
                                    {
                                        allControls.saddasdweqwewqeqwe.AddNewUIOnlySecondaryCat(ns, id, true);
                                    }
                                    else
                                    {
                                        allControls.saddasdweqwewqeqwe.AddNewUIOnlySecondaryCat(ns, id, false);
                                    }
                                }
                            }
                        }

                        allControls.saddasdweqwewqeqwe.IsWorkingOnData = false;
                        // Count - 1 is the last index, which now holds the moved item. With three
                        // items, SelectedIndex becomes 2 and ind is 2 as well, so selection,
                        // scrolling and highlight all target that same item.
                        allControls.saddasdweqwewqeqwe.SelectedIndex = allControls.saddasdweqwewqeqwe.Items.Count - 1;
                        CustomVirtualizingTabPanel PART_TabPanel = allControls.saddasdweqwewqeqwe.Template.FindName("PART_TabPanel", allControls.saddasdweqwewqeqwe) as CustomVirtualizingTabPanel;
                        int ind = allControls.saddasdweqwewqeqwe.Items.Count - 1;
                        if (PART_TabPanel != null)
                        {
                            PART_TabPanel.MakeVisible(allControls.saddasdweqwewqeqwe.Items[ind] as Visual, Rect.Empty); 
                        }
                        (allControls.saddasdweqwewqeqwe.Items[ind] as CustomTabItem).CreateHighLightAdorner();
                    }

                    // Enqueues a ChangeOrderSubCatCommandItem built from the pre-move tb, orj and
                    // ll, with IsWorkingOnFiles held true only around the enqueue.
                    FileCommandStack.IsWorkingOnFiles = true;
                    ChangeOrderSubCatCommandItem bvb = new ChangeOrderSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, tb, orj, ll);
                    bvb.TabType = TabControlType.CustomTabControl;
                    bvb.CreatedTimeTick = DateTime.Now.Ticks;
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        bvb.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.sada5643543;
                    }
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(bvb);
                    FileCommandStack.IsWorkingOnFiles = false;
                    #endregion
                }
                else if (mm.Tag.Equals("undo"))
                {
                    #region undo
                    // Undo runs only when the main window is a mainWindow, has a
                    // MyFileCommandStack and that stack reports CanUndo. IsWorkingOnUI stays
                    // false, so no refresh follows.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo)
                    {
                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Undo();
                    }
                    #endregion
                }
                else if (mm.Tag.Equals("redo"))
                {
                    #region redo
                    // Redo runs only when the stack exists and reports CanRedo. Like undo, it
                    // leaves IsWorkingOnUI false.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack != null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo)
                    {
                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Redo();
                    }
                    #endregion
                }
                else if (mm.Tag.Equals("sort"))
                {
                    #region sort
                    // Both flags are set before anything is read. IsWorkingOnData is reset after
                    // the rebuild block, and that reset happens even when no matching entry is
                    // found.
                    IsWorkingOnUI = true;
                    allControls.saddasdweqwewqeqwe.IsWorkingOnData = true;
                    // tb starts as the current dsfsdfs33qdcgdfds and orj as its adf4ygfgh54fg. tb
                    // is overwritten below by the matching sdf34e23fds entry, so the command
                    // receives that entry whenever one matches.
                    fds43r45342dd tb = null;
                    string orj = null;
                    if (allLibs != null)
                    {
                        if( allLibs.dsfoo32ro32o90s3 != null )
                        {
                            tb = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                orj = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            }
                        }
                    }
                    List<sdf3423dsfsd> ll = new List<sdf3423dsfsd>();
                    if (allLibs != null )
                    {
                        if (allLibs.dsfoo32ro32o90s3 != null )
                        {
                            // kjfgh34fgdhhgf is called before y4543dsfs3432dfd is read into lii
                            // and before sdf34e23fds is searched. The snapshot ll is built only
                            // inside this null check, so it stays empty when allLibs or
                            // dsfoo32ro32o90s3 is null.
                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                            string lii = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            for (int i = 0; i < allControls.saddasdweqwewqeqwe.Items.Count; i++)
                            {
                                sdf3423dsfsd thhh = new sdf3423dsfsd((allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).TabItemTextBlock.Text, (allControls.saddasdweqwewqeqwe.Items[i] as CustomTabItem).Tag.ToString());
                                ll.Add(thhh);
                            }
                            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                            {
                                // Only the first sdf34e23fds entry whose adfs234dfsdfd equals lii
                                // is processed. Its fghfgh443rfgrnuy56tgh and fdgh4534fgh33tg5645
                                // calls come before dfg434dgdf is read, so the rebuilt order is
                                // whatever those two calls leave behind.
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == lii)
                                {
                                    tb = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i];
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                                    allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fdgh4534fgh33tg5645();
                                    // orii is read after the two calls, so the item passed true to
                                    // AddNewUIOnlySecondaryCat is chosen from the entry's state
                                    // after they ran.
                                    string orii = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg;
                                    // Items is cleared only when a matching entry exists. With no
                                    // match the displayed items stay as they were, but the command
                                    // below is still enqueued with the snapshot.
                                    allControls.saddasdweqwewqeqwe.Items.Clear();
                                    for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf.Count; j++)
                                    {
                                        string ns = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf[j].Name;
                                        string id = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfg434dgdf[j].ID;
                                        if (id == orii)
                                        {
                                            allControls.saddasdweqwewqeqwe.AddNewUIOnlySecondaryCat(ns, id, true);
                                        }
                                        else
                                        {
                                            allControls.saddasdweqwewqeqwe.AddNewUIOnlySecondaryCat(ns, id, false);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }

                    // The displayed items were rebuilt, so the old multi-selection tags are
                    // dropped instead of being carried over to the new items.
                    MultiSelectedCustomItem.Clear();
                    allControls.saddasdweqwewqeqwe.IsWorkingOnData = false;
                    FileCommandStack.IsWorkingOnFiles = true;
                    // Enqueues the reorder command with tb (the matched entry, or the original
                    // dsfsdfs33qdcgdfds when none matched), orj and the snapshot taken before the
                    // reorder.
                    ChangeOrderSubCatCommandItem bvb = new ChangeOrderSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, tb, orj, ll);
                    bvb.TabType = TabControlType.CustomTabControl;
                    bvb.CreatedTimeTick = DateTime.Now.Ticks;
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        bvb.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.sada5643543;
                    }
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(bvb);
                    FileCommandStack.IsWorkingOnFiles = false;
                    #endregion
                }
                else if (mm.Tag.Equals("DeleteAll"))
                {
                    #region DeleteAll
                        // The prompt is owned by the main window and anchored to the clicked menu
                        // element. Only a No answer returns before any change; every other result
                        // continues to the deletion below.
                        MessageBoxResult mr = MyMessageBox.Show(Application.Current.MainWindow, sender as FrameworkElement, Strings.AreSureDeleteAllItem);
                        if (mr == MessageBoxResult.Yes)
                        {
                        }
                        else if(mr == MessageBoxResult.No)
                        {
                            return;
                        }
                        IsWorkingOnUI = true;
                        // Any multi-selection is dropped first, since every item it refers to is
                        // about to be removed.
                        if (MultiSelectedCustomItem != null && MultiSelectedCustomItem.Count > 0)
                        {
                            MultiSelectedCustomItem.Clear();
                        }
                        // The index of this item is taken while Items still holds everything,
                        // because Items is cleared further down. It becomes PosInt of the command,
                        // and IndexOf returns -1 if this item is not among Items.
                        int thisis = allControls.saddasdweqwewqeqwe.Items.IndexOf(this);
                        // sdddd collects each distinct ID from dfg434dgdf. lld collects the
                        // matching dfgdf43dfg433 records that are handed to the removal command.
                        List<string> sdddd = new List<string>();
                        List<dsfgsedfsdfds343> lld = new List<dsfgsedfsdfds343>();

                        if (allLibs != null)
                        {
                            if (allLibs.dsfoo32ro32o90s3 != null)
                            {
                                // kjfgh34fgdhhgf, and then fghfgh443rfgrnuy56tgh on
                                // dsfsdfs33qdcgdfds, run before either list is read, so the IDs
                                // and records collected below reflect the state after those calls.
                                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                            }
                        }
                        if (allLibs != null)
                        {
                            if (allLibs.dsfoo32ro32o90s3 != null)
                            {
                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                                {
                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                    // For each ID not already in sdddd, the first dfgdf43dfg433
                                    // record whose fdgs4dfgdfg equals that ID gets Position set to
                                    // the ID's index in dfg434dgdf. For IDs [a,b,c] with records
                                    // only for c and a, lld becomes [a (Position 0), c (Position
                                    // 2)], and b adds no record. A record already in lld stops the
                                    // search for that ID.
                                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Count; i++)
                                    {
                                        if (!sdddd.Contains(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID))
                                        {
                                            sdddd.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID);
                                            for (int j = 0; j < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count; j++)
                                            {
                                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf[i].ID)
                                                {
                                                    if (lld.Contains(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[j]))
                                                    {
                                                        break;
                                                    }
                                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[j].Position = i;   // This is for Undo / Redo
                                                    lld.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[j]);   //  برای ردو - آندو
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    // Both lists are emptied and adf4ygfgh54fg is set to null only
                                    // after the records were collected, and fhfg546hggfh5654gfg
                                    // runs on the emptied state.
                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfg434dgdf.Clear();
                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Clear();
                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg = null;
                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();

                                }
                            }
                        }
                        // In this branch the displayed items are only cleared; nothing is added
                        // back because the data lists are now empty.
                        allControls.saddasdweqwewqeqwe.Items.Clear();
                        // For each removed ID, the first element of sfdsagrtytrytr whose Tag
                        // string equals it has IsWorkingOnBackgroundUI turned off and its Tag set
                        // to null, so it no longer matches that ID. Elements with a null Tag are
                        // passed over.
                        if (allControls.sfdsagrtytrytr != null && allControls.sfdsagrtytrytr.Count > 0)
                        {
                            for (int edfsdf = 0; edfsdf < sdddd.Count; edfsdf++)
                            {
                                for (int sdfsdf = 0; sdfsdf < allControls.sfdsagrtytrytr.Count; sdfsdf++)
                                {
                                    if (allControls.sfdsagrtytrytr[sdfsdf].Tag != null && allControls.sfdsagrtytrytr[sdfsdf].Tag.ToString() == sdddd[edfsdf])
                                    {
                                        allControls.sfdsagrtytrytr[sdfsdf].IsWorkingOnBackgroundUI = false;
                                        allControls.sfdsagrtytrytr[sdfsdf].Tag = null;
                                        break;
                                    }
                                }
                            }
                        }
                        for (int edfsdf = 0; edfsdf < sdddd.Count; edfsdf++)
                        {
                            string dfu = sdddd[edfsdf];
                            if (dfu != null)
                            {
                                // Under AddOrRemoveTaskLock, removes every Index-type task whose
                                // BookToken.indexBook.ghfghfg545 equals the deleted ID. The loop
                                // runs backwards so each RemoveAt leaves the unvisited lower
                                // indices unchanged. With two adjacent matches at 0 and 1,
                                // removing 1 first and then 0 removes both, whereas a forward loop
                                // would skip the second.
                                lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                {
                                    if (mdsiowoeroriee.TaskList != null)
                                    {
                                        if (mdsiowoeroriee.TaskList.Count > 0)
                                        {
                                            for (int x = mdsiowoeroriee.TaskList.Count - 1; x >= 0; x--)
                                            {
                                                if (mdsiowoeroriee.TaskList[x].IndexTaskType == IndexTask.TaskType.Index &&
                                                    mdsiowoeroriee.TaskList[x].BookToken != null &&
                                                    mdsiowoeroriee.TaskList[x].BookToken.indexBook != null &&
                                                    mdsiowoeroriee.TaskList[x].BookToken.indexBook.ghfghfg545 == dfu)
                                                {
                                                    mdsiowoeroriee.TaskList.RemoveAt(x);
                                                }
                                            }
                                        }
                                    }
                                }
                                #region aaaaaaa

                                // Each of these two shared lists is purged under its own lock
                                // object, again iterating backwards so removals do not shift
                                // elements that are still to be checked. The first list compares
                                // ghfghfg545 directly, the second compares indexBook.ghfghfg545.
                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                    {
                                        for (int yyi = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; yyi >= 0; yyi--)
                                        {
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[yyi].ghfghfg545 == dfu)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(yyi);
                                            }
                                        }
                                    }
                                }
                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                    {
                                        for (int yyi = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; yyi >= 0; yyi--)
                                        {
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[yyi].indexBook.ghfghfg545 == dfu)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(yyi);
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }
                        }
                        // For each collected record, every entry in sdfajkj324993osoo3s with the
                        // same ID is removed first, so the five entries added next are not mixed
                        // with older ones for that ID.
                        for (int edfsdf = 0; edfsdf < lld.Count; edfsdf++)
                        {
                            dsfgsedfsdfds343 dss = lld[edfsdf];
                            string pppp = dss.fdgs4dfgdfg;
                            for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; i >= 0; i--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[i].ID == pppp)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(i);
                                }
                            }
                            // The SubCat path joins mcmnjernj3948dfjisjdkjj3s3d, sdfsfd34dsfds,
                            // dsfsdf34dsdsfd and dfsgrd4534fdg56435fgfd. Path.Combine throws on a
                            // null segment, and if a later segment is rooted the earlier parts are
                            // discarded.
                            string fd = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                            fd = Path.Combine(fd, dss.sdfsfd34dsfds);
                            fd = Path.Combine(fd, dss.dsfsdf34dsdsfd);
                            fd = Path.Combine(fd, dss.dfsgrd4534fdg56435fgfd);
                            RemoveFileInfo uy = new RemoveFileInfo();
                            uy.filename = fd;
                            uy.ID = pppp;
                            uy.fileType = RemoveFileInfo.RemoveFileType.SubCat;
                            uy.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uy))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uy);
                            }

                            // The File entry and the Directory entry below share the same base and
                            // middle segments and differ only in the last one: for fdgs4dfgdfg
                            // "k", the file ends in "k.xml" and the directory ends in "k".
                            fd = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                            fd = Path.Combine(fd, dss.sdfsfd34dsfds);
                            fd = Path.Combine(fd, dss.dsfsdf34dsdsfd);
                            fd = Path.Combine(fd, dss.fdgs4dfgdfg + ".xml");
                            RemoveFileInfo uyi = new RemoveFileInfo();
                            uyi.filename = fd;
                            uyi.ID = pppp;
                            uyi.fileType = RemoveFileInfo.RemoveFileType.File;
                            uyi.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uyi))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uyi);
                            }

                            fd = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                            fd = Path.Combine(fd, dss.sdfsfd34dsfds);
                            fd = Path.Combine(fd, dss.dsfsdf34dsdsfd);
                            fd = Path.Combine(fd, dss.fdgs4dfgdfg);
                            RemoveFileInfo uyqq = new RemoveFileInfo();
                            uyqq.filename = fd;
                            uyqq.ID = pppp;
                            uyqq.fileType = RemoveFileInfo.RemoveFileType.Directory;
                            uyqq.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uyqq))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uyqq);
                            }

                            // The SearchSubCat and SearchNoteSubCat entries carry no filename and
                            // are identified by ID and type alone.
                            RemoveFileInfo uyq = new RemoveFileInfo();
                            uyq.filename = null;
                            uyq.ID = pppp;
                            uyq.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                            uyq.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uyq))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uyq);
                            }
                            // The ID goes into dsferwer and into MyNoteSearcher.DeletedSubCatIDs,
                            // each at most once because of the Contains checks.
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(pppp))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(pppp);
                            }

                            RemoveFileInfo uryq = new RemoveFileInfo();
                            uryq.filename = null;
                            uryq.ID = pppp;
                            uryq.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                            uryq.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uryq))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uryq);
                            }
                            if (!SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(pppp))
                            {
                                SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(pppp);
                            }

                        }
                        // The timer is created on first use with a 5-second interval and the
                        // skjkksdjfiiiii399dsf8934sdf handler, then started. An existing timer is
                        // restarted only when it is disabled, so the handler is attached once and
                        // a running timer is left as it is. DispatcherTimer raises Tick on its
                        // dispatcher's thread.
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                        }
                        else
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled == false)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                            }
                        }
                        // The search control is cleared and dsfwsdrfr3432 and the snapshots are
                        // refreshed, but only when the main window's allControls and dsfwsdrfr3432
                        // are present.
                        if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                        }

                        if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                            }
                            if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                            }
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                        }
                        FileCommandStack.IsWorkingOnFiles = true;
                        // Reversing lld puts the records in descending Position order before the
                        // command gets them: [a (0), c (2)] becomes [c (2), a (0)].
                        lld.Reverse();
                        RemoveSubCatCommandItem dfsd = new RemoveSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, lld);
                        dfsd.TabType = TabControlType.CustomTabControl;
                        dfsd.CreatedTimeTick = DateTime.Now.Ticks;
                        if (allControls != null && allControls.saddasdweqwewqeqwe != null)
                        {
                            // PosInt is the index captured before Items was cleared, and TabItemID
                            // is this item's Tag.
                            dfsd.PosInt = thisis;
                        }
                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            dfsd.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.sada5643543;
                        }
                        dfsd.TabItemID = this.Tag.ToString();
                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(dfsd);
                        FileCommandStack.IsWorkingOnFiles = false;
                        // These four allControls members are cleared, since none of the deleted
                        // items remain.
                        allControls.sdfdsfwqu65464dfg(null);
                        allControls.dsfds86745vbcvcx = null;
                        allControls.dfsgwdsf45324234(null);
                        allControls.fgdf8567546 = null;
                        
                        // All multi-selections and every pending copy or cut on the right, custom
                        // and left tab controls are discarded, including the right control's cut
                        // IDs.
                        MultiSelectedCustomItem.Clear();
                        RightTabItem.MultiSelectedRightItem.Clear();
                        SyleVia.Tab.Right.RightTabControl.IsThereACopy = false;
                        SyleVia.Tab.Right.RightTabControl.IsThereACut = false;
                        SyleVia.Tab.Right.RightTabControl.ToBeCutList.Clear();
                        SyleVia.Tab.Right.RightTabControl.ToBeCopiedList.Clear();
                        SyleVia.Tab.Right.RightTabControl.CutLibID = null;
                        SyleVia.Tab.Right.RightTabControl.CutTopCatID = null;
                        SyleVia.Tab.Right.RightTabControl.CutSubCatID = null;
                        CustomTabControl.IsThereACopy = false;
                        CustomTabControl.IsThereACut = false;
                        CustomTabControl.ToBeCutList.Clear();
                        CustomTabControl.ToBeCopiedList.Clear();
                        LeftTabControl.IsThereACopy = false;
                        LeftTabControl.IsThereACut = false;
                        LeftTabControl.ToBeCutList.Clear();
                        LeftTabControl.ToBeCopiedList.Clear();
                    #endregion
                }
                else if (mm.Tag.Equals("UndoSelection"))
                {
                    #region UndoSelection
                    // Removes the multi-selection highlight. The brush is frozen so the one
                    // instance is immutable and can be shared by every item it is assigned to.
                    IsWorkingOnUI = true;
                    BrushConverter brushConverter = new BrushConverter();
                    SolidColorBrush br = (SolidColorBrush)brushConverter.ConvertFromString("#7E7F7F");
                    if (br.CanFreeze)
                    {
                        br.Freeze();
                    }
                    // Each selected item gets the fixed background and a 0.1 overlay opacity, and
                    // its tag is removed from the set. Once the set is empty, the first unselected
                    // item ends the loop: with tags selected on items 0 and 1 of five, the loop
                    // stops at item 2.
                    for (int gd = 0; gd < allControls.saddasdweqwewqeqwe.Items.Count; gd++)
                    {
                        if (MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem).Tag.ToString()))
                        {
                            Border NormalBG = UIChildFinder.FindChild<Border>(allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem, "Bd") as Border;
                            Border BdMouseOver = UIChildFinder.FindChild<Border>(allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem, "TopBdCustomTabItem") as Border;
                            if (NormalBG != null)
                            {
                                NormalBG.Background = br;
                            }
                            if (BdMouseOver != null)
                            {
                                BdMouseOver.Opacity = 0.1d;
                            }
                            MultiSelectedCustomItem.Remove((allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem).Tag.ToString());
                        }
                        else if (MultiSelectedCustomItem.Count == 0)
                        {
                            break;
                        }
                    }
                    // The panel is found by a helper instead of the template lookup used in the
                    // move branches. The final Clear also removes tags whose items were not among
                    // Items.
                    CustomVirtualizingTabPanel PART_TabPanel = CustomTabControl.FindVirtualizingTabPanel(allControls.saddasdweqwewqeqwe);
                    if (PART_TabPanel != null)
                    {
                        PART_TabPanel.UpdateLayout();
                    }
                    MultiSelectedCustomItem.Clear();
                    #endregion
                }
                else if (mm.Tag.Equals("DeleteSelection"))
                {
                    #region DeleteSelection
                    // Only a No answer returns before any change; every other result goes on to
                    // delete the selected items.
                    MessageBoxResult mr = MyMessageBox.Show(Application.Current.MainWindow, sender as FrameworkElement, Strings.AreYouSureToDeleteSelectedItems);
                    if (mr == MessageBoxResult.Yes)
                    {
                    }
                    else if (mr == MessageBoxResult.No)
                    {
                       return;
                    }
                    IsWorkingOnUI = true;
                    // kjfgh34fgdhhgf and fghfgh443rfgrnuy56tgh run before the records are looked
                    // up, and both run again after the command is enqueued.
                    if (allLibs != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3 != null)
                        {
                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                            }
                        }
                    }

                    // Captured before any item is removed, for PosInt of the removal command.
                    int thisis = allControls.saddasdweqwewqeqwe.Items.IndexOf(this);
                    List<string> aaaa = new List<string>();
                    List<dsfgsedfsdfds343> bbb = new List<dsfgsedfsdfds343>();
                    // Selected items are collected in display order, and their tags leave the set
                    // as they are found, so the loop stops matching once the set is empty. For
                    // items [p,q,r] with q selected, aaaa is [q], and q's first record gets
                    // Position 1. Position here is the display index gd, not the data index used
                    // when deleting all.
                    for (int gd = 0; gd < allControls.saddasdweqwewqeqwe.Items.Count; gd++)
                    {
                        if (MultiSelectedCustomItem != null && MultiSelectedCustomItem.Count > 0 && MultiSelectedCustomItem.Contains((allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem).Tag.ToString()))
                        {
                            aaaa.Add((allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem).Tag.ToString());
                            MultiSelectedCustomItem.Remove((allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem).Tag.ToString());
                            if (allLibs != null)
                            {
                                if (allLibs.dsfoo32ro32o90s3 != null)
                                {
                                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                                    {
                                        for (int j = 0; j < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count; j++)
                                        {
                                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[j].fdgs4dfgdfg == (allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem).Tag.ToString())
                                            {
                                                if (bbb.Contains(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[j]))
                                                {
                                                    break;
                                                }
                                                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[j].Position = gd;   // This is for Undo / Redo
                                                bbb.Add(allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[j]);   //  برای ردو - آندو
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    for (int i = 0; i < aaaa.Count; i++)
                    {
                        // dsf432jg54xzte is called once per collected tag before any displayed
                        // item is removed.
                        allLibs.dsfoo32ro32o90s3.dsf432jg54xzte(aaaa[i]);
                    }
                    // Items are removed by matching their tag rather than by a stored index,
                    // because every RemoveAt shifts the later items. Removing stored indexes 0 and
                    // 2 from [p,q,r] would, after the first removal, find no item at index 2.
                    for (int i = 0; i < aaaa.Count; i++)
                    {
                        for (int j = 0; j < allControls.saddasdweqwewqeqwe.Items.Count; j++)
                        {
                            if (aaaa[i] == (allControls.saddasdweqwewqeqwe.Items[j] as CustomTabItem).Tag.ToString())
                            {
                                allControls.saddasdweqwewqeqwe.Items.RemoveAt(j);
                                break;
                            }
                        }
                    }
                    // The same cleanup as in the delete-all branch: clearing sfdsagrtytrytr
                    // elements, purging tasks and the two locked lists, and queuing the five
                    // RemoveFileInfo entries per record, here for the selected IDs only.
                    if (allControls.sfdsagrtytrytr != null && allControls.sfdsagrtytrytr.Count > 0)
                    {
                        for (int edfsdf = 0; edfsdf < aaaa.Count; edfsdf++)
                        {
                            for (int sdfsdf = 0; sdfsdf < allControls.sfdsagrtytrytr.Count; sdfsdf++)
                            {
                                if (allControls.sfdsagrtytrytr[sdfsdf].Tag != null && allControls.sfdsagrtytrytr[sdfsdf].Tag.ToString() == aaaa[edfsdf])
                                {
                                    allControls.sfdsagrtytrytr[sdfsdf].IsWorkingOnBackgroundUI = false;
                                    allControls.sfdsagrtytrytr[sdfsdf].Tag = null;
                                    break;
                                }
                            }
                        }
                    }
                    for (int edfsdf = 0; edfsdf < aaaa.Count; edfsdf++)
                    {
                        string dfu = aaaa[edfsdf];
                        if (dfu != null)
                        {
                            lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                            {
                                if (mdsiowoeroriee.TaskList != null)
                                {
                                    if (mdsiowoeroriee.TaskList.Count > 0)
                                    {
                                        for (int x = mdsiowoeroriee.TaskList.Count - 1; x >= 0; x--)
                                        {
                                            if (mdsiowoeroriee.TaskList[x].IndexTaskType == IndexTask.TaskType.Index &&
                                                mdsiowoeroriee.TaskList[x].BookToken != null &&
                                                mdsiowoeroriee.TaskList[x].BookToken.indexBook != null &&
                                                mdsiowoeroriee.TaskList[x].BookToken.indexBook.ghfghfg545 == dfu)
                                            {
                                                mdsiowoeroriee.TaskList.RemoveAt(x);
                                            }
                                        }
                                    }
                                }
                            }

                            #region aaaaaaa

                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                {
                                    for (int yyi = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; yyi >= 0; yyi--)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[yyi].ghfghfg545 == dfu)
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(yyi);
                                        }
                                    }
                                }
                            }
                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                {
                                    for (int yyi = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; yyi >= 0; yyi--)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[yyi].indexBook.ghfghfg545 == dfu)
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(yyi);
                                        }
                                    }
                                }
                            }
                            #endregion
                        }
                    }


                    for (int edfsdf = 0; edfsdf < bbb.Count; edfsdf++)
                    {
                        dsfgsedfsdfds343 dss = bbb[edfsdf];
                        string pppp = dss.fdgs4dfgdfg;
                        for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; i >= 0; i--)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[i].ID == pppp)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(i);
                            }
                        }
                        string fd = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                        fd = Path.Combine(fd, dss.sdfsfd34dsfds);
                        fd = Path.Combine(fd, dss.dsfsdf34dsdsfd);
                        fd = Path.Combine(fd, dss.dfsgrd4534fdg56435fgfd);
                        RemoveFileInfo uy = new RemoveFileInfo();
                        uy.filename = fd;
                        uy.ID = pppp;
                        uy.fileType = RemoveFileInfo.RemoveFileType.SubCat;
                        uy.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uy))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uy);
                        }

                        fd = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                        fd = Path.Combine(fd, dss.sdfsfd34dsfds);
                        fd = Path.Combine(fd, dss.dsfsdf34dsdsfd);
                        fd = Path.Combine(fd, dss.fdgs4dfgdfg + ".xml");
                        RemoveFileInfo uyi = new RemoveFileInfo();
                        uyi.filename = fd;
                        uyi.ID = pppp;
                        uyi.fileType = RemoveFileInfo.RemoveFileType.File;
                        uyi.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uyi))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uyi);
                        }

                        fd = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                        fd = Path.Combine(fd, dss.sdfsfd34dsfds);
                        fd = Path.Combine(fd, dss.dsfsdf34dsdsfd);
                        fd = Path.Combine(fd, dss.fdgs4dfgdfg);
                        RemoveFileInfo uyqq = new RemoveFileInfo();
                        uyqq.filename = fd;
                        uyqq.ID = pppp;
                        uyqq.fileType = RemoveFileInfo.RemoveFileType.Directory;
                        uyqq.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uyqq))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uyqq);
                        }

                        RemoveFileInfo uyq = new RemoveFileInfo();
                        uyq.filename = null;
                        uyq.ID = pppp;
                        uyq.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                        uyq.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uyq))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uyq);
                        }
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(pppp))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(pppp);
                        }

                        RemoveFileInfo uryq = new RemoveFileInfo();
                        uryq.filename = null;
                        uryq.ID = pppp;
                        uryq.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                        uryq.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(uryq))
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(uryq);
                        }
                        if (!SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(pppp))
                        {
                            SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(pppp);
                        }

                    }


                    // Makes sure the 5-second timer exists and runs, adding the Tick handler only
                    // when the timer is first created.
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                    }
                    else
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled == false)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                        }
                    }
                    if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                    }

                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                    }
                    FileCommandStack.IsWorkingOnFiles = true;
                    // Records are reversed before the command gets them, in the same way as in the
                    // delete-all branch.
                    bbb.Reverse();
                    RemoveSubCatCommandItem dfsd = new RemoveSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, bbb);
                    dfsd.TabType = TabControlType.CustomTabControl;
                    dfsd.CreatedTimeTick = DateTime.Now.Ticks;
                    if (allControls != null && allControls.saddasdweqwewqeqwe != null)
                    {
                        dfsd.PosInt = thisis;
                    }
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        dfsd.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.sada5643543;
                    }
                    dfsd.TabItemID = this.Tag.ToString();
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(dfsd);
                    FileCommandStack.IsWorkingOnFiles = false;

                    // After the enqueue, the state is re-read. When dfgdf43dfg433 ends up empty,
                    // the four allControls members are cleared, as in the delete-all branch.
                    if (allLibs != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3 != null)
                        {
                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count == 0)
                                {
                                    allControls.sdfdsfwqu65464dfg(null);
                                    allControls.dfsgwdsf45324234(null);
                                    allControls.fgdf8567546 = null;
                                    allControls.dsfds86745vbcvcx = null;
                                }
                                // When ghdfg4534fgfdd exists, dfgshgddfgd runs first. A null
                                // fdsg435hjghf56fgf or an empty sdf34dsfsd then clears two
                                // members, and a non-null sdfgfds54fggdfgdfg454fgf causes
                                // dfsdfrwerwe to be called with five values read from the current
                                // state.
                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd.Count == 0)
                                    {
                                        allControls.dfsgwdsf45324234(null);
                                        allControls.fgdf8567546 = null;
                                    }

                                    if (allControls != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                    {
                                        allControls.dfsdfrwerwe(allLibs.sdfsdf32343232sdf32, allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd, allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg, allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf, allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg);
                                    }
                                }
                            }
                        }
                    }
                    // Drops every multi-selection and all pending copy and cut state across the
                    // three tab controls, as the delete-all branch does.
                    MultiSelectedCustomItem.Clear();
                    RightTabItem.MultiSelectedRightItem.Clear();
                    SyleVia.Tab.Right.RightTabControl.IsThereACopy = false;
                    SyleVia.Tab.Right.RightTabControl.IsThereACut = false;
                    SyleVia.Tab.Right.RightTabControl.ToBeCutList.Clear();
                    SyleVia.Tab.Right.RightTabControl.ToBeCopiedList.Clear();
                    SyleVia.Tab.Right.RightTabControl.CutLibID = null;
                    SyleVia.Tab.Right.RightTabControl.CutTopCatID = null;
                    SyleVia.Tab.Right.RightTabControl.CutSubCatID = null;
                    CustomTabControl.IsThereACopy = false;
                    CustomTabControl.IsThereACut = false;
                    CustomTabControl.ToBeCutList.Clear();
                    CustomTabControl.ToBeCopiedList.Clear();
                    LeftTabControl.IsThereACopy = false;
                    LeftTabControl.IsThereACut = false;
                    LeftTabControl.ToBeCutList.Clear();
                    LeftTabControl.ToBeCopiedList.Clear();
                    #endregion
                }
                else if (mm.Tag.Equals("CreateNewItem"))
                {
                    #region CreateNewItem
                    // AddNewSubCat creates the new item; IsWorkingOnUI makes the shared refresh
                    // follow.
                    IsWorkingOnUI = true;
                    allControls.saddasdweqwewqeqwe.AddNewSubCat();
                    #endregion
                }
                else if (mm.Tag.Equals("SelectAll"))
                {
                    #region SelectAll
                    // Every displayed item gets the fixed background and a 0.05 overlay opacity,
                    // against 0.1 when a selection is undone, and its tag is added to
                    // MultiSelectedCustomItem. This branch creates a new converter and a new
                    // unfrozen brush for each item.
                    IsWorkingOnUI = true;
                    for (int gd = 0; gd < allControls.saddasdweqwewqeqwe.Items.Count; gd++)
                    {
                        BrushConverter brushConverter = new BrushConverter();
                        SolidColorBrush brr = (SolidColorBrush)brushConverter.ConvertFromString("#748085");
                        Border NormalBG = UIChildFinder.FindChild<Border>(allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem, "Bd") as Border;
                        Border BdMouseOver = UIChildFinder.FindChild<Border>(allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem, "TopBdCustomTabItem") as Border;
                        if (NormalBG != null)
                        {
                            NormalBG.Background = brr;
                        }
                        if (BdMouseOver != null)
                        {
                            BdMouseOver.Opacity = 0.05d;
                        }
                        MultiSelectedCustomItem.Add((allControls.saddasdweqwewqeqwe.Items[gd] as CustomTabItem).Tag.ToString());
                    }
                    #endregion
                }
                else if (mm.Tag.Equals("Copy"))
                {
                    #region Copy
                    // Clears the system clipboard and every other copy or cut state first, so only
                    // this control's copy remains pending. The right control's cut IDs are not
                    // reset here.
                    System.Windows.Clipboard.Clear();
                    RightTabControl.ToBeCopiedList.Clear();
                    SyleVia.Tab.Right.RightTabControl.IsThereACopy = false;
                    SyleVia.Tab.Right.RightTabControl.IsThereACut = false;
                    SyleVia.Tab.Right.RightTabControl.ToBeCutList.Clear();
                    LeftTabControl.ToBeCopiedList.Clear();
                    LeftTabControl.IsThereACut = false;
                    LeftTabControl.IsThereACopy = false;
                    CustomTabControl.IsThereACut = false;
                    CustomTabControl.ToBeCutList.Clear();
                    CustomTabControl.ToBeCopiedList.Clear();
                    // If this item is part of the multi-selection, the whole selection is copied;
                    // otherwise only this item is. With {a,b} selected, right-clicking a copies a
                    // and b, while right-clicking c copies c alone.
                    if (MultiSelectedCustomItem.Count > 0 && MultiSelectedCustomItem.Contains(this.Tag.ToString()))
                    {
                        CustomTabControl.ToBeCopiedList.AddRange(MultiSelectedCustomItem);
                    }
                    else
                    {
                        CustomTabControl.ToBeCopiedList.Add(this.Tag.ToString());
                    }
                    CustomTabControl.IsThereACopy = true;
                    CustomTabControl.CopiedLibID = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                    if (allLibs != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3 != null)
                        {
                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                            // CopiedTopCatID is set to the adfs234dfsdfd of the first sdf34e23fds
                            // entry equal to y4543dsfs3432dfd. That is the same value whenever an
                            // entry matches, and the field keeps its old value when none does.
                            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                            {
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                                {
                                    CustomTabControl.CopiedTopCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd;
                                    break;
                                }
                            }
                        }
                    }
                    if (allControls.saddasdweqwewqeqwe != null)
                    {
                        // Highlights the items in ToBeCopiedList. No refresh follows, because this
                        // branch leaves IsWorkingOnUI false.
                        allControls.saddasdweqwewqeqwe.HighLightTabItems(CustomTabControl.ToBeCopiedList);
                    }
                    #endregion
                }
                else if (mm.Tag.Equals("Paste"))
                {
                    #region Paste
                    MultiSelectedCustomItem.Clear();
                    // Only the first satisfied condition runs, checked in order: right copy, right
                    // cut, custom copy, custom cut. A custom cut is pasted only when the current
                    // y4543dsfs3432dfd differs from CutTopCatID, so pasting into the same place it
                    // was cut from does nothing.
                    if (RightTabControl.IsThereACopy == true && RightTabControl.ToBeCopiedList.Count > 0)
                    {
                        allControls.dsfssdf34r23423.CopyAndPasteSomeRightTabItems();
                    }
                    else if (RightTabControl.IsThereACut == true && RightTabControl.ToBeCutList.Count > 0)
                    {
                       allControls.dsfssdf34r23423.CutAndPasteSomeRightTabItems();
                    }
                    else if (CustomTabControl.IsThereACopy == true && CustomTabControl.ToBeCopiedList.Count > 0)
                    {
                        allControls.saddasdweqwewqeqwe.CopyAndPasteSomeCustomTabItems();
                    }
                    else if (CustomTabControl.IsThereACut == true && CustomTabControl.ToBeCutList.Count > 0 && allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd != CustomTabControl.CutTopCatID)
                    {
                        allControls.saddasdweqwewqeqwe.CutAndPasteSomeCustomTabItems();
                    }
                    // After any paste, or after no paste at all, all copy and cut state on the
                    // three controls is cleared, so one copy or cut can be pasted once.
                    IsWorkingOnUI = true;
                    RightTabControl.IsThereACopy = false;
                    RightTabControl.IsThereACut = false;
                    RightTabControl.ToBeCutList.Clear();
                    RightTabControl.ToBeCopiedList.Clear();
                    RightTabControl.CutLibID = null;
                    RightTabControl.CutTopCatID = null;
                    RightTabControl.CutSubCatID = null;
                    CustomTabControl.IsThereACopy = false;
                    CustomTabControl.IsThereACut = false;
                    CustomTabControl.ToBeCutList.Clear();
                    CustomTabControl.ToBeCopiedList.Clear();
                    LeftTabControl.IsThereACopy = false;
                    LeftTabControl.IsThereACut = false;
                    LeftTabControl.ToBeCutList.Clear();
                    LeftTabControl.ToBeCopiedList.Clear();
                    #endregion
                }
                else if (mm.Tag.Equals("Paste2"))
                {
                    #region Paste
                    MultiSelectedCustomItem.Clear();
                    // The clipboard-paste branch resolves allControls from the main window when
                    // this item lacks it, and returns when neither has one.
                    if (allControls == null)
                    {
                        if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow)
                        {
                            allControls = (Application.Current.MainWindow as mainWindow).allControls;
                        }
                        if (allControls == null)
                            return;
                    }
                    // GetFileDropList returns the file paths placed on the clipboard, and an empty
                    // collection when there are none.
                    System.Collections.Specialized.StringCollection sds = System.Windows.Clipboard.GetFileDropList();
                    if (sds.Count > 0)
                    {
                        List<string> aaaa = new List<string>();
                        // Keeps each distinct path that contains ".pdf" case-insensitively and
                        // whose extension is exactly ".pdf" after lowering. "B.PDF" is kept, while
                        // "a.pdf.txt" passes the first test but fails the extension check.
                        for (int i = 0; i < sds.Count; i++)
                        {
                            if (sds[i].ToLower().Contains(".pdf") )
                            {
                                if (!aaaa.Contains(sds[i]))
                                {
                                    if (System.IO.Path.GetExtension(sds[i]).ToLower() == ".pdf")
                                    {
                                        aaaa.Add(sds[i]);
                                    }
                                }
                            }
                        }

                        // The filtered PDFs are imported under this item's Tag as a CustomTabItem
                        // target, but only when the main window, its allLibs, allControls and
                        // dsfssdf34r23423 all exist.
                        if (aaaa.Count > 0)
                        {
                            if (Application.Current != null && Application.Current.MainWindow != null && Application.Current.MainWindow is mainWindow)
                            {
                                if ((Application.Current.MainWindow as mainWindow).allLibs != null)
                                {
                                    if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                    {
                                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null)
                                        {
                                            if (this.Tag != null)
                                            {
                                                (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.ImportPDFFile(aaaa, true, TabControlType.CustomTabItem, this.Tag.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The clipboard and every copy and cut state are cleared, and the refresh
                        // requested, whenever the drop list was non-empty, even if it held no PDF.
                        // An empty drop list leaves everything unchanged.
                        System.Windows.Clipboard.Clear();
                        IsWorkingOnUI = true;
                        RightTabControl.IsThereACopy = false;
                        RightTabControl.IsThereACut = false;
                        RightTabControl.ToBeCutList.Clear();
                        RightTabControl.ToBeCopiedList.Clear();
                        RightTabControl.CutLibID = null;
                        RightTabControl.CutTopCatID = null;
                        RightTabControl.CutSubCatID = null;
                        CustomTabControl.IsThereACopy = false;
                        CustomTabControl.IsThereACut = false;
                        CustomTabControl.ToBeCutList.Clear();
                        CustomTabControl.ToBeCopiedList.Clear();
                        LeftTabControl.IsThereACopy = false;
                        LeftTabControl.IsThereACut = false;
                        LeftTabControl.ToBeCutList.Clear();
                        LeftTabControl.ToBeCopiedList.Clear();
                    }

                    #endregion
                }
                else if (mm.Tag.Equals("import"))
                {
                    #region import
                    // InfoString is copied into db element by element and passed to the import
                    // dialog. db stays empty when droelsooewo or its InfoString is null.
                    List<string> db = new List<string>();
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null && jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                    {
                        for (int i = 0; i < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; i++)
                        {
                            db.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[i]);
                        }
                    }
                    // A null or empty result skips the import. Files are imported under this
                    // item's Tag only when allControls and dsfssdf34r23423 exist.
                    List<string> bffd = MyFolderBrowser.ShowImportFile(db, PathType.MixFolderAndPDFFiles);
                    if (bffd != null && bffd.Count > 0)
                    {
                        if (this.Tag != null)
                        {
                            if (allControls != null)
                            {
                                if (allControls.dsfssdf34r23423 != null)
                                {
                                    if (this.Tag != null)
                                    {
                                        allControls.dsfssdf34r23423.ImportPDFFile(bffd, true, TabControlType.CustomTabItem, this.Tag.ToString());
                                    }
                                }
                            }
                        }
                    }
                    // Set whatever the dialog returned, so the shared refresh runs even after a
                    // cancelled import.
                    IsWorkingOnUI = true;
                    #endregion
                }
                else if (mm.Tag.Equals("Cut"))
                {
                    #region Cut
                    // Mirrors the Copy branch: it clears the clipboard and the other pending
                    // states, then marks a cut instead of a copy.
                    System.Windows.Clipboard.Clear();
                    RightTabControl.ToBeCopiedList.Clear();
                    SyleVia.Tab.Right.RightTabControl.IsThereACopy = false;
                    SyleVia.Tab.Right.RightTabControl.IsThereACut = false;
                    SyleVia.Tab.Right.RightTabControl.ToBeCutList.Clear();
                    LeftTabControl.ToBeCopiedList.Clear();
                    LeftTabControl.IsThereACut = false;
                    LeftTabControl.IsThereACopy = false;
                    CustomTabControl.IsThereACopy = false;
                    CustomTabControl.ToBeCopiedList.Clear();
                    CustomTabControl.ToBeCutList.Clear();
                    // Cuts the whole multi-selection when this item belongs to it, otherwise just
                    // this item, using the same rule as Copy.
                    if (MultiSelectedCustomItem.Count > 0 && MultiSelectedCustomItem.Contains(this.Tag.ToString()))
                    {
                        CustomTabControl.ToBeCutList.AddRange(MultiSelectedCustomItem);
                    }
                    else
                    {
                        CustomTabControl.ToBeCutList.Add(this.Tag.ToString());
                    }
                    CustomTabControl.IsThereACut = true;
                    CustomTabControl.CutLibID = allLibs.dsfoo32ro32o90s3.dsfsfsdf;
                    if (allLibs != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3 != null)
                        {
                            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                            {
                                // CutTopCatID records where the cut came from, and the Paste
                                // branch compares it with the current y4543dsfs3432dfd to refuse a
                                // paste into that same place.
                                if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                                {
                                    CustomTabControl.CutTopCatID = allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd;
                                    break;
                                }
                            }
                        }
                    }
                    if (allControls.saddasdweqwewqeqwe != null)
                    {
                        allControls.saddasdweqwewqeqwe.HighLightTabItems(CustomTabControl.ToBeCutList);
                    }
                    #endregion
                }
            }
            // Shared tail for the branches that set IsWorkingOnUI. After kjfgh34fgdhhgf, only the
            // first sdf34e23fds entry whose adfs234dfsdfd equals y4543dsfs3432dfd gets
            // fhfg546hggfh5654gfg. Nothing happens when allLibs or dsfoo32ro32o90s3 is null or no
            // entry matches.
            if (IsWorkingOnUI)
            {
                if (allLibs != null)
                {
                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                        for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                            {
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fhfg546hggfh5654gfg();
                                break;
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
