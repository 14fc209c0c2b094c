/*
 * Handles every command in the context menu of one right-hand tab item. ContextMenuItem_Click
 * compares the clicked MenuItem's Tag with fixed strings and runs one branch. The branches
 * reorder, delete, select, merge, copy, cut, paste or import items, or call undo or redo on the
 * main window's MyFileCommandStack. Reorder and delete branches first take a snapshot of the prior
 * state, then enqueue a ChangeOrderBookCommandItem or RemoveBookCommandItem while
 * FileCommandStack.IsWorkingOnFiles is held true. The branches share state that outlives one
 * click: the MultiSelectedRightItem set of Tag strings, the cut/copy flags and lists on
 * RightTabControl, CustomTabControl and LeftTabControl, and the locked queues on
 * jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks and mdsiowoeroriee. Most branches set
 * NeedAddNoteBookInfo, which makes the tail of the method walk allLibs back to the current entry
 * and call dfgdsfg454fdg454 on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Resources.Languages;
using SyleVia.Tab.Left;
using Strings = SyleVia.Resources.Languages.Strings;
using System.Windows.Threading;
using SyleVia.Interface.Tab;

namespace SyleVia.Tab.Right
{
    /// <summary>
    /// Interaction logic for RightTabItem.xaml
    /// </summary>
    public partial class RightTabItem : TabItem, IDisposable
    {


        /// <summary>
        /// Runs only the branch whose literal equals MI.Tag, because the branches form one else-if
        /// chain. A Tag that matches none of them does nothing except the NeedAddNoteBookInfo tail,
        /// and that tail is skipped because the flag stays false. Several branches leave through an
        /// early return: a "No" at a delete prompt, a failed merge check, or the Copy guard. Those
        /// paths also skip the tail, so the persistence call at the end runs only when a branch
        /// finishes normally.
        /// </summary>
        private void ContextMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Every branch, including undo and redo, reaches this check first, so nothing happens
            // while allControls.dsfssdf34r23423 is null.
            if (allControls.dsfssdf34r23423 == null) return;
            // The cast uses as, so a sender that is not a MenuItem leaves MI null and the method
            // returns on the next check before any state changes.
            MenuItem MI = sender as MenuItem;
            // Only the branches that set this flag get the re-resolve and dfgdsfg454fdg454 call at
            // the end of the method. Undo, redo and import never set it, and Paste2 sets it only
            // when the clipboard holds a file drop list.
            bool NeedAddNoteBookInfo = false;
            if (MI == null)
                return;
            // "first" moves this item, or the multi-selection that contains it, to index 0, then
            // records the old order as an undoable command.
            if (MI.Tag.Equals("first"))
            {
                // The flag is set before anything else so that the tail persistence runs even when
                // the multi-selection path below does the move.
                NeedAddNoteBookInfo = true;
                // Stays null unless the allLibs chain below resolves; in that case the command is
                // built with a null before-state.
                dsfgsedfsdfds343 oldInfoBeforMove = null;
                // Records the on-screen order as (header text, Tag) pairs before the move.
                // Example: items A, B, C give three pairs in that order, and the command receives
                // them as the previous order. Every item is cast straight to RightTabItem, so the
                // host is expected to hold only RightTabItem instances.
                List<sdf3423dsfsd> oldIDList = new List<sdf3423dsfsd>();
                for (int p = 0; p < this.allControls.dsfssdf34r23423.Items.Count; p++)
                {
                    sdf3423dsfsd mybook =
                        new sdf3423dsfsd((this.allControls.dsfssdf34r23423.Items[p] as RightTabItem).TabItemTextBlock.Text,
                            (this.allControls.dsfssdf34r23423.Items[p] as RightTabItem).Tag.ToString());
                    oldIDList.Add(mybook);
                }

                // Each link is checked for null before ghdfg4534fgfdd is read; if any link is
                // null, oldInfoBeforMove stays null.
                if (this.allLibs != null && this.allLibs.dsfoo32ro32o90s3 != null &&
                    this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    oldInfoBeforMove = this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
                }

                // The group move is used only when this item is itself one of the selected Tags.
                // Right-clicking an unselected item moves only that item, even if other items are
                // selected.
                if (MultiSelectedRightItem.Count > 0 &&
                    MultiSelectedRightItem.Contains(this.Tag.ToString()))
                {
                    // The group move gets true here and false in the "last" branch; this argument
                    // is the only difference between the two calls.
                    this.allControls.dsfssdf34r23423.MoveMultiRightTabItem(true);
                }
                else
                {
                    // IsWorkingOnData is raised only for the Remove/Insert pair and lowered before
                    // the data is rewritten and the selection changes.
                    this.allControls.dsfssdf34r23423.IsWorkingOnData = true;
                    this.allControls.dsfssdf34r23423.Items.Remove(this);
                    // Remove then Insert at 0. Example: items A, B, C with this = C become C, A,
                    // B.
                    this.allControls.dsfssdf34r23423.Items.Insert(0, this);
                    this.allControls.dsfssdf34r23423.IsWorkingOnData = false;
                    // Writes the new order back only if the host's Tag string equals adf4ygfgh54fg
                    // on dsfsdfs33qdcgdfds and every link in the chain is non-null. Otherwise only
                    // the on-screen order changes.
                    if (this.allLibs != null && this.allControls.dsfssdf34r23423.Tag != null &&
                        this.allLibs.dsfoo32ro32o90s3 != null &&
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null &&
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null &&
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg ==
                        this.allControls.dsfssdf34r23423.Tag.ToString())
                    {
                        // Clears sdfsdf34dsfds, then rebuilds it in the new on-screen order. The
                        // Contains check stops a pair that compares equal from being added twice.
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds.Clear();
                        for (int z = 0; z < this.allControls.dsfssdf34r23423.Items.Count; z++)
                        {
                            string itemName = (this.allControls.dsfssdf34r23423.Items[z] as RightTabItem).TabItemTextBlock.Text;
                            string itemID = (this.allControls.dsfssdf34r23423.Items[z] as RightTabItem).Tag.ToString();
                            sdf3423dsfsd itemInfo = new sdf3423dsfsd(itemName, itemID);
                            if (!this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds.Contains(itemInfo))
                                this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds.Add(itemInfo);
                        }

                        // Called only after the list matches the new screen order, and only once
                        // per move.
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgdsfg454fdg454();
                    }

                    // After the move this item is at index 0, so selecting 0 selects it.
                    this.allControls.dsfssdf34r23423.SelectedIndex = 0;
                    // Looks up the template part by name. If the template has no
                    // PART_RightTabPanel or it is another type, the as-cast yields null and the
                    // scroll step is skipped. CreateHighLightAdorner is then called on the new
                    // SelectedItem.
                    VirtualizingRightTabPanel rightTabPanel =
                        this.allControls.dsfssdf34r23423.Template.FindName("PART_RightTabPanel",
                            this.allControls.dsfssdf34r23423) as VirtualizingRightTabPanel;
                    if (rightTabPanel != null)
                        rightTabPanel.MakeVisible(this.allControls.dsfssdf34r23423.SelectedItem as Visual, Rect.Empty);

                    (this.allControls.dsfssdf34r23423.SelectedItem as RightTabItem).
                    CreateHighLightAdorner();
                }

                // IsWorkingOnFiles is held true only while the command is built and enqueued, and
                // set back to false right after.
                FileCommandStack.IsWorkingOnFiles = true;
                // Receives the stack, the captured before-state and the old order list. The
                // command is built on both the group-move path and the single-item path.
                ChangeOrderBookCommandItem orderCommand =
                    new ChangeOrderBookCommandItem(((mainWindow)Application.Current.MainWindow).MyFileCommandStack,
                        oldInfoBeforMove, oldIDList);
                // Marks the command as coming from the right tab control. CreatedTimeTick holds
                // DateTime.Now.Ticks, counted in 100-nanosecond units.
                orderCommand.TabType = TabControlType.RightTabControl;
                orderCommand.CreatedTimeTick = DateTime.Now.Ticks;
                // TabControlID is set only when the main window is a mainWindow with allControls;
                // otherwise it keeps its default value.
                if (Application.Current.MainWindow is mainWindow &&
                    ((mainWindow) Application.Current.MainWindow).allControls != null)
                    orderCommand.TabControlID = ((mainWindow) Application.Current.MainWindow).allControls.dsfds86745vbcvcx;
                ((mainWindow) Application.Current.MainWindow).MyFileCommandStack.Enqueue(orderCommand);
                FileCommandStack.IsWorkingOnFiles = false;
            }
            else if (MI.Tag.Equals("last"))
            {
                // Same steps as "first", but the item or group goes to the end and the group move
                // gets false.
                NeedAddNoteBookInfo = true;
                // The before-state and the order snapshot are taken the same way as in "first",
                // before the item is moved.
                dsfgsedfsdfds343 oldInfoBeforMove = null;
                List<sdf3423dsfsd> oldIDList = new List<sdf3423dsfsd>();
                // Each current item is recorded as a (header text, Tag) pair in on-screen order.
                for (int p = 0; p < this.allControls.dsfssdf34r23423.Items.Count; p++)
                {
                    sdf3423dsfsd mybook =
                        new sdf3423dsfsd((this.allControls.dsfssdf34r23423.Items[p] as RightTabItem).TabItemTextBlock.Text,
                            (this.allControls.dsfssdf34r23423.Items[p] as RightTabItem).Tag.ToString());
                    oldIDList.Add(mybook);
                }

                // The same null-safe chain as in "first"; a break in it leaves the before-state
                // null.
                if (this.allLibs != null && this.allLibs.dsfoo32ro32o90s3 != null &&
                    this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                {
                    oldInfoBeforMove = this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
                }

                // The group move applies only when this item is one of the selected Tags.
                if (MultiSelectedRightItem.Count > 0 &&
                    MultiSelectedRightItem.Contains(this.Tag.ToString()))
                {
                    this.allControls.dsfssdf34r23423.MoveMultiRightTabItem(false);
                }
                else
                {
                    this.allControls.dsfssdf34r23423.IsWorkingOnData = true;
                    this.allControls.dsfssdf34r23423.Items.Remove(this);
                    // Count is read after Remove, so the insert goes to the end. Example: items A,
                    // B, C with this = A give B, C after Remove, Count 2, then Insert at 2 gives
                    // B, C, A.
                    this.allControls.dsfssdf34r23423.Items.Insert(this.allControls.dsfssdf34r23423.Items.Count, this);
                    this.allControls.dsfssdf34r23423.IsWorkingOnData = false;
                    // Same guard as in "first": the host's Tag must equal adf4ygfgh54fg before the
                    // data list is rewritten.
                    if (this.allLibs != null && this.allControls.dsfssdf34r23423.Tag != null &&
                        this.allLibs.dsfoo32ro32o90s3 != null &&
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null &&
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null &&
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg ==
                        this.allControls.dsfssdf34r23423.Tag.ToString())
                    {
                        // Rebuilds sdfsdf34dsfds in the new screen order, skipping pairs already
                        // present.
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds.Clear();
                        for (int z = 0; z < this.allControls.dsfssdf34r23423.Items.Count; z++)
                        {
                            string itemName = (this.allControls.dsfssdf34r23423.Items[z] as RightTabItem).TabItemTextBlock.Text;
                            string itemID = (this.allControls.dsfssdf34r23423.Items[z] as RightTabItem).Tag.ToString();
                            sdf3423dsfsd itemInfo = new sdf3423dsfsd(itemName, itemID);
                            if (!this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds.Contains(itemInfo))
                                this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfsdf34dsfds.Add(itemInfo);
                        }

                        // Runs once the data list matches the screen.
                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgdsfg454fdg454();
                    }

                    // The moved item now sits at Count - 1, so this selects it before it is
                    // scrolled into view and highlighted.
                    this.allControls.dsfssdf34r23423.SelectedIndex = this.allControls.dsfssdf34r23423.Items.Count - 1;
                    // If the template part is missing or of another type, the panel is null and
                    // the scroll is skipped.
                    VirtualizingRightTabPanel rightTabPanel =
                       this.allControls.dsfssdf34r23423.Template.FindName("PART_RightTabPanel",
                            this.allControls.dsfssdf34r23423) as VirtualizingRightTabPanel;
                    if (rightTabPanel != null)
                        rightTabPanel.MakeVisible(this.allControls.dsfssdf34r23423.SelectedItem as Visual, Rect.Empty);

                    (this.allControls.dsfssdf34r23423.SelectedItem as RightTabItem).
                    CreateHighLightAdorner();
                }

                // The command is enqueued with the before-state and order taken before the move.
                FileCommandStack.IsWorkingOnFiles = true;
                ChangeOrderBookCommandItem orderCommand =
                    new ChangeOrderBookCommandItem(((mainWindow)Application.Current.MainWindow).MyFileCommandStack,
                        oldInfoBeforMove, oldIDList);
                // The command fields are filled as in "first".
                orderCommand.TabType = TabControlType.RightTabControl;
                orderCommand.CreatedTimeTick = DateTime.Now.Ticks;
                // TabControlID is set only when the main window is a mainWindow with allControls.
                if (Application.Current.MainWindow is mainWindow &&
                    ((mainWindow) Application.Current.MainWindow).allControls != null)
                    orderCommand.TabControlID = ((mainWindow) Application.Current.MainWindow).allControls.dsfds86745vbcvcx;
                ((mainWindow) Application.Current.MainWindow).MyFileCommandStack.Enqueue(orderCommand);
                FileCommandStack.IsWorkingOnFiles = false;
            }
            else if (MI.Tag.Equals("fileundo"))
            {
                // "fileundo" and "undo" do the same thing. Undo runs only when the main window is
                // a mainWindow, its stack exists and CanUndo is true.
                if (Application.Current.MainWindow is mainWindow &&
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null &&
                    ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.CanUndo)
                {
                    ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.Undo();
                }
            }
            else if (MI.Tag.Equals("fileredo"))
            {
                // Redo runs only when the stack exists and CanRedo is true. "fileredo" and "redo"
                // behave the same.
                if (((mainWindow)Application.Current.MainWindow).MyFileCommandStack != null &&
                    ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.CanRedo)
                {
                    ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.Redo();
                }
            }
            else if (MI.Tag.Equals("undo"))
            {
                // Same checks and call as "fileundo".
                if (Application.Current.MainWindow is mainWindow &&
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null &&
                    ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.CanUndo)
                {
                    ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.Undo();
                }
            }
            else if (MI.Tag.Equals("redo"))
            {
                // Same checks and call as "fileredo".
                if (((mainWindow)Application.Current.MainWindow).MyFileCommandStack != null &&
                    ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.CanRedo)
                {
                    ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.Redo();
                }
            }
            else if (MI.Tag.Equals("sort"))
            {
                // "sort" discards the UI items and rebuilds them from data. It finds the entry in
                // sdf34e23fds whose adfs234dfsdfd equals TopID, then that entry's child in
                // dfgdf43dfg433 whose fdgs4dfgdfg equals the entry's adf4ygfgh54fg. One UI item is
                // added for each element of the child's sdfsdf34dsfds list.
                NeedAddNoteBookInfo = true;
                // Held true for the whole clear-and-rebuild and lowered only after the
                // multi-selection is cleared.
                this.allControls.dsfssdf34r23423.IsWorkingOnData = true;
                // TopID is read before kjfgh34fgdhhgf runs, so the lookup uses the value from
                // before that call.
                string TopID = this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                dsfgsedfsdfds343 oldInfoBeforMove = null;
                // Records the screen order before the clear, in the same form as the move
                // branches.
                List<sdf3423dsfsd> oldIDList = new List<sdf3423dsfsd>();
                for (int p = 0; p < this.allControls.dsfssdf34r23423.Items.Count; p++)
                {
                    sdf3423dsfsd mybook =
                        new sdf3423dsfsd((this.allControls.dsfssdf34r23423.Items[p] as RightTabItem).TabItemTextBlock.Text,
                            (this.allControls.dsfssdf34r23423.Items[p] as RightTabItem).Tag.ToString());
                    oldIDList.Add(mybook);
                }
                // The UI is emptied first. If no matching entry or child is found below, the list
                // stays empty and oldInfoBeforMove stays null.
                this.allControls.dsfssdf34r23423.Items.Clear();
                // Every branch that walks sdf34e23fds calls kjfgh34fgdhhgf on the same object
                // before the walk.
                this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                for (int z = 0; z < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; z++)
                {
                    if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adfs234dfsdfd == TopID)
                    {
                        // Called on the matched entry before its adf4ygfgh54fg and dfgdf43dfg433
                        // are read, following the same order as the other walks.
                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].fghfgh443rfgrnuy56tgh();
                        string TmpSub = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adf4ygfgh54fg;
                        for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433.Count; i++)
                        {
                            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].fdgs4dfgdfg == TmpSub)
                            {
                                // The before-state for this command is the matched child itself,
                                // not the dsfsdfs33qdcgdfds chain used by "first" and "last".
                                oldInfoBeforMove = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i];
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].dfgshgddfgd();
                                // fdsg435hjghf56fgf is read before sgfdfg4df5634dfg43 runs, and
                                // the list is read only after that call. The rebuilt items
                                // therefore appear in whatever order that call leaves
                                // sdfsdf34dsfds.
                                string tmpSelectedID =
                                    this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].fdsg435hjghf56fgf;
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sgfdfg4df5634dfg43();
                                for (int r = 0;
                                    r < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdfsdf34dsfds.Count;
                                    r++)
                                {
                                    string bookName =
                                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdfsdf34dsfds[r]
                                            .Name;
                                    string bookID =
                                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdfsdf34dsfds[r].ID;
                                    // Only an item whose ID equals tmpSelectedID is added with
                                    // true. Example: IDs x, y, z with tmpSelectedID = y give
                                    // false, true, false. If tmpSelectedID is null, or matches
                                    // nothing, every item gets false.
                                    if (bookID == tmpSelectedID)
                                    {
                                        this.allControls.dsfssdf34r23423.AddNewItemUIOnly(bookName, bookID, true);
                                    }
                                    else
                                    {
                                        this.allControls.dsfssdf34r23423.AddNewItemUIOnly(bookName, bookID, false);
                                    }

                                }
                                // Stops at the first matching child and, at the next break, at the
                                // first matching entry. Later duplicates are never visited.
                                break;
                            }
                        }

                        break;
                    }
                }

                // The multi-selection is dropped after the rebuild, before IsWorkingOnData is
                // lowered.
                MultiSelectedRightItem.Clear();
                this.allControls.dsfssdf34r23423.IsWorkingOnData = false;

                // Enqueued even when nothing matched; the command then carries a null before-state
                // and the old order.
                FileCommandStack.IsWorkingOnFiles = true;
                ChangeOrderBookCommandItem orderCommand =
                    new ChangeOrderBookCommandItem(((mainWindow)Application.Current.MainWindow).MyFileCommandStack,
                        oldInfoBeforMove, oldIDList);
                orderCommand.TabType = TabControlType.RightTabControl;
                orderCommand.CreatedTimeTick = DateTime.Now.Ticks;
                if (Application.Current.MainWindow is mainWindow &&
                    ((mainWindow)Application.Current.MainWindow).allControls != null)
                    orderCommand.TabControlID = ((mainWindow)Application.Current.MainWindow).allControls.dsfds86745vbcvcx;
                ((mainWindow) Application.Current.MainWindow).MyFileCommandStack.Enqueue(orderCommand);
                FileCommandStack.IsWorkingOnFiles = false;
            }
            else if (MI.Tag.Equals("DeleteAll"))
            {
                // Only an explicit No aborts. Any other result, Yes included, falls through to the
                // delete.
                MessageBoxResult Result = SyleVia.Controls.MyMessageBox.Show(Application.Current.MainWindow,
                    sender as FrameworkElement, Strings.AreSureDeleteAllItem);
                if (Result != MessageBoxResult.Yes)
                {
                    if (Result == MessageBoxResult.No)
                        return;
                }

                // Set after the prompt; the No return above leaves before the tail can run.
                NeedAddNoteBookInfo = true;

                // The selection is cleared up front, because this branch deletes every item
                // regardless of what is selected.
                if (MultiSelectedRightItem != null && MultiSelectedRightItem.Count > 0) MultiSelectedRightItem.Clear();

                // This item's index before anything is removed. It becomes the command's PosInt,
                // and is -1 if the item is not in Items.
                int HorizonPosInt = this.allControls.dsfssdf34r23423.Items.IndexOf(this);
                string TopCatID = this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                // TheIDList collects each distinct ID once, in list order. TheIDListWithPos
                // collects the matching dfsdfderew records with their Position set.
                List<string> TheIDList = new List<string>();
                List<dfsdfderew> TheIDListWithPos = new List<dfsdfderew>();
                // Same walk as "sort": find the TopCatID entry, then its child whose fdgs4dfgdfg
                // equals the entry's adf4ygfgh54fg.
                this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                for (int z = 0; z < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; z++)
                {
                    if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adfs234dfsdfd == TopCatID)
                    {
                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].fghfgh443rfgrnuy56tgh();
                        string tmpSubCatID = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adf4ygfgh54fg;
                        for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433.Count; i++)
                        {
                            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].fdgs4dfgdfg == tmpSubCatID)
                            {
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].dfgshgddfgd();

                                // Called after dfgshgddfgd, so the child's fdsg435hjghf56fgf is
                                // null before its lists are read and cleared.
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].fdsg435hjghf56fgf = null;
                                // Position is the index r in sdfsdf34dsfds where an ID first
                                // appears, and the count includes duplicates. Example: a list a,
                                // b, a, c gives a = 0, b = 1, c = 3, and the second a is skipped.
                                for (int r = 0;
                                    r < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdfsdf34dsfds.Count;
                                    r++)
                                {
                                    if (
                                        !TheIDList.Contains(
                                            this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdfsdf34dsfds[r]
                                                .ID))
                                    {
                                        TheIDList.Add(
                                            this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdfsdf34dsfds[r]
                                                .ID);
                                        // Finds the record in sdf34dsfsd whose dsf3r3d equals the
                                        // ID and stops at the first match. An ID with no record is
                                        // still deleted from the queues, but gets no file-removal
                                        // entries.
                                        for (int rr = 0;
                                            rr < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdf34dsfsd.Count;
                                            rr++)
                                        {
                                            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdf34dsfsd[rr].dsf3r3d ==
                                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdfsdf34dsfds[r]
                                                    .ID)
                                            {
                                                // A record already collected keeps its first
                                                // Position and is not added again.
                                                if (TheIDListWithPos.Contains(this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].
                                                    dfgdf43dfg433[i].sdf34dsfsd[rr])) break;
                                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdf34dsfsd[rr]
                                                    .Position = r;
                                                TheIDListWithPos.Add(this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].
                                                    dfgdf43dfg433[i].sdf34dsfsd[rr]);
                                                break;
                                            }

                                        }
                                    }

                                }

                                // Both lists are emptied after the records are collected.
                                // TheIDListWithPos still holds the records, and they are used
                                // below for file paths and for the command.
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdfsdf34dsfds.Clear();
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].sdf34dsfsd.Clear();
                                // Called after both lists are cleared.
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].dfgdsfg454fdg454();
                                // Only the first matching child and the first matching entry are
                                // processed.
                                break;
                            }
                        }

                        break;
                    }
                }

                // The whole visible list is emptied, matching the cleared data lists.
                this.allControls.dsfssdf34r23423.Items.Clear();

                // For each deleted ID, resets the first sfsdrfsdfrerewr entry whose Tag string
                // equals it. The entry's ew4r324dsfsd gets jkdfppo3por3kjldfksdf00342jdf00203 if
                // it is present, then ew4r324dsfsd and Tag are nulled and sdfs3432dfgsdfsfd32sfds
                // is set to false.
                if (this.allControls.sfsdrfsdfrerewr != null && this.allControls.sfsdrfsdfrerewr.Count > 0)
                {
                    for (int i = 0; i < TheIDList.Count; i++)
                    {
                        for (int j = 0; j < this.allControls.sfsdrfsdfrerewr.Count; j++)
                        {
                            if (this.allControls.sfsdrfsdfrerewr[j].Tag != null &&
                                this.allControls.sfsdrfsdfrerewr[j].Tag.ToString() == TheIDList[i])
                            {
                                if (this.allControls.sfsdrfsdfrerewr[j].ew4r324dsfsd != null)
                                    this.allControls.sfsdrfsdfrerewr[j].ew4r324dsfsd.jkdfppo3por3kjldfksdf00342jdf00203();
                                this.allControls.sfsdrfsdfrerewr[j].ew4r324dsfsd = null;
                                this.allControls.sfsdrfsdfrerewr[j].Tag = null;
                                this.allControls.sfsdrfsdfrerewr[j].sdfs3432dfgsdfsfd32sfds = false;
                                break;
                            }
                        }
                    }
                }

                // For each ID, purges pending work from three shared queues, each under its own
                // lock. Every loop runs backwards so that RemoveAt does not skip an element.
                // Example: removing q from p, q, q takes index 2, then index 1, and leaves p; a
                // forward loop would step past the second q.
                for (int i = 0; i < TheIDList.Count; i++)
                {
                    string tmpRemoveID = TheIDList[i];
                    if (tmpRemoveID != null)
                    {
                        // Removes only tasks of type Index whose BookToken.indexBook.dsf3r3d
                        // equals the ID. The null checks on BookToken and indexBook keep
                        // incomplete tasks in the list.
                        lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                        {
                            if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                            {
                                for (int z = mdsiowoeroriee.TaskList.Count - 1; z >= 0; z--)
                                {
                                    if (mdsiowoeroriee.TaskList[z].IndexTaskType == IndexTask.TaskType.Index &&
                                        mdsiowoeroriee.TaskList[z].BookToken != null &&
                                        mdsiowoeroriee.TaskList[z].BookToken.indexBook != null &&
                                        mdsiowoeroriee.TaskList[z].BookToken.indexBook.dsf3r3d == tmpRemoveID)
                                    {
                                        mdsiowoeroriee.TaskList.RemoveAt(z);
                                    }
                                }
                            }
                        }

                        // Drops every element of sdfasjij3i4jijsdikfjij34wsdfd whose dsf3r3d
                        // equals the ID, under the lock object jjjjds8iu3984u38dsjhfujhj34ud.
                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                            {
                                for (int z =
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1;
                                    z >= 0;
                                    z--)
                                {
                                    if (
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[z]
                                            .dsf3r3d == tmpRemoveID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(z);
                                    }
                                }
                            }
                        }

                        // Matches on indexBook.dsf3r3d under the lock sdfij3i4jijkdsfmkjk3j4sdfsd.
                        // Unlike the first queue, indexBook is not checked for null here.
                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                            {
                                for (int z =
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count -
                                    1; z >= 0; z--)
                                {
                                    if (
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[z]
                                            .indexBook.dsf3r3d == tmpRemoveID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(z);
                                    }
                                }
                            }
                        }

                        // Matches sfsdrfsdfrerewr entries by Tag string and stops at the first
                        // match. Entries whose Tag the earlier pass at the top of this branch has
                        // already nulled do not match again here.
                        if (Application.Current.MainWindow is mainWindow &&
                            (Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            for (int z = 0; z < this.allControls.sfsdrfsdfrerewr.Count; z++)
                            {
                                if (this.allControls.sfsdrfsdfrerewr[z].Tag != null &&
                                    this.allControls.sfsdrfsdfrerewr[z].Tag.ToString() == tmpRemoveID)
                                {
                                    // Clears Tag and Source on every element of the matched
                                    // entry's igosooerweoowg, then resets the entry's own flag and
                                    // Tag.
                                    for (int jj = 0; jj < this.allControls.sfsdrfsdfrerewr[z].igosooerweoowg.Count; jj++)
                                    {
                                        this.allControls.sfsdrfsdfrerewr[z].igosooerweoowg[jj].Tag = null;
                                        this.allControls.sfsdrfsdfrerewr[z].igosooerweoowg[jj].Source = null;
                                    }

                                    this.allControls.sfsdrfsdfrerewr[z].sdfs3432dfgsdfsfd32sfds = false;
                                    this.allControls.sfsdrfsdfrerewr[z].Tag = null;
                                    break;
                                }

                            }
                        }
                    }
                }


                // For each collected record, drops all pending RemoveFileInfo entries with the
                // same ID, then queues fresh ones: a Book entry, an xml File entry, a Directory
                // entry, a SearchBook entry and a SearchNoteBook entry. The Book entry is queued
                // only when gfhgf5645654fghgf is non-null.
                for (int i = 0; i < TheIDListWithPos.Count; i++)
                {
                    dfsdfderew bookInfo = TheIDListWithPos[i];
                    string bookInfoID = bookInfo.dsf3r3d;
                    // Removing older entries for this ID first means the new entries carry the
                    // current TimeTick. The loop runs backwards so that RemoveAt skips nothing.
                    for (int j = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; j >= 0; j--)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[j].ID == bookInfoID)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(j);
                        }
                    }

                    // The Book path is the root mcmnjernj3948dfjisjdkjj3s3d plus three record
                    // segments and the name in gfhgf5645654fghgf. Path.Combine throws on a null
                    // segment, and a rooted segment discards everything before it.
                    string filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                    filePath = Path.Combine(filePath, bookInfo.kyuhj5efdrkj43234df23);
                    filePath = Path.Combine(filePath, bookInfo.jkhjhk54x45342543fdg3nyhj);
                    filePath = Path.Combine(filePath, bookInfo.jkhjg43543s435u6fhrf);
                    if (bookInfo.gfhgf5645654fghgf != null)
                    {
                        filePath = Path.Combine(filePath, bookInfo.gfhgf5645654fghgf);
                        RemoveFileInfo bookFileInfo = new RemoveFileInfo();
                        bookFileInfo.filename = filePath;
                        bookFileInfo.ID = bookInfoID;
                        bookFileInfo.fileType = RemoveFileInfo.RemoveFileType.Book;
                        bookFileInfo.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(bookFileInfo))
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(bookFileInfo);
                    }

                    // The xml and folder paths use the root asdfsajk3jkjisjdfij3jkjskdfs. Example:
                    // with root R, segments a, b, c and ID 42, the File entry is R/a/b/c/42.xml
                    // and the Directory entry is R/a/b/c/42.
                    filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filePath = Path.Combine(filePath, bookInfo.kyuhj5efdrkj43234df23);
                    filePath = Path.Combine(filePath, bookInfo.jkhjhk54x45342543fdg3nyhj);
                    filePath = Path.Combine(filePath, bookInfo.jkhjg43543s435u6fhrf);
                    filePath = Path.Combine(filePath, bookInfo.dsf3r3d + ".xml");
                    RemoveFileInfo xmlFileInfo = new RemoveFileInfo();
                    xmlFileInfo.filename = filePath;
                    xmlFileInfo.ID = bookInfoID;
                    xmlFileInfo.fileType = RemoveFileInfo.RemoveFileType.File;
                    xmlFileInfo.TimeTick = DateTime.Now.Ticks;
                    // Each Contains check skips only an entry that compares equal to one already
                    // queued.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(xmlFileInfo))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(xmlFileInfo);

                    filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filePath = Path.Combine(filePath, bookInfo.kyuhj5efdrkj43234df23);
                    filePath = Path.Combine(filePath, bookInfo.jkhjhk54x45342543fdg3nyhj);
                    filePath = Path.Combine(filePath, bookInfo.jkhjg43543s435u6fhrf);
                    filePath = Path.Combine(filePath, bookInfo.dsf3r3d);
                    RemoveFileInfo folderFileInfo = new RemoveFileInfo();
                    folderFileInfo.filename = filePath;
                    folderFileInfo.ID = bookInfoID;
                    folderFileInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    folderFileInfo.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(folderFileInfo))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(folderFileInfo);
                    // The two search entries carry no filename; only the ID and the entry type
                    // identify them.
                    RemoveFileInfo searchBookFileInfo = new RemoveFileInfo();
                    searchBookFileInfo.filename = null;
                    searchBookFileInfo.ID = bookInfoID;
                    searchBookFileInfo.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                    searchBookFileInfo.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchBookFileInfo))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchBookFileInfo);
                    // The ID is added to debddsfe and to DeletedBookIDs once each, whatever the
                    // number of records that share it.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(bookInfoID))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(bookInfoID);
                    RemoveFileInfo searchNoteFileInfo = new RemoveFileInfo();
                    searchNoteFileInfo.filename = null;
                    searchNoteFileInfo.ID = bookInfoID;
                    searchNoteFileInfo.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                    searchNoteFileInfo.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchNoteFileInfo))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchNoteFileInfo);
                    if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(bookInfoID))
                        SearchControl.MyNoteSearcher.DeletedBookIDs.Add(bookInfoID);
                }

                // The five-second timer is created, wired to skjkksdjfiiiii399dsf8934sdf and
                // started only once. Later deletes restart it only if it is disabled, so a timer
                // that is already running keeps its schedule.
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                }
                else
                {
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                    }
                    
                }

                // The main window is read with as here, and the search control is cleared only if
                // it is not null.
                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                }

                // Both refresh calls run only when allControls and dsfwsdrfr3432 exist. The
                // snapshot refresh sits inside that check too, so it is skipped when dsfwsdrfr3432
                // is null.
                if (((mainWindow) Application.Current.MainWindow).allControls != null &&
                    ((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    if (((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        ((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }

                    if (((mainWindow) Application.Current.MainWindow).mySnapShots != null)
                    {
                        ((mainWindow) Application.Current.MainWindow).mySnapShots.RefreshItems();
                    }

                    ((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                    ((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                }

                // Reduces the records to distinct IDs for RemoveSnapshot. Example: records with
                // IDs 7, 9, 7 give the list 7, 9.
                List<string> IDListDeleted = new List<string>();
                for (int i = 0; i < TheIDListWithPos.Count; i++)
                {
                    if (!IDListDeleted.Contains(TheIDListWithPos[i].dsf3r3d))
                        IDListDeleted.Add(TheIDListWithPos[i].dsf3r3d);
                }

                if (((mainWindow) Application.Current.MainWindow).mySnapShots != null)
                {
                    ((mainWindow) Application.Current.MainWindow).mySnapShots.RemoveSnapshot(IDListDeleted);
                }

                // The records were gathered in ascending Position, so the command receives the
                // highest first. Example: Positions 0, 1, 3 become 3, 1, 0.
                FileCommandStack.IsWorkingOnFiles = true;
                TheIDListWithPos.Reverse();
                RemoveBookCommandItem removeCommand =
                    new RemoveBookCommandItem(((mainWindow)Application.Current.MainWindow).MyFileCommandStack,
                        TheIDListWithPos);
                removeCommand.TabType = TabControlType.RightTabControl;
                removeCommand.CreatedTimeTick = DateTime.Now.Ticks;
                // PosInt is the index taken before the delete, and TabItemID is this item's Tag.
                removeCommand.PosInt = HorizonPosInt;
                if (Application.Current.MainWindow is mainWindow &&
                    ((mainWindow) Application.Current.MainWindow).allControls != null)
                    removeCommand.TabControlID = ((mainWindow) Application.Current.MainWindow).allControls.dsfds86745vbcvcx;
                removeCommand.TabItemID = this.Tag.ToString();
                ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.Enqueue(removeCommand);
                FileCommandStack.IsWorkingOnFiles = false;
                // In this branch both are reset unconditionally, because the whole list was
                // deleted. DeleteSelection resets them only when nothing is left.
                allControls.dfsgwdsf45324234(null);

                // All three controls lose any pending copy or cut, so a later paste cannot refer
                // to deleted items. Only RightTabControl also has CutLibID, CutTopCatID and
                // CutSubCatID.
                allControls.fgdf8567546 = null;
                MultiSelectedRightItem.Clear();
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
            else if (MI.Tag.Equals("Merge"))
            {
                // "Merge" checks the selected items, clears their selected look and the selection,
                // then opens the merge dialog with the selected Tags in on-screen order.
                NeedAddNoteBookInfo = true;
            

                // The brush is frozen once and assigned to every deselected border. A frozen brush
                // can be shared across many elements.
                BrushConverter bc = new BrushConverter();
                SolidColorBrush solidColorBrush1 = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
                if (solidColorBrush1.CanFreeze) solidColorBrush1.Freeze();

                // The first pass collects selected Tags in on-screen order, each at most once, for
                // the checks below only.
                List<string> files = new List<string>();
                for (int j = 0; j < this.allControls.dsfssdf34r23423.Items.Count; j++)
                {
                    if (MultiSelectedRightItem.Contains(
                        (this.allControls.dsfssdf34r23423.Items[j] as RightTabItem).Tag.ToString()) &&
                 
                        !files.Contains((this.allControls.dsfssdf34r23423.Items[j] as RightTabItem).Tag.ToString()))
                    {
                        files.Add((this.allControls.dsfssdf34r23423.Items[j] as RightTabItem).Tag.ToString());
                    }
                }

                // The checks use the main window's allLibs, not this.allLibs. If any link in the
                // chain is null, the checks are skipped and the merge goes ahead.
                if (((mainWindow) Application.Current.MainWindow).allLibs != null)
                {
                    adsdsae21q323 ml = ((mainWindow) Application.Current.MainWindow).allLibs;
                    if (ml.dsfoo32ro32o90s3 != null && ml.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null &&
                        ml.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                    {
                        dsfgsedfsdfds343 oldInfoBeforMove = ml.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd;
                        // Rejects the merge at the first selected record that fails a check: a
                        // null gfhgf5645654fghgf, sdfuh8u38294832jdsfijf8932949jdfijij328udf2
                        // false, fdg43gjhgf5 true, or dgf43543fdgfdf true. A message box is shown
                        // and the method returns with the selection and its look unchanged.
                        for (int k = 0; k < oldInfoBeforMove.sdf34dsfsd.Count; k++)
                        {
                            if (files.Contains(oldInfoBeforMove.sdf34dsfsd[k].dsf3r3d))
                            {
                                if (oldInfoBeforMove.sdf34dsfsd[k].gfhgf5645654fghgf == null)
                                {
                                    SyleVia.Controls.MySimpleMessageBox.Show(Application.Current.MainWindow as mainWindow,
                                        this, Strings.InvalidFile, false);
                                    return;
                                }
                                else if (!oldInfoBeforMove.sdf34dsfsd[k].sdfuh8u38294832jdsfijf8932949jdfijij328udf2 ||
                                         oldInfoBeforMove.sdf34dsfsd[k].fdg43gjhgf5)
                                {
                                    SyleVia.Controls.MySimpleMessageBox.Show(Application.Current.MainWindow as mainWindow,
                                        this, Strings.PasswordProtectedFile, false);
                                    return;
                                }
                                else if (oldInfoBeforMove.sdf34dsfsd[k].dgf43543fdgfdf)
                                {
                                    SyleVia.Controls.MySimpleMessageBox.Show(Application.Current.MainWindow as mainWindow,
                                        this, Strings.InvalidFile, false);
                                    return;
                                }
                            }
                        }

                    }
                }

                // The list is rebuilt in the second pass, which also restores each selected item's
                // look.
                files.Clear();

                // Each selected item gets the shared brush and 0.1 opacity, is added to files and
                // is removed from the selection. The loop stops at the first unselected item
                // reached after the selection is empty. Example: with A, B, C, D and B selected,
                // it stops at C.
                for (int i = 0; i < this.allControls.dsfssdf34r23423.Items.Count; i++)
                {
                    if (MultiSelectedRightItem.Contains((this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
                    {
                        if (!files.Contains((this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
                        {
                            files.Add((this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
                        }

                        // Looks up both borders by name. An item without one of them just has that
                        // step skipped.
                        Border border16 =
                            UIChildFinder.FindChild(this.allControls.dsfssdf34r23423.Items[i] as RightTabItem,
                                "RightTabBd") as Border;

                        Border border17 =
                            UIChildFinder.FindChild(this.allControls.dsfssdf34r23423.Items[i] as RightTabItem,
                                "TopBdCustomTabItem") as Border;
                        if (border16 != null)
                        {
                            border16.Background = solidColorBrush1;
                        }

                        if (border17 != null)
                        {
                            border17.Opacity = 0.1;
                        }

                        MultiSelectedRightItem.Remove(
                            (this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
                    }
                    else if (MultiSelectedRightItem.Count == 0)
                    {
                        break;
                    }

                }

                 // Forces a layout pass on the panel after the borders are restyled, if the panel
                 // is found.
                 VirtualizingRightTabPanel panel10 = RightHelper.FindVirtualizingTabPanel(this.allControls.dsfssdf34r23423);
                 if (panel10 != null)
                 {
                     panel10.UpdateLayout();
                 }
                // Also drops selected Tags that matched no item on screen.
                MultiSelectedRightItem.Clear();

                // Copies the InfoString array, when it exists, into a list for the dialog;
                // otherwise the dialog gets an empty list.
                List<string> con = new List<string>();
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null &&
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                {
                    for (int n = 0; n < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; n++)
                    {
                        con.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[n]);
                    }
                }


                // Receives the list built above and the selected Tags in on-screen order.
                MyFolderBrowser.ShowMergeFile(con, files);
            }
            else if (MI.Tag.Equals("UndoSelection"))
            {
                // Same visual reset as the second Merge pass: selected items get the frozen brush
                // and 0.1 opacity and are removed from the selection, with no file list and no
                // dialog.
                NeedAddNoteBookInfo = true; 
                BrushConverter bc = new BrushConverter();
                SolidColorBrush solidColorBrush1 = (SolidColorBrush)bc.ConvertFromString("#7E7F7F");
                if (solidColorBrush1.CanFreeze) solidColorBrush1.Freeze();
                // Stops at the first unselected item reached after the selection has emptied.
                for (int i = 0; i < this.allControls.dsfssdf34r23423.Items.Count; i++)
                {
                    if (MultiSelectedRightItem.Contains(
                        (this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
                    {
                        Border border16 =
                            UIChildFinder.FindChild(this.allControls.dsfssdf34r23423.Items[i] as RightTabItem,
                                "RightTabBd") as Border;

                        Border border17 =
                            UIChildFinder.FindChild(this.allControls.dsfssdf34r23423.Items[i] as RightTabItem,
                                "TopBdCustomTabItem") as Border;
                        if (border16 != null)
                        {
                            border16.Background = solidColorBrush1;
                        }

                        if (border17 != null)
                        {
                            border17.Opacity = 0.1;
                        }

                        MultiSelectedRightItem.Remove(
                            (this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
                    }
                    else if (MultiSelectedRightItem.Count == 0)
                    {
                        break;
                    }

                }

                // A layout pass so that the restored looks are applied.
                VirtualizingRightTabPanel panel10 = RightHelper.FindVirtualizingTabPanel(this.allControls.dsfssdf34r23423);
                if (panel10 != null)
                {
                    panel10.UpdateLayout();
                }

                // Clears Tags that matched no visible item.
                MultiSelectedRightItem.Clear();
            }
            else if (MI.Tag.Equals("DeleteSelection"))
            {
                // "DeleteSelection" removes only the selected items. It records each one's screen
                // index as Position before any item is removed, then follows the same purge and
                // file-queue steps as "DeleteAll".
                NeedAddNoteBookInfo = true;
                MessageBoxResult Result = SyleVia.Controls.MyMessageBox.Show(Application.Current.MainWindow,
                    sender as FrameworkElement, Strings.AreYouSureToDeleteSelectedItems);
                // As in DeleteAll, only an explicit No stops the delete.
                if (Result != MessageBoxResult.Yes)
                {
                    if (Result == MessageBoxResult.No)
                        return;
                }

                NeedAddNoteBookInfo = true;

                // This item's index before removal, stored as the command's PosInt.
                int HorizonPosInt = this.allControls.dsfssdf34r23423.Items.IndexOf(this);
                List<string> IDList = new List<string>();
                List<dfsdfderew> IDListWithPos = new List<dfsdfderew>();

                // Position is the item's index i before removal. Example: with A, B, C, D and B, D
                // selected, IDList is B, D with Positions 1 and 3, and the loop stops after D
                // because the selection is then empty.
                for (int i = 0; i < this.allControls.dsfssdf34r23423.Items.Count; i++)
                {
                    if (MultiSelectedRightItem != null && MultiSelectedRightItem.Count > 0 &&
                         MultiSelectedRightItem.Contains(
                        (this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
                    {
                        IDList.Add((this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
                        MultiSelectedRightItem.Remove(
                            (this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
                        // A record is found only if the whole chain exists. An item without a
                        // matching record is removed from the screen but gets no Position record
                        // and no file-removal entries.
                        if (this.allLibs != null && this.allLibs.dsfoo32ro32o90s3 != null &&
                            this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null &&
                            this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                        {
                            for (int j = 0;
                                j < this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd.Count;
                                j++)
                            {
                                if (this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[j].dsf3r3d ==
                                    (this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString())
                                {
                                    // A record already collected keeps its first Position.
                                    if (IDListWithPos.Contains(
                                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[j])) break;
                                    this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[j].Position =
                                        i;
                                    IDListWithPos.Add(
                                        this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd[j]);
                                    break;
                                }

                            }
                        }
                    }

                    // Stops scanning once every selected Tag has been consumed; otherwise the loop
                    // runs to the last item.
                    if (MultiSelectedRightItem.Count == 0)
                    {
                        break;
                    }
                }

                // For each ID, removes the first item with that Tag from the data through
                // fdgfdgdf34dfgdf, then from the screen. The Positions recorded above remain the
                // indices from before the removal.
                for (int i = 0; i < IDList.Count; i++)
                {
                    for (int j = 0; j < this.allControls.dsfssdf34r23423.Items.Count; j++)
                    {
                        if (IDList[i] == (this.allControls.dsfssdf34r23423.Items[j] as RightTabItem).Tag.ToString())
                        {
                            this.allLibs.dsfoo32ro32o90s3.fdgfdgdf34dfgdf(
                                (this.allControls.dsfssdf34r23423.Items[j] as RightTabItem).Tag.ToString());
                            this.allControls.dsfssdf34r23423.Items.RemoveAt(j);
                            break;
                        }
                    }
                }

                // Purges each ID from the three shared queues, each under its own lock and each
                // scanned backwards, exactly as in DeleteAll.
                for (int i = 0; i < IDList.Count; i++)
                {
                    string tmpRemoveID = IDList[i];
                    if (tmpRemoveID != null)
                    {
                        // Only Index tasks whose indexBook.dsf3r3d equals the ID are removed.
                        lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                        {
                            if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                            {
                                for (int z = mdsiowoeroriee.TaskList.Count - 1; z >= 0; z--)
                                {
                                    if (mdsiowoeroriee.TaskList[z].IndexTaskType == IndexTask.TaskType.Index &&
                                        mdsiowoeroriee.TaskList[z].BookToken != null &&
                                        mdsiowoeroriee.TaskList[z].BookToken.indexBook != null &&
                                        mdsiowoeroriee.TaskList[z].BookToken.indexBook.dsf3r3d == tmpRemoveID)
                                    {
                                        mdsiowoeroriee.TaskList.RemoveAt(z);
                                    }
                                }
                            }
                        }

                        // Removes every matching element of sdfasjij3i4jijsdikfjij34wsdfd.
                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                            {
                                for (int z =
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1;
                                    z >= 0;
                                    z--)
                                {
                                    if (
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[z]
                                            .dsf3r3d == tmpRemoveID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(z);
                                    }
                                }
                            }
                        }

                        // Matches on indexBook.dsf3r3d without a null check on indexBook.
                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                            {
                                for (int z =
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count -
                                    1; z >= 0; z--)
                                {
                                    if (
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[z]
                                            .indexBook.dsf3r3d == tmpRemoveID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(z);
                                    }
                                }
                            }
                        }

                        // This is the only sfsdrfsdfrerewr pass in this branch. It clears
                        // igosooerweoowg Tag and Source, then the entry's flag and Tag, on the
                        // first entry whose Tag matches.
                        if (Application.Current.MainWindow is mainWindow &&
                            (Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            for (int z = 0; z < this.allControls.sfsdrfsdfrerewr.Count; z++)
                            {
                                if (this.allControls.sfsdrfsdfrerewr[z].Tag != null &&
                                    this.allControls.sfsdrfsdfrerewr[z].Tag.ToString() == tmpRemoveID)
                                {
                                    for (int jj = 0; jj < this.allControls.sfsdrfsdfrerewr[z].igosooerweoowg.Count; jj++)
                                    {
                                        this.allControls.sfsdrfsdfrerewr[z].igosooerweoowg[jj].Tag = null;
                                        this.allControls.sfsdrfsdfrerewr[z].igosooerweoowg[jj].Source = null;
                                    }

                                    this.allControls.sfsdrfsdfrerewr[z].sdfs3432dfgsdfsfd32sfds = false;
                                    this.allControls.sfsdrfsdfrerewr[z].Tag = null;
                                    break;
                                }

                            }
                        }
                    }
                }


                // Builds the same per-record RemoveFileInfo set as DeleteAll, after dropping older
                // entries for that ID.
                for (int i = 0; i < IDListWithPos.Count; i++)
                {
                    dfsdfderew bookInfo = IDListWithPos[i];
                    string bookInfoID = bookInfo.dsf3r3d;
                    for (int j = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; j >= 0; j--)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[j].ID == bookInfoID)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(j);
                        }
                    }

                    // The Book entry is queued only when gfhgf5645654fghgf is non-null.
                    string filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                    filePath = Path.Combine(filePath, bookInfo.kyuhj5efdrkj43234df23);
                    filePath = Path.Combine(filePath, bookInfo.jkhjhk54x45342543fdg3nyhj);
                    filePath = Path.Combine(filePath, bookInfo.jkhjg43543s435u6fhrf);
                    if (bookInfo.gfhgf5645654fghgf != null)
                    {
                        filePath = Path.Combine(filePath, bookInfo.gfhgf5645654fghgf);
                        RemoveFileInfo bookFileInfo = new RemoveFileInfo();
                        bookFileInfo.filename = filePath;
                        bookFileInfo.ID = bookInfoID;
                        bookFileInfo.fileType = RemoveFileInfo.RemoveFileType.Book;
                        bookFileInfo.TimeTick = DateTime.Now.Ticks;
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(bookFileInfo))
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(bookFileInfo);
                    }

                    // The xml file and the folder share the root asdfsajk3jkjisjdfij3jkjskdfs and
                    // the three record segments.
                    filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filePath = Path.Combine(filePath, bookInfo.kyuhj5efdrkj43234df23);
                    filePath = Path.Combine(filePath, bookInfo.jkhjhk54x45342543fdg3nyhj);
                    filePath = Path.Combine(filePath, bookInfo.jkhjg43543s435u6fhrf);
                    filePath = Path.Combine(filePath, bookInfo.dsf3r3d + ".xml");
                    RemoveFileInfo xmlFileInfo = new RemoveFileInfo();
                    xmlFileInfo.filename = filePath;
                    xmlFileInfo.ID = bookInfoID;
                    xmlFileInfo.fileType = RemoveFileInfo.RemoveFileType.File;
                    xmlFileInfo.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(xmlFileInfo))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(xmlFileInfo);

                    filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    filePath = Path.Combine(filePath, bookInfo.kyuhj5efdrkj43234df23);
                    filePath = Path.Combine(filePath, bookInfo.jkhjhk54x45342543fdg3nyhj);
                    filePath = Path.Combine(filePath, bookInfo.jkhjg43543s435u6fhrf);
                    filePath = Path.Combine(filePath, bookInfo.dsf3r3d);
                    RemoveFileInfo folderFileInfo = new RemoveFileInfo();
                    folderFileInfo.filename = filePath;
                    folderFileInfo.ID = bookInfoID;
                    folderFileInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    folderFileInfo.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(folderFileInfo))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(folderFileInfo);
                    // The search entries carry a null filename.
                    RemoveFileInfo searchBookFileInfo = new RemoveFileInfo();
                    searchBookFileInfo.filename = null;
                    searchBookFileInfo.ID = bookInfoID;
                    searchBookFileInfo.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                    searchBookFileInfo.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchBookFileInfo))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchBookFileInfo);
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(bookInfoID))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(bookInfoID);
                    RemoveFileInfo searchNoteFileInfo = new RemoveFileInfo();
                    searchNoteFileInfo.filename = null;
                    searchNoteFileInfo.ID = bookInfoID;
                    searchNoteFileInfo.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                    searchNoteFileInfo.TimeTick = DateTime.Now.Ticks;
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchNoteFileInfo))
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchNoteFileInfo);
                    if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(bookInfoID))
                        SearchControl.MyNoteSearcher.DeletedBookIDs.Add(bookInfoID);
                }

                // The timer is created once, or restarted only if it is disabled.
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                {
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                }
                else
                {
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                    }
                
                }


                // The search control is cleared after the file queue is filled.
                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                }

                // The refresh calls run under the same guard as in DeleteAll.
                if (((mainWindow) Application.Current.MainWindow).allControls != null &&
                    ((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                {
                    if (((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        ((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }

                    if (((mainWindow) Application.Current.MainWindow).mySnapShots != null)
                    {
                        ((mainWindow) Application.Current.MainWindow).mySnapShots.RefreshItems();
                    }

                    ((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                    ((mainWindow) Application.Current.MainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                }
                // Distinct IDs passed to RemoveSnapshot.
                List<string> IDListDeleted = new List<string>();
                for (int i = 0; i < IDListWithPos.Count; i++)
                {
                    if (!IDListDeleted.Contains(IDListWithPos[i].dsf3r3d))
                        IDListDeleted.Add(IDListWithPos[i].dsf3r3d);
                }

                if (((mainWindow) Application.Current.MainWindow).mySnapShots != null)
                {
                    ((mainWindow) Application.Current.MainWindow).mySnapShots.RemoveSnapshot(IDListDeleted);
                }

                // The order is reversed so that the command receives the highest Position first.
                FileCommandStack.IsWorkingOnFiles = true;
                IDListWithPos.Reverse();
                RemoveBookCommandItem removeCommand =
                    new RemoveBookCommandItem(((mainWindow)Application.Current.MainWindow).MyFileCommandStack,
                        IDListWithPos);
                removeCommand.TabType = TabControlType.RightTabControl;
                removeCommand.CreatedTimeTick = DateTime.Now.Ticks;
                removeCommand.PosInt = HorizonPosInt;
                if (Application.Current.MainWindow is mainWindow &&
                    ((mainWindow) Application.Current.MainWindow).allControls != null)
                    removeCommand.TabControlID = ((mainWindow) Application.Current.MainWindow).allControls.dsfds86745vbcvcx;
                removeCommand.TabItemID = this.Tag.ToString();
                ((mainWindow)Application.Current.MainWindow).MyFileCommandStack.Enqueue(removeCommand);
                FileCommandStack.IsWorkingOnFiles = false;

                // After the command is enqueued, the chain is walked again. If ghdfg4534fgfdd has
                // no records left, the same two resets as DeleteAll run. These calls assume every
                // link is non-null.
                this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdf34dsfsd.Count == 0)
                {
                    allControls.dfsgwdsf45324234(null);
                
                    allControls.fgdf8567546 = null;
                }
                // Copy and cut state is cleared on all three controls, as after DeleteAll.
                MultiSelectedRightItem.Clear();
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
            else if (MI.Tag.Equals("CreateNewItem"))
            {
                // Adding an item also sets the flag for the tail persistence.
                NeedAddNoteBookInfo = true;
                this.allControls.dsfssdf34r23423.AddNewItem();
            }
            else if (MI.Tag.Equals("SelectAll"))
            {
                // Every item gets a new brush, left unfrozen, with opacity 0.05, and its Tag is
                // added to the selection. Add is called without a Contains check.
                NeedAddNoteBookInfo = true;
                for (int i = 0; i < this.allControls.dsfssdf34r23423.Items.Count; i++)
                {
                    BrushConverter bc = new BrushConverter();
                    SolidColorBrush solidColorBrush1 = (SolidColorBrush)bc.ConvertFromString("#748085");
                    Border border16 =
                        UIChildFinder.FindChild(this.allControls.dsfssdf34r23423.Items[i] as RightTabItem,
                            "RightTabBd") as Border;

                    Border border17 =
                        UIChildFinder.FindChild(this.allControls.dsfssdf34r23423.Items[i] as RightTabItem,
                            "TopBdCustomTabItem") as Border;
                    if (border16 != null)
                    {
                        border16.Background = solidColorBrush1;
                    }

                    if (border17 != null)
                    {
                        border17.Opacity = 0.05;
                    }

                    MultiSelectedRightItem.Add(
                        (this.allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
                }
            }
            else if (MI.Tag.Equals("Copy"))
            {
                // Clears the system clipboard and every pending copy or cut on all three controls
                // before registering this copy.
                NeedAddNoteBookInfo = true;
                Clipboard.Clear();
                RightTabControl.ToBeCopiedList.Clear();
                RightTabControl.IsThereACut = false;
                RightTabControl.ToBeCutList.Clear();
                LeftTabControl.ToBeCopiedList.Clear();
                LeftTabControl.ToBeCutList.Clear();
                LeftTabControl.IsThereACopy = false;
                LeftTabControl.IsThereACut = false;

                CustomTabControl.IsThereACopy = false;
                CustomTabControl.IsThereACut = false;
                CustomTabControl.ToBeCopiedList.Clear();
                CustomTabControl.ToBeCutList.Clear();

                // Copies the whole selection only when this item is in it; otherwise only this
                // item is copied.
                if (MultiSelectedRightItem.Count > 0 &&
                    MultiSelectedRightItem.Contains(this.Tag.ToString()))
                {
                    RightTabControl.ToBeCopiedList.AddRange(MultiSelectedRightItem);
                }
                else
                {
                    RightTabControl.ToBeCopiedList.Add(this.Tag.ToString());
                }

                // The flag and CopiedLibID are set before the guard below. If the guard returns,
                // the copy stays registered, but its top and sub IDs keep their old values and
                // neither the highlight nor the tail runs.
                RightTabControl.IsThereACopy = true;
                RightTabControl.CopiedLibID = this.allLibs.sdfsdf32343232sdf32;
                if (this.allLibs.dsfoo32ro32o90s3 == null || this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null || this.allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd == null) return;
                this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // Records the IDs of the current entry and of its child. If nothing matches,
                // CopiedTopCatID and CopiedSubCatID keep their previous values.
                for (int z = 0; z < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; z++)
                {
                    if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adfs234dfsdfd ==
                        this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].fghfgh443rfgrnuy56tgh();
                        RightTabControl.CopiedTopCatID = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adfs234dfsdfd;
                        for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433.Count; i++)
                        {
                            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].fdgs4dfgdfg ==
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adf4ygfgh54fg)
                            {
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].dfgshgddfgd();
                                RightTabControl.CopiedSubCatID =
                                    this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].fdgs4dfgdfg;
                                break;
                            }
                        }

                        break;
                    }
                }

                // Highlights the items now in ToBeCopiedList.
                if (this.allControls.dsfssdf34r23423 != null)
                    this.allControls.dsfssdf34r23423.HighLightTabItems(RightTabControl.ToBeCopiedList);
            }
            else if (MI.Tag.Equals("Paste"))
            {
                // A pending copy is pasted in preference to a cut. After either, or neither, all
                // copy and cut state on the three controls is reset.
                NeedAddNoteBookInfo = true;
                MultiSelectedRightItem.Clear();
                if (RightTabControl.IsThereACopy)
                {
                    this.allControls.dsfssdf34r23423.CopyAndPasteSomeRightTabItems();
                    MultiSelectedRightItem.Clear();
                }
                else if (RightTabControl.IsThereACut)
                {
                    // The cut-specific fields are reset here, and again in the common reset below.
                    this.allControls.dsfssdf34r23423.CutAndPasteSomeRightTabItems();
                    RightTabControl.IsThereACut = false;
                    RightTabControl.ToBeCutList.Clear();
                    RightTabControl.CutLibID = null;
                    RightTabControl.CutTopCatID = null;
                    RightTabControl.CutSubCatID = null;
                    MultiSelectedRightItem.Clear();
                }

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
            else if (MI.Tag.Equals("Paste2"))
            {
               
                // Paste2 imports PDF files from the clipboard's file drop list. It sets the tail
                // flag only when that list is not empty.
                MultiSelectedRightItem.Clear();
                // Falls back to the main window's allControls and returns if that is also null.
                if (this.allControls == null)
                {
                    this.allControls = (Application.Current.MainWindow as mainWindow).allControls;
                    if (allControls == null) return;
                }

                System.Collections.Specialized.StringCollection filelist = System.Windows.Clipboard.GetFileDropList();
                if (filelist.Count > 0)
                {
                    List<string> finalFileList = new List<string>();
                    // A name is kept only if it contains ".pdf" and its extension is .pdf, both
                    // checked case-insensitively, and it is not already in the list. Example:
                    // "a.PDF" is kept, and "x.pdf.txt" is dropped because its extension is .txt.
                    for (int k = 0; k < filelist.Count; k++)
                    {
                        if (filelist[k].ToLower().Contains(".pdf"))
                        {
                            if (!finalFileList.Contains(filelist[k]) &&
                                Path.GetExtension(filelist[k]).ToLower() == ".pdf")
                            {
                                finalFileList.Add(filelist[k]);
                            }
                        }


                    }

                    // The import runs only if at least one PDF passed the filter and the main
                    // window's libraries, controls and host Tag all exist. The host's Tag becomes
                    // the target argument.
                    if (finalFileList.Count > 0 && ((mainWindow)Application.Current.MainWindow).allLibs != null &&
                        (Application.Current.MainWindow as mainWindow).allControls != null &&
                        (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423 != null &&
                        ((mainWindow)Application.Current.MainWindow).allControls.dsfssdf34r23423.Tag != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.ImportPDFFile(
                            finalFileList, true, TabControlType.RightTabControl,
                            ((mainWindow)Application.Current.MainWindow).allControls.dsfssdf34r23423.Tag.ToString());
                    }

                    // The clipboard and every copy or cut state are cleared whenever the drop list
                    // had entries, even if no PDF passed the filter.
                    Clipboard.Clear();
                    NeedAddNoteBookInfo = true;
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

            }
            else if (MI.Tag.Equals("import"))
            {
                // Builds the folder list from InfoString, shows the import dialog, and imports the
                // chosen PDFs into this item by its Tag. It does not set the tail flag.
                List<string> TreeList = new List<string>();
                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo != null &&
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString != null)
                {
                    for (int n = 0; n < jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString.Length; n++)
                    {
                        TreeList.Add(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s.droelsooewo.InfoString[n]);
                    }
                }

                List<string> paths =
                    MyFolderBrowser.ShowImportFile(TreeList, PathType.SinglePDFFile);
                // A null or empty result from the dialog imports nothing.
                if (paths != null && paths.Count > 0)
                {
                    ImportPDFFile(paths, TabControlType.RightTabItem,this.Tag.ToString());
                }
            }
            else if (MI.Tag.Equals("Cut"))
            {
                // Registers a cut: it clears the other pending copy and cut state and the system
                // clipboard, then records this item or the selection that contains it.
                NeedAddNoteBookInfo = true;
                RightTabControl.ToBeCutList.Clear();
                RightTabControl.ToBeCopiedList.Clear();
                RightTabControl.IsThereACopy = false;
                CustomTabControl.IsThereACut = false;
                CustomTabControl.IsThereACopy = false;
                CustomTabControl.ToBeCutList.Clear();
                CustomTabControl.ToBeCopiedList.Clear();
                LeftTabControl.IsThereACut = false;
                LeftTabControl.IsThereACopy = false;
                LeftTabControl.ToBeCopiedList.Clear();
                
                Clipboard.Clear();
                if (MultiSelectedRightItem.Count > 0 &&
                    MultiSelectedRightItem.Contains(this.Tag.ToString()))
                {
                    RightTabControl.ToBeCutList.AddRange(MultiSelectedRightItem);
                }
                else
                {
                    RightTabControl.ToBeCutList.Add(this.Tag.ToString());
                }

                // The items are highlighted here and again after the IDs are resolved. CutLibID is
                // set before the walk.
                RightTabControl.IsThereACut = true;
                this.allControls.dsfssdf34r23423.HighLightTabItems(RightTabControl.ToBeCutList);
                RightTabControl.CutLibID = this.allLibs.sdfsdf32343232sdf32;
                
                // Unlike Copy, this walk has no null guard on the chain. If nothing matches,
                // CutTopCatID and CutSubCatID keep their previous values.
                this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                for (int z = 0; z < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; z++)
                {
                    if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adfs234dfsdfd ==
                        this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].fghfgh443rfgrnuy56tgh();
                        RightTabControl.CutTopCatID = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adfs234dfsdfd;
                        for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433.Count; i++)
                        {
                            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].fdgs4dfgdfg ==
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adf4ygfgh54fg)
                            {
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].dfgshgddfgd();
                                RightTabControl.CutSubCatID =
                                    this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].fdgs4dfgdfg;
                                break;
                            }
                        }

                        break;
                    }
                }

                // The second highlight call is guarded against a null host.
                if (this.allControls.dsfssdf34r23423 != null)
                    this.allControls.dsfssdf34r23423.HighLightTabItems(RightTabControl.ToBeCutList);
            }
            
            // Walks to the current entry and its child as in "sort", then calls dfgshgddfgd and
            // dfgdsfg454fdg454 on the child and returns. If no entry or child matches, nothing is
            // called.
            if (NeedAddNoteBookInfo)
            {
                this.allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // TopID is read again here because the branch above may have changed the data.
                string TopID = this.allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                for (int z = 0; z < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; z++)
                {
                    if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adfs234dfsdfd == TopID)
                    {
                        this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].fghfgh443rfgrnuy56tgh();
                        string TmpSub = this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].adf4ygfgh54fg;
                        for (int i = 0; i < this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433.Count; i++)
                        {
                            if (this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].fdgs4dfgdfg == TmpSub)
                            {
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].dfgshgddfgd();
                                this.allLibs.dsfoo32ro32o90s3.sdf34e23fds[z].dfgdf43dfg433[i].dfgdsfg454fdg454();
                                return;
                            }
                        }

                        return;
                    }
                }
            }
        }

        
    }
}
