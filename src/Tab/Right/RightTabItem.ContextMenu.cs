/*
 * Builds and opens a context menu for a tab in the right tab strip when it is right-clicked,
 * picking its entries from the current multi-selection, the main window's file command stack, the
 * clipboard and the cut and copy state shared by the tab controls. The handler first resolves
 * allControls and drops a multi-selection that leaves out this tab. It then appends entries in
 * groups split by separators: undo and redo, clipboard edits, ordering, selection and bulk
 * actions, and last item creation. Every entry routes its Click to ContextMenuItem_Click, which
 * receives the entry's Tag string, so those strings must stay in step with it. The four small
 * handlers at the end mark mouse input handled while the menu is attached.
 */
using SyleVia.BookData;
using SyleVia.Resources.Languages;
using SyleVia.Tab.Left;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Collections.Specialized;
using System.IO;

namespace SyleVia.Tab.Right
{
    public partial class RightTabItem : TabItem, IDisposable
    {
        /// <summary>
        /// Right-button handler that builds a new menu on every press. It leaves without a menu,
        /// and without marking the event handled, when allControls or its dsfssdf34r23423 is still
        /// unset.
        /// </summary>
        void RightTabItem_MouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (allControls == null)
            {
                // Looked up from the main window only the first time and then kept in the field
                // for later clicks.
                allControls = (Application.Current.MainWindow as mainWindow).allControls;
            }
            if (allControls == null || allControls.dsfssdf34r23423 == null)
            {
                return;
            }
            // Mouse capture and keyboard focus are released here so the menu can take both itself
            // once it opens.
            e.Handled = true;
            System.Windows.Input.Mouse.Capture(null);
            System.Windows.Input.Keyboard.Focus(null);
            System.Windows.Input.Keyboard.ClearFocus();

            // The clicked tab becomes the selected one before any menu entry is chosen, so the
            // entries act on it.
            IsSelected = true;
            // A multi-selection that does not include this tab is discarded. After this block, a
            // non-empty MultiSelectedRightItem always contains this tab's Tag, and the ordering
            // and selection checks below rely on that.
            if (MultiSelectedRightItem.Count > 0)
            {
                if (MultiSelectedRightItem.Contains(Tag.ToString()) == false)
                {
                    BrushConverter myLocalBrushConverter = new BrushConverter();
                    // One frozen brush is built once and assigned to every deselected tab;
                    // freezing makes the instance unmodifiable so it can be shared.
                    SolidColorBrush myBlue = (SolidColorBrush)myLocalBrushConverter.ConvertFromString("#7E7F7F");
                    if (myBlue.CanFreeze)
                    {
                        myBlue.Freeze();
                    }

                    // Tabs are walked in order and each matched Tag is removed from the set. Once
                    // the set is empty, the next unmatched tab ends the loop early. Example: tabs
                    // A, B, C, D with selection {A, B}: A and B are restyled and removed, and at C
                    // the count is 0, so the loop stops.
                    for (int i = 0; i < allControls.dsfssdf34r23423.Items.Count; i++)
                    {
                        if (MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()))
                        {
                            // Deselecting restores the grey background on RightTabBd and fades
                            // TopBdCustomTabItem to opacity 0.1. Either part is skipped when it is
                            // not found in the tab's visual tree.
                            Border rtbd = UIChildFinder.FindChild(allControls.dsfssdf34r23423.Items[i] as RightTabItem, "RightTabBd") as Border;
                            Border bditem = UIChildFinder.FindChild(allControls.dsfssdf34r23423.Items[i] as RightTabItem, "TopBdCustomTabItem") as Border;
                            if (rtbd != null)
                            {
                                rtbd.Background = myBlue;
                            }
                            if (bditem != null)
                            {
                                bditem.Opacity = 0.1;
                            }
                            MultiSelectedRightItem.Remove((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString());
                        }
                        else
                        {
                            if(MultiSelectedRightItem.Count==0)
                            {
                                break;
                            }
                        }
                    }
                    // The virtualizing panel is laid out again so the restyled tabs repaint. Clear
                    // afterwards also empties any tags that matched no tab.
                    VirtualizingRightTabPanel myRightTabPanel = RightHelper.FindVirtualizingTabPanel(allControls.dsfssdf34r23423);
                    if (myRightTabPanel != null) { myRightTabPanel.UpdateLayout(); };
                    MultiSelectedRightItem.Clear();
                }
            }


            // The menu opens above the tab and is capped at 350 pixels high. If TabMenuItemStyle
            // is not found, TryFindResource yields null and the menu keeps its default style.
            ContextMenu tabcm = new ContextMenu();
            tabcm.PlacementTarget = this;
            tabcm.Placement = PlacementMode.Top;
            tabcm.MaxHeight = 350;
            tabcm.Style = Application.Current.TryFindResource("TabMenuItemStyle") as Style;
            tabcm.IsVisibleChanged += new DependencyPropertyChangedEventHandler(Tabcm_IsVisibleChanged);

            // Set when at least one undo or redo entry is added, so that a separator follows that
            // group.
            bool separate = false;
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
            {
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyFileCommandStack != null)
                {
                    // Item-level undo appears only when the stack can undo, its undo hint targets
                    // a RightTabItem, and its UndoTabControlID equals this tab's Tag. The header
                    // shows the stack's UndoHint, or the localized Undo text when that hint is
                    // empty.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo && 
                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == Controls.TabControlType.RightTabItem &&
                        Tag!=null && (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == Tag.ToString())
                    {
                        separate = true;
                        MenuItem allundo = new MenuItem();
                        if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                        {
                            allundo.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                        }
                        else
                        {
                            allundo.Header = Strings.Undo;
                        }
                        allundo.Click += new RoutedEventHandler(ContextMenuItem_Click);
                        allundo.Tag = "fileundo";
                        tabcm.Items.Add(allundo);
                    }
              

                    // Item-level redo follows the same rule against the redo side of the stack and
                    // is tagged fileredo.
                    if ((Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo &&
                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == Controls.TabControlType.RightTabItem &&
                        Tag != null && 
                        (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == Tag.ToString())
                    {
                        separate = true;
                        MenuItem allredo = new MenuItem();
                        if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                        {
                            allredo.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                        }
                        else
                        {
                            allredo.Header = Strings.Redo;
                        }
                        allredo.Click += new RoutedEventHandler(ContextMenuItem_Click);
                        allredo.Tag = "fileredo";
                        tabcm.Items.Add(allredo);
                     
                    }
                }

                //With Right tabcontrol
                if (allControls != null && allControls.dsfssdf34r23423 != null && 
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanUndo &&
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlUndoHint == Controls.TabControlType.RightTabControl && 
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoTabControlID == allControls.dsfds86745vbcvcx)
                {
                    // Control-level undo is offered when the stack's undo targets the right tab
                    // control whose ID equals allControls.dsfds86745vbcvcx. It is tagged undo
                    // rather than fileundo, and it can appear alongside the item-level entry.
                    separate = true;
                    MenuItem allundo = new MenuItem();
                    if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint))
                    {
                        allundo.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.UndoHint;
                    }
                    else
                    {
                        allundo.Header = Strings.Undo;
                    }
                    allundo.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    allundo.Tag = "undo";
                    tabcm.Items.Add(allundo);
                }
                if (allControls != null && allControls.dsfssdf34r23423 != null && 
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.CanRedo && 
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.TabControlRedoHint == Controls.TabControlType.RightTabControl &&
                     (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoTabControlID == allControls.dsfds86745vbcvcx)
                {
                    // Control-level redo mirrors the undo case above and carries the tag redo.
                    separate = true;
                    MenuItem allredo = new MenuItem();
                    if (!string.IsNullOrEmpty((Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint))
                    {
                        allredo.Header = (Application.Current.MainWindow as mainWindow).MyFileCommandStack.RedoHint;
                    }
                    else
                    {
                        allredo.Header = Strings.Redo;
                    }
                    allredo.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    allredo.Tag = "redo";
                    tabcm.Items.Add(allredo);
                }
            }

            // The separator is added only after a non-empty undo and redo group, so the menu never
            // opens with a bare separator at the top.
            if (separate)
            {
                separate = false;
                Separator sep = new Separator();
                sep.Opacity = 0.8;
                tabcm.Items.Add(sep);
            }

            // Cut and Copy are added on every open, whatever the selection or clipboard state.
            MenuItem cutitem = new MenuItem();
            cutitem.Header = Strings.Cut;
            cutitem.Click += new RoutedEventHandler(ContextMenuItem_Click);
            cutitem.Tag = "Cut";
            tabcm.Items.Add(cutitem);

            MenuItem copyitem = new MenuItem();
            copyitem.Header = Strings.Copy;
            copyitem.Click += new RoutedEventHandler(ContextMenuItem_Click);
            copyitem.Tag = "Copy";
            tabcm.Items.Add(copyitem);

            // A file drop list on the clipboard takes over from in-app cut and copy. Whether or
            // not it holds PDFs, the pending cut and copy state of RightTabControl,
            // CustomTabControl and LeftTabControl is cleared below.
            if (System.Windows.Clipboard.ContainsFileDropList())
            {
                StringCollection strCol = System.Windows.Clipboard.GetFileDropList();
                if (strCol.Count > 0)
                {
                    List<string> PDFList = new List<string>();
                    for (int i = 0; i < strCol.Count; i++)
                    {
                        // A path counts only if its extension is .pdf in any letter case, and a
                        // repeated path is kept once. Example: a.PDF, b.txt, a.PDF gives a list
                        // holding a.PDF alone, so Paste2 is offered.
                        if (strCol[i].ToLower().Contains(".pdf") && !PDFList.Contains(strCol[i] ) && System.IO.Path.GetExtension(strCol[i]).ToLower() ==".pdf")
                        {
                            PDFList.Add(strCol[i]);
                        }
                    }
                    if (PDFList.Count > 0)
                    {
                        // This paste entry is tagged Paste2, apart from the in-app Paste entry,
                        // and it reads its files from the clipboard's drop list.
                        MenuItem item = new MenuItem();
                        item.Header = Strings.Paste;
                        item.Click += new RoutedEventHandler(ContextMenuItem_Click);
                        item.Tag = "Paste2";
                        tabcm.Items.Add(item);

                        RightTabControl.IsThereACut = false;
                        RightTabControl.ToBeCutList.Clear();
                        RightTabControl.CutLibID = null;
                        RightTabControl.CutTopCatID = null;
                        RightTabControl.CutSubCatID = null;
                        RightTabControl.IsThereACopy = false;
                    }
                }
                RightTabControl.IsThereACopy = false;
                RightTabControl.IsThereACut = false;
                RightTabControl.ToBeCutList.Clear();
                RightTabControl.ToBeCopiedList.Clear();
                RightTabControl.CutLibID = null;
                RightTabControl.CutTopCatID = null;
                RightTabControl.CutSubCatID = null;

                //Clear cut copy saved with other tabcontrols
                Interface.Tab.CustomTabControl.IsThereACopy = false;
                Interface.Tab.CustomTabControl.IsThereACut = false;
                Interface.Tab.CustomTabControl.ToBeCutList.Clear();
                Interface.Tab.CustomTabControl.ToBeCopiedList.Clear();

                //Clear cut copy saved with other tabcontrols
                LeftTabControl.IsThereACopy = false;
                LeftTabControl.IsThereACut = false;
                LeftTabControl.ToBeCutList.Clear();
                LeftTabControl.ToBeCopiedList.Clear();
            }

            // A pending cut can be pasted only outside the place it came from. The code finds the
            // entry in sdf34e23fds whose adfs234dfsdfd equals y4543dsfs3432dfd, then finds the
            // child in dfgdf43dfg433 whose fdgs4dfgdfg equals adf4ygfgh54fg. canPaste becomes true
            // only when that child's fdgs4dfgdfg differs from CutSubCatID.
            bool canPaste = false;
            if (RightTabControl.IsThereACut && allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
            {
                // Each level's method is called before its list is scanned, and both loops stop at
                // their first match. So at most one entry and one child are examined, and canPaste
                // stays false when nothing matches.
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                {
                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                    {
                        allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                        for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count; j++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg == allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adf4ygfgh54fg)
                            {
                                allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].dfgshgddfgd();
                                if (RightTabControl.IsThereACut && RightTabControl.CutSubCatID != null)
                                {
                                    if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433[j].fdgs4dfgdfg != RightTabControl.CutSubCatID)
                                    {
                                        canPaste = true;
                                    }
                                }
                                break;
                            }
                        }
                        break;
                    }
                }
            }

            // Paste is offered for any pending copy, or for a cut that passed the check above.
            // After a file drop list both flags were cleared, so only Paste2 remains in that case.
            if (RightTabControl.IsThereACopy | canPaste)
            {
                MenuItem pasteitem = new MenuItem();
                pasteitem.Header = Strings.Paste;
                pasteitem.Click += new RoutedEventHandler(ContextMenuItem_Click);
                pasteitem.Tag = "Paste";
                tabcm.Items.Add(pasteitem);
            }

            // Import is hidden when no library is loaded.
            if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
            {
                MenuItem importitem = new MenuItem();
                importitem.Header = Strings.Import;
                importitem.Click += new RoutedEventHandler(ContextMenuItem_Click);
                importitem.Tag = "import";
                tabcm.Items.Add(importitem);
            }

            // This separator is always added, closing the clipboard group before the ordering
            // entries.
            Separator separator = new Separator();
            separator.Opacity = 0.8;
            tabcm.Items.Add(separator);

            // Marks that any ordering entry was added, so a separator follows them. The flag is
            // reset afterwards and reused for the selection group.
            bool sortAdded = false;
            // Ordering entries need at least two tabs. dsfssdf34r23423 was already checked for
            // null on entry.
            if (allControls.dsfssdf34r23423.Items.Count >= 2)
            {
                sortAdded = true;
                MenuItem sortitem = new MenuItem();
                sortitem.Header = Strings.Sort;
                sortitem.Click += new RoutedEventHandler(ContextMenuItem_Click);
                sortitem.Tag = "sort";

                tabcm.Items.Add(sortitem);
            }

            if (allControls.dsfssdf34r23423 != null &&
                allControls.dsfssdf34r23423.Items.Count >= 2)
            {
                // Without a multi-selection, Move to First is hidden only when this tab is already
                // at index 0. With one, it appears when any of the first Count positions holds an
                // unselected tab, and it is hidden when every tab is selected. Example: 5 tabs
                // with {tab0, tab3} selected: position 1 holds an unselected tab, so the entry
                // appears.
                int currentselected = allControls.dsfssdf34r23423.Items.IndexOf(this);
                bool MultiSelectedRightItemCheck = false;
                if (MultiSelectedRightItem.Count > 0)
                {
                    if (MultiSelectedRightItem.Count == allControls.dsfssdf34r23423.Items.Count)
                    {
                        MultiSelectedRightItemCheck = false;
                    }
                    else if (allControls.dsfssdf34r23423.Items.Count >= MultiSelectedRightItem.Count)
                    {
                        MultiSelectedRightItemCheck = false;
                        //check if selected ones are at first already
                        for (int i = 0; i < MultiSelectedRightItem.Count; i++)
                        {
                            if (MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()) == false)
                            {
                                MultiSelectedRightItemCheck = true;
                                break;
                            }
                        }
                    }
                }

                if (MultiSelectedRightItemCheck ||
                    (MultiSelectedRightItem.Count == 0 && currentselected != 0)) //currentIndex is not 0
                {
                    sortAdded = true;
                    MenuItem itemfirst = new MenuItem();
                    itemfirst.Header = Strings.Move_to_First;
                    itemfirst.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    itemfirst.Tag = "first";
                    tabcm.Items.Add(itemfirst);
                }
            }

            if (allControls.dsfssdf34r23423 != null &&
                allControls.dsfssdf34r23423.Items.Count >= 2)
            {
                // The Move to Last check mirrors the first one, but tests the last Count positions
                // instead of the first. Example: 5 tabs with 2 selected checks indices 3 and 4.
                // With no selection, it is hidden only when this tab is already the last one.
                int currentselected = allControls.dsfssdf34r23423.Items.IndexOf(this);
                bool MultiSelectedRightItemCheck = false;
                if (MultiSelectedRightItem.Count > 0)
                {
                    if (MultiSelectedRightItem.Count == allControls.dsfssdf34r23423.Items.Count)
                    {
                        MultiSelectedRightItemCheck = false;
                    }
                    else if (allControls.dsfssdf34r23423.Items.Count >= MultiSelectedRightItem.Count)
                    {
                        MultiSelectedRightItemCheck = false;

                        for (int i = allControls.dsfssdf34r23423.Items.Count - MultiSelectedRightItem.Count; i < allControls.dsfssdf34r23423.Items.Count; i++)
                        {
                            if (MultiSelectedRightItem.Contains((allControls.dsfssdf34r23423.Items[i] as RightTabItem).Tag.ToString()) == false)
                            {
                                MultiSelectedRightItemCheck = true;
                                break;
                            }
                        }
                    }
                }

                if (MultiSelectedRightItemCheck ||
                    (MultiSelectedRightItem.Count == 0 && currentselected != (allControls.dsfssdf34r23423.Items.Count - 1))) //currentIndex is not last
                {
                    sortAdded = true;
                    MenuItem itemlast = new MenuItem();
                    itemlast.Header = Strings.Move_to_Last;
                    itemlast.Click += new RoutedEventHandler(ContextMenuItem_Click);
                    itemlast.Tag = "last";
                    tabcm.Items.Add(itemlast);
                }
            }

            // A separator closes the ordering group only if it added something. The flag is then
            // reset for the selection group.
            if (sortAdded)
            {
                Separator separator2 = new Separator();
                separator2.Opacity = 0.8;
                tabcm.Items.Add(separator2);
                sortAdded = false;
            }

            // Select All needs at least two tabs and is hidden once every tab is already in the
            // multi-selection.
            if (allControls.dsfssdf34r23423.Items.Count >= 2 && MultiSelectedRightItem.Count < allControls.dsfssdf34r23423.Items.Count)
            {
                sortAdded = true;
                MenuItem itemAll = new MenuItem();
                itemAll.Header = Strings.SelectAll;
                itemAll.Click += new RoutedEventHandler(ContextMenuItem_Click);
                itemAll.Tag = "SelectAll";
                tabcm.Items.Add(itemAll);
            }

            // Delete All is offered whenever there are two or more tabs, with or without a
            // selection.
            if (allControls.dsfssdf34r23423.Items.Count >= 2)
            {
                sortAdded = true;
                MenuItem deleteAllitems = new MenuItem();
                deleteAllitems.Header = Strings.DeleteAll;
                deleteAllitems.Click += new RoutedEventHandler(ContextMenuItem_Click);
                deleteAllitems.Tag = "DeleteAll";
                tabcm.Items.Add(deleteAllitems);
            }

            // Merge, Undo Selection and Delete Selection act on a multi-selection. Because of the
            // clearing done at the start, they appear only when this tab belongs to a non-empty
            // selection.
            if (MultiSelectedRightItem.Count > 0 && MultiSelectedRightItem.Contains(Tag.ToString()))
            {
                sortAdded = true;
                MenuItem merge = new MenuItem();
                merge.Header = Strings.Merge;
                merge.Click += new RoutedEventHandler(ContextMenuItem_Click);
                merge.Tag = "Merge";
                tabcm.Items.Add(merge);

                Separator separator3 = new Separator();
                separator3.Opacity = 0.8;
                tabcm.Items.Add(separator3);

                MenuItem ClearAllSelectedtems = new MenuItem();
                ClearAllSelectedtems.Header = Strings.UndoSelection;
                ClearAllSelectedtems.Click += new RoutedEventHandler(ContextMenuItem_Click);
                ClearAllSelectedtems.Tag = "UndoSelection";
                tabcm.Items.Add(ClearAllSelectedtems);


                MenuItem deleteallseletedSelecteditems = new MenuItem();
                deleteallseletedSelecteditems.Header = Strings.DeleteSelection;
                deleteallseletedSelecteditems.Click += new RoutedEventHandler(ContextMenuItem_Click);
                deleteallseletedSelecteditems.Tag = "DeleteSelection";
                tabcm.Items.Add(deleteallseletedSelecteditems);
            }

            // A trailing separator keeps the group above apart from Create New Item, and it is
            // added only when that group is non-empty.
            if (sortAdded)
            {
                Separator separatorsort3 = new Separator();
                separatorsort3.Opacity = 0.8;
                tabcm.Items.Add(separatorsort3);
            }

            // Create New Item is always present and always the last entry.
            MenuItem addnew = new MenuItem();    
            addnew.Header = Strings.CreateNewItem;
            addnew.Click += new RoutedEventHandler(ContextMenuItem_Click);
            addnew.Tag = "CreateNewItem";
            tabcm.Items.Add(addnew);

            // A fresh menu replaces whatever ContextMenu this tab held before, so entries from an
            // earlier right-click never linger.
            ContextMenu = tabcm;

            if (ContextMenu != null)
            {
                // The wheel and move handlers go on the menu, while MouseEnter and MouseLeave are
                // attached to this tab itself.
                ContextMenu.PreviewMouseMove += ContextMenu_PreviewMouseMove;
                ContextMenu.PreviewMouseWheel += ContextMenu_PreviewMouseWheel;
                MouseEnter += ContextMenu_MouseEnter;
                MouseLeave += ContextMenu_MouseLeave;
                // The menu is focused, given mouse capture and opened. Then keyboard focus, mouse
                // capture and its focus scope's focused element are set to it again, so keys and
                // clicks reach the open menu instead of the tab beneath it.
                ContextMenu.Focus();
                ContextMenu.CaptureMouse();
                ContextMenu.IsOpen = true;
                System.Windows.Input.Keyboard.Focus(ContextMenu);
                System.Windows.Input.Mouse.Capture(ContextMenu);
                
                System.Windows.Input.FocusManager.SetFocusedElement(ContextMenu, ContextMenu);
            }
           
         
            // The event is marked handled again at the end so the press does not bubble further up
            // the tree once the menu is open.
            e.Handled = true;
        }

        /// <summary>
        /// Attached to this tab each time a menu is built; it only marks the tab's MouseLeave as
        /// handled so it stops routing further.
        /// </summary>
        private void ContextMenu_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Like the leave handler, this marks the tab's MouseEnter handled and does nothing else.
        /// </summary>
        private void ContextMenu_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Handling the tunnelling preview stops it before the menu's items, and the paired
        /// MouseWheel is then raised already handled. As a result, the menu's content does not
        /// react to the wheel.
        /// </summary>
        void ContextMenu_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Marks the tunnelling mouse-move event handled at the menu, so the routed move events go
        /// no deeper than the menu itself.
        /// </summary>
        void ContextMenu_PreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
           
            e.Handled = true;
        }
    }
}
