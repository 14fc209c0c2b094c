/*
 * Reorders, imports and creates left tab items, keeping the control's Items in the same order as
 * the list sdf3423dsfgefs on allLibs.dsfoo32ro32o90s3. Both move paths pull the multi-selected IDs
 * out of that list, insert them back as one block, clear Items, rebuild every item from the list,
 * and enqueue a ChangeOrderTopCatCommandItem holding a name/ID snapshot of the order before the
 * move. The adorner helpers build a drag preview of the dragged or selected items. The import
 * methods add a tab for a category of another drfreew library and rename its folders on disk.
 * AddNewItem and AddNewTopCat create tabs, first asking LeftTopTabControl for a library when none
 * exists. Static state on LeftTabItem (MultiSelectedLeftItem, DraggedLeftTabItem, DropedTabItem,
 * tabItemClickedSection) must be set before a move runs, and each move clears the selection when
 * it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using SyleVia.BookData;
using SyleVia.Resources.Languages;
using SyleVia.Controls;
using System.IO;
using SyleVia.Interface.LeftTopTab;
namespace SyleVia.Tab.Left
{
    public partial class LeftTabControl : TabControl, IDisposable
    {
        /// <summary>
        /// Moves all multi-selected items as one block next to the drop target. For example, with
        /// the list A,B,C,D,E and B then D selected, B and D are removed to give A,C,E. A drop on
        /// the right section of E finds E at index 2 and inserts at 3, giving A,C,E,B,D. A drop on
        /// its left section inserts at 2, giving A,C,B,D,E. The block keeps the order of
        /// MultiSelectedLeftItem, not the order of the list.
        /// </summary>
        void DragNDropMultiLeftTabItems()
        {
            // The whole move is skipped when the drop target is one of the selected items, because
            // the target would be removed before its insert position is looked up.
            if (!LeftTabItem.MultiSelectedLeftItem.Contains(LeftTabItem.DropedTabItem.Tag.ToString()))
            {
                List<sdf3423dsfsd> TempPageDescList = new List<sdf3423dsfsd>();
                // IsWorkingOnData stays true across the rebuild and is reset to false near the end
                // of this branch.
                this.IsWorkingOnData = true;
                int PosInt = this.Items.IndexOf(LeftTabItem.DropedTabItem);
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                // drfreew is a reference type, so OrigLib points to the same library object that
                // is reordered below. The order before the move is kept separately in
                // TempOtherPageDesc.
                drfreew OrigLib = null;
                if (allLibs != null)
                {
                    OrigLib = allLibs.dsfoo32ro32o90s3;
                }
                // Snapshot of the current UI order as name/ID pairs, taken before anything
                // changes. It is handed to the command item as the previous order.
                List<sdf3423dsfsd> TempOtherPageDesc = new List<sdf3423dsfsd>();
                for (int i = 0; i < this.Items.Count; i++)
                {
                        // Each entry in Items is cast to LeftTabItem, so every item here must be
                        // one.
                        sdf3423dsfsd tmp = new sdf3423dsfsd(
                            (this.Items[i] as LeftTabItem).TabItemTextBlock.Text, (this.Items[i] as LeftTabItem).Tag.ToString());
                        TempOtherPageDesc.Add(tmp);                    
                }
                //Add Items
                for (int i = 0; i < LeftTabItem.MultiSelectedLeftItem.Count; i++)
                {
                    // The search takes the first list entry whose ID matches and stops. A selected
                    // ID with no match adds nothing.
                    for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; k++)
                    {
                        if (LeftTabItem.MultiSelectedLeftItem[i] == allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[k].ID)
                        {
                            TempPageDescList.Add(allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[k]);
                            // Calling RemoveAt inside the loop does not skip entries because the
                            // break right after it ends the scan.
                            allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.RemoveAt(k);
                            break;
                        }
                    }
                }
                // When no selected ID matched, the list, the UI and the command stack are left
                // alone. The highlight and the clearing of the selection below still run.
                if (TempPageDescList.Count > 0)
                {
                    // The drop target is found in the shortened list, so j is its index after the
                    // selected entries were removed.
                    for (int j = 0; j < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; j++)
                    {
                        if (LeftTabItem.DropedTabItem.Tag.ToString() == allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[j].ID)
                        {
                            // LeftSection inserts before the target. RightSection inserts after
                            // it.
                            if (LeftTabItem.tabItemClickedSection == LeftTabItemClickedSection.LeftSection)
                            {
                                allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.InsertRange(j, TempPageDescList);
                            }
                            else if (LeftTabItem.tabItemClickedSection == LeftTabItemClickedSection.RightSection)
                            {
                                allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.InsertRange(j + 1, TempPageDescList);
                            }
                            break;
                        }
                    }
                    // Records the dragged item's ID. The rebuild passes true to
                    // AddNewUIOnlyLeftTabItem only for the entry with this ID.
                    allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd = (LeftTabItem.DraggedLeftTabItem as LeftTabItem).Tag.ToString();
                    // Items is rebuilt from the list, so the UI order matches the list exactly.
                    this.Items.Clear();
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; i++)
                    {
                        string nm = allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].Name;
                        string id = allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID;
                        if (id == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            this.AddNewUIOnlyLeftTabItem(nm, id, true);
                        }
                        else
                        {
                            this.AddNewUIOnlyLeftTabItem(nm, id, false);
                        }
                    }
                    // IsWorkingOnFiles is a static flag. It is true only while the command item is
                    // built and enqueued.
                    FileCommandStack.IsWorkingOnFiles = true;
                    ChangeOrderTopCatCommandItem EventToStack = new ChangeOrderTopCatCommandItem(
                        ((Application.Current.MainWindow as mainWindow).MyFileCommandStack),
                        OrigLib,
                        TempOtherPageDesc);
                    EventToStack.TabType = TabControlType.LeftTabControl;
                    EventToStack.CreatedTimeTick = DateTime.Now.Ticks;
                    // TabControlID is set only when the main window is a mainWindow with
                    // allControls loaded.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        EventToStack.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer;
                    }
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(EventToStack);
                    FileCommandStack.IsWorkingOnFiles = false;
                }
                // The same library call is made before and after the reorder.
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                this.IsWorkingOnData = false;
                // The highlight receives a copy of the selection, because the shared list is
                // cleared on the next line.
                this.HighLightTabItems(new List<string>(LeftTabItem.MultiSelectedLeftItem));
                LeftTabItem.MultiSelectedLeftItem.Clear();
            }
        }
        /// <summary>
        /// Moves the selected items to the start of the list (IsMoveToFirst true) or to its end.
        /// With A,B,C,D,E and D then B selected, true gives D,B,A,C,E and false gives A,C,E,D,B.
        /// Unlike the drag path, there is no target check. The rebuild and the command enqueue run
        /// even when no ID matched.
        /// </summary>
        public void MoveMultiLeftTabItems(bool IsMoveToFirst)
        {
            List<sdf3423dsfsd> TempPageDescList = new List<sdf3423dsfsd>();
            this.IsWorkingOnData = true;
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            // OrigLib refers to the same object that is reordered. The order before the move is
            // held in TempOtherPageDesc, which is built next from Items.
            drfreew OrigLib = null;
            if (allLibs != null)
            {
                OrigLib = allLibs.dsfoo32ro32o90s3;
            }
            List<sdf3423dsfsd> TempOtherPageDesc = new List<sdf3423dsfsd>();
            for (int i = 0; i < this.Items.Count; i++)
            {
                sdf3423dsfsd tmp = new sdf3423dsfsd(
                    (this.Items[i] as LeftTabItem).TabItemTextBlock.Text, (this.Items[i] as LeftTabItem).Tag.ToString());
                TempOtherPageDesc.Add(tmp);
            }
            //Add Items
            for (int i = 0; i < LeftTabItem.MultiSelectedLeftItem.Count; i++)
            {
                // Each selected ID moves at most one entry, the first one with that ID, into the
                // block.
                for (int k = 0; k < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; k++)
                {
                    if (LeftTabItem.MultiSelectedLeftItem[i] == allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[k].ID)
                    {
                        TempPageDescList.Add(allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[k]);
                        allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.RemoveAt(k);
                        break;
                    }
                }
            }
            if (TempPageDescList.Count > 0)
            {
                // InsertRange at index 0 puts the block ahead of all remaining entries. AddRange
                // puts it after them.
                if (IsMoveToFirst)
                {
                    allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.InsertRange(0, TempPageDescList);
                }
                else
                {
                    allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.AddRange(TempPageDescList);
                }
            }
            // The rebuild uses the existing y4543dsfs3432dfd, which this method does not change.
            this.Items.Clear();
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs.Count; i++)
            {
                string nm = allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].Name;
                string id = allLibs.dsfoo32ro32o90s3.sdf3423dsfgefs[i].ID;
                if (id == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                {
                    this.AddNewUIOnlyLeftTabItem(nm, id, true);
                }
                else
                {
                    this.AddNewUIOnlyLeftTabItem(nm, id, false);
                }
            }
            // Here IsWorkingOnData is cleared before the command is enqueued, not after it as in
            // the drag path.
            this.IsWorkingOnData = false;
            FileCommandStack.IsWorkingOnFiles = true;
            ChangeOrderTopCatCommandItem EventToStack = new ChangeOrderTopCatCommandItem(
                ((Application.Current.MainWindow as mainWindow).MyFileCommandStack),
                OrigLib,
                TempOtherPageDesc);
            EventToStack.TabType = TabControlType.LeftTabControl;
            EventToStack.CreatedTimeTick = DateTime.Now.Ticks;
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
            {
                EventToStack.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer;
            }
            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(EventToStack);
            FileCommandStack.IsWorkingOnFiles = false;
            // Scrolls the header panel so the moved block is visible. The panel is looked up by
            // its template part name.
            VirtualizingLeftTabPanel panel = this.Template.FindName("PART_LeftTabPanel", this) as VirtualizingLeftTabPanel;
            if (panel != null)
            {
                // After a move to the start, the view jumps to the first item.
                if (IsMoveToFirst)
                {
                    panel.FirstVisibleIndex = 0;
                }
                else if (panel.LastVisibleIndex < this.Items.Count - 1)
                {
                    panel.FirstVisibleIndex += 1;
                    // Steps FirstVisibleIndex forward one item at a time. The loop ends only once
                    // LastVisibleIndex, read again from the panel after each step, reaches
                    // Items.Count - 1. For example, with 20 items and 5..12 visible, it keeps
                    // stepping until the last visible index is 19.
                    while (panel.LastVisibleIndex < this.Items.Count - 1)
                    {
                        panel.FirstVisibleIndex += 1;
                    }
                }
            }
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            // A copy of the selection is highlighted before the shared list is cleared.
            this.HighLightTabItems(new List<string>(LeftTabItem.MultiSelectedLeftItem));
            LeftTabItem.MultiSelectedLeftItem.Clear();
        }
        
        /// <summary>
        /// Replaces any existing preview with a new drag preview on the header panel. It acts only
        /// when the sender is the element named PART_LeftTabPanel and that element has an adorner
        /// layer. A dragged item that is part of the selection gets a preview of the selected
        /// items. Any other dragged item gets a preview of itself alone.
        /// </summary>
        private void CreatePreviewAdorner(object sender)
        {
            // Clearing first ensures that _adorner is non-null below only when this call creates a
            // new adorner.
            RemovePreviewAdorner();
            // Get the panel that holds the tab header items.
            FrameworkElement PanelGet = sender as FrameworkElement;
            if (PanelGet != null && PanelGet.Name.Equals("PART_LeftTabPanel"))
            {
                _adornerLayer = System.Windows.Documents.AdornerLayer.GetAdornerLayer(PanelGet);
                if (_adornerLayer != null)
                {
                    // Create a drag adorner of the appropriate type.
                    if (LeftTabItem.DraggedLeftTabItem != null && LeftTabItem.MultiSelectedLeftItem.Count > 0 &&
                        LeftTabItem.MultiSelectedLeftItem.Contains((LeftTabItem.DraggedLeftTabItem as LeftTabItem).Tag.ToString()))
                    {
                        List<UIElement> tabItemsToAdorn = new List<UIElement>();
                        //take from view to a List
                        for (int i = 0; i < LeftTabItem.MultiSelectedLeftItem.Count; i++)
                        {
                            // Each selected ID is matched to the first item in Items with that
                            // Tag. IDs that match no item add nothing to the list.
                            for (int j = 0; j < this.Items.Count; j++)
                            {
                                if ((this.Items[j] as LeftTabItem).Tag.ToString() == LeftTabItem.MultiSelectedLeftItem[i])
                                {
                                    tabItemsToAdorn.Add(this.Items[j] as LeftTabItem);
                                    break;
                                }
                            }
                            // The check runs after index i is handled, so indices 0 through 6 are
                            // processed. With 10 selected IDs, at most 7 items go into the
                            // preview.
                            if (i > 5)
                                break;
                        }
                        if (tabItemsToAdorn.Count > 0)
                        {
                            _adorner = new SyleVia.Tab.Right.RightTabItemPreviewAdorner(LeftTabItem.DraggedLeftTabItem, tabItemsToAdorn, 0.65, _adornerLayer);
                        }
                        else
                        {
                            // When none of the selected IDs was found in Items, the preview is
                            // built with a null list.
                            _adorner = new SyleVia.Tab.Right.RightTabItemPreviewAdorner(LeftTabItem.DraggedLeftTabItem, null, 0.65, _adornerLayer);
                        }
                    }
                    else if (LeftTabItem.DraggedLeftTabItem != null)
                    {
                        _adorner = new SyleVia.Tab.Right.RightTabItemPreviewAdorner(LeftTabItem.DraggedLeftTabItem, null, 0.65, _adornerLayer);
                    }
                    // Add the adorner to the adorner layer.
                    if (_adorner != null)
                    {
                        // IsDragging is set only when an adorner was really added to the layer.
                        _adornerLayer.Add(_adorner);
                        LeftTabItem.IsDragging = true;
                    }
                }
            }
        }

        // Remove the custom top tab item adorner.
        private void RemovePreviewAdorner()
        {
            // Removes every adorner the layer holds for this control, then the two tracked
            // adorners. It then drops the layer reference, so the next CreatePreviewAdorner looks
            // the layer up again.
            if (_adornerLayer != null)
            {
                Adorner[] allAdorners = _adornerLayer.GetAdorners(this);
                if (allAdorners != null)
                {
                    foreach (Adorner oldAdorner in allAdorners)
                    {
                        if (oldAdorner != null)
                        {
                            _adornerLayer.Remove(oldAdorner);
                        }
                    }
                }
            }
            if (_adorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_adorner);
                _adorner = null;
            }
            // The fields are set to null even when there is no layer to remove the adorners from.
            if (_adorner != null)
            {
                _adorner = null;
            }
            if (_TopItemAdorner != null && _adornerLayer != null)
            {
                _adornerLayer.Remove(_TopItemAdorner);
                _TopItemAdorner = null;
            }
            if (_TopItemAdorner != null)
            {
                _TopItemAdorner = null;
            }
            if (_adornerLayer != null)
            {
                _adornerLayer = null;
            }
        }

        // Imports a new top category to the left tab control
        public String ImportNewTopCat(string nm, string OrigFileName, drfreew sLib)
        {
            // allLibs and allControls are fetched from the main window on first use. The method
            // returns null when either is still missing.
            if (this.allLibs == null || this.allControls == null)
            {
                this.allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                this.allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allLibs == null || allControls == null)
                    return null;
            }
            // Builds the header text block with the same layout settings as the other add paths,
            // but without a custom foreground.
            LeftTabItem tmp = new LeftTabItem();
            tmp.TabItemTextBlock = new TextBlock();
            tmp.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            tmp.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            tmp.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            tmp.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            tmp.TabItemTextBlock.FontSize = 10.3;
            tmp.TabItemTextBlock.Text = nm;
            tmp.Header = tmp.TabItemTextBlock;
            sLib.kjfgh34fgdhhgf();
            if (sLib != null)
            {
                // The ID comes from the source library sLib, not from the current library, using
                // the given name.
                tmp.Tag = sLib.kjfdgdaa43456fgh(nm);
            }
            // The TextBlock's Name is set to the Tag string, which must be non-null here.
            tmp.TabItemTextBlock.Name = (tmp.Tag.ToString());
            // The imported tab is appended at the end. No TabInfo is assigned and no command is
            // enqueued.
            this.Items.Add(tmp);
            // The highlight adorner is created only after the item is in Items.
            tmp.CreateHighLightAdorner();
            for (int i = 0; i < sLib.sdf34e23fds.Count; i++)
            {
                // Only the first category in sLib whose adfs234dfsdfd equals the new ID gets
                // fhfg546hggfh5654gfg called on it.
                if (sLib.sdf34e23fds[i].adfs234dfsdfd == tmp.Tag.ToString())
                {
                    fds43r45342dd NPg = sLib.sdf34e23fds[i];
                    NPg.fhfg546hggfh5654gfg();
                    break;
                }
            }
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            if (tmp != null)
            {
                // Returns the new tab's ID so the caller can pass it on, for example to
                // ImportChildrenOfTopCat.
                return tmp.Tag.ToString();
            }
            else
            {
                return null;
            }
        }

        // Imports all the children of a top category to the left tab control
        public void ImportChildrenOfTopCat(string nm, string id, string OrigFileName, drfreew sLib)
        {
            // Returns at once when id or sLib is null.
            if (id == null || sLib == null)
                return;
            if (this.allLibs == null || this.allControls == null)
            {
                this.allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                this.allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allLibs == null || allControls == null)
                    return;
            }
            fds43r45342dd NPg = null;
            sLib.kjfgh34fgdhhgf();
            // Finds the first category in sLib with this ID. When none is found, no folder work is
            // done.
            for (int i = 0; i < sLib.sdf34e23fds.Count; i++)
            {
                if (sLib.sdf34e23fds[i].adfs234dfsdfd == id)
                {
                    NPg = sLib.sdf34e23fds[i];
                    break;
                }
            }
            if (NPg != null)
            {
                try
                {
                    // The category folder is the root mcmnjernj3948dfjisjdkjj3s3d, then
                    // sLib.sdf3432gfsdf, then NPg.sdfsd324dvcv3.
                    string dirMain = Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d, sLib.sdf3432gfsdf);
                    dirMain = Path.Combine(dirMain, NPg.sdfsd324dvcv3);
                    DirectoryInfo dirMainINfo = new DirectoryInfo(dirMain);
                    DirectoryInfo[] dirs = dirMainINfo.GetDirectories();
                    FileInfo[] files = dirMainINfo.GetFiles();
                    // Acts only when the folder holds subfolders and no loose files.
                    if (dirs.Length != 0 && files.Length == 0)
                    {
                        NPg.fghfgh443rfgrnuy56tgh();
                        for (int i = 0; i < dirs.Length; i++)
                        {
                            // Each subfolder's name is mapped by NPg.dfghfgd54654gfhfgf to a
                            // target name. The child whose fdgs4dfgdfg equals that target is
                            // matched.
                            String dirFilename = Path.GetFileName(dirs[i].FullName);
                            string Filename = NPg.dfghfgd54654gfhfgf(dirFilename);
                            dsfgsedfsdfds343 cpg = null;
                            for (int j = 0; j < NPg.dfgdf43dfg433.Count; j++)
                            {
                                if (NPg.dfgdf43dfg433[j].fdgs4dfgdfg == Filename)
                                {
                                    cpg = NPg.dfgdf43dfg433[j];
                                    // The matched child first records the folder's current name.
                                    // That record is cleared below once the rename succeeds.
                                    cpg.sdfsty456gfhftgh = dirFilename;
                                    break;
                                }
                            }
                            if (Filename != null)
                            {
                                // The folder is renamed to the target name inside the same
                                // category folder. A failed move is ignored, and the child keeps
                                // the old name in sdfsty456gfhftgh.
                                string dirMoveTo = Path.Combine(dirMain, Filename);
                                try
                                {
                                    // DirectoryInfo.MoveTo updates dirs[i] to the new path, so the
                                    // reads below use the new location after a successful move and
                                    // the old one after a failed move.
                                    dirs[i].MoveTo(dirMoveTo);
                                    DirectoryInfo driMovedTo = new DirectoryInfo(dirMoveTo);
                                    if (cpg != null && driMovedTo != null && driMovedTo.Exists)
                                    {
                                        cpg.sdfsty456gfhftgh = null;
                                    }
                                }
                                catch { }
                            }
                            if (cpg != null)
                            {
                                cpg.dfgdsfg454fdg454();

                                DirectoryInfo[] CHapInnerDirs = dirs[i].GetDirectories();
                                FileInfo[] CHapInnerFiles = dirs[i].GetFiles();
                                // Files are imported only from a child folder that has files and
                                // no subfolders.
                                if (CHapInnerDirs.Length == 0 && CHapInnerFiles.Length != 0)
                                {
                                    for (int j = 0; j < CHapInnerFiles.Length; j++)
                                    {
                                        try
                                        {
                                            // The extension test ignores case. For example,
                                            // "Intro.PDF" passes "Intro" and "Intro.PDF" to
                                            // fgdfgfddgfd.
                                            if (Path.GetExtension(CHapInnerFiles[j].FullName).ToLower() == ".pdf")
                                            {
                                                String testFilename4 = Path.GetFileNameWithoutExtension(CHapInnerFiles[j].FullName);
                                                String testFileFullname4 = Path.GetFileName(CHapInnerFiles[j].FullName);
                                                dfsdfderew sbpg = cpg.fgdfgfddgfd(testFilename4, testFileFullname4);
                                                if (sbpg != null)
                                                {
                                                    // asfdsajiu32488dsfjij3i4j238udsfu32423df is called
                                                    // only on the non-null result, one file at a time. A
                                                    // failure on one file skips only that file.
                                                    sbpg.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                }
                                            }
                                        }
                                        catch { }
                                    }
                                }
                                // dfgdsfg454fdg454 is called on the child both before and after
                                // its files are processed.
                                cpg.dfgdsfg454fdg454();
                            }
                        }
                    }
                }
                catch { }
                // Runs even when the outer catch ended the folder loop early.
                NPg.fhfg546hggfh5654gfg();
            }
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
        }

        //adds a new left tab item
        public void AddNewItem(fds43r45342dd tc, int PosInt)
        {
            // Inserts a tab for the existing category tc at PosInt. allLibs and allControls are
            // fetched from the main window on first use, and the method returns when either is
            // missing.
            if (this.allLibs == null || this.allControls == null)
            {
                this.allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                this.allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allLibs == null || allControls == null)
                    return;
            }
            if (tc == null)
                return;
            // A tab whose Tag already equals tc's ID stops the call, so adding the same category
            // twice leaves one tab.
            foreach (var item in this.Items)
            {
                if (item != null && item is LeftTabItem && (item as LeftTabItem).Tag != null
                    && (item as LeftTabItem).Tag.ToString() == tc.adfs234dfsdfd)
                    return;
            }

            // With no libraries, or no current library, a new one is created through the control
            // named MyLeftTopTabControl. The method returns without adding a tab if that control
            // is not found.
            if (allLibs.sdfer3wer.Count == 0 || allLibs.dsfoo32ro32o90s3 == null)
            {
                LeftTopTabControl ltc = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
                if (ltc == null)
                    return;
                ltc.AddNewLib();
                if (allControls != null)
                {
                    // Resets every entry of sfsf3werwerew whose Tag matches sdfsdf32343232sdf32.
                    // The loop has no break.
                    for (int i = 0; i < allControls.sfsf3werwerew.Count; i++)
                    {
                        if (allControls.sfsf3werwerew[i].Tag != null 
                            && allControls.sfsf3werwerew[i].Tag.ToString() == allLibs.sdfsdf32343232sdf32)
                        {
                            allControls.sfsf3werwerew[i].IsWorkingOnBackgroundUI = false;
                            allControls.sfsf3werwerew[i].Tag = null;
                        }
                    }
                }
                // Both this control's Tag and allControls.xfsdfbngrteer take sdfsdf32343232sdf32.
                this.Tag = allLibs.sdfsdf32343232sdf32;
                allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
            }
            LeftTabItem tmp = new LeftTabItem();
            tmp.TabItemTextBlock = new TextBlock();
            tmp.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            tmp.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            tmp.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            tmp.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            tmp.TabItemTextBlock.FontSize = 10.3;
            var bc = new BrushConverter();
            var br = (SolidColorBrush)bc.ConvertFromString("#E5E5E5");
            // A frozen brush is read-only in WPF and can be shared.
            br.Freeze();
            tmp.TabItemTextBlock.Foreground = br;
            tmp.TabItemTextBlock.Text = tc.sdf32432dsfsdf;
            tmp.Header = tmp.TabItemTextBlock;
            tmp.Tag = tc.adfs234dfsdfd;
            tmp.UpdateWidth();
            // The TabInfo takes the library ID from tc.sdfsd32432ffd and the category ID from the
            // tab's Tag.
            TabInfo MyTabInfo = new TabInfo(TabControlType.LeftTabItem);
            MyTabInfo.LibID = tc.sdfsd32432ffd;
            MyTabInfo.TopCatID = tc.adfs234dfsdfd;
            tmp.MyTabInfo = MyTabInfo;
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            // Only when the current library has exactly one category: the first dfgdf345435 entry
            // tagged with this ID is reset, and the new ID is stored on saddasdweqwewqeqwe and
            // sada5643543.
            if (allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 1)
            {
                for (int i = 0; i < allControls.dfgdf345435.Count; i++)
                {
                    if (allControls.dfgdf345435[i].Tag != null 
                        && allControls.dfgdf345435[i].Tag.ToString() == tmp.Tag.ToString())
                    {
                        allControls.dfgdf345435[i].IsWorkingOnBackgroundUI = false;
                        allControls.dfgdf345435[i].Tag = null;
                        break;
                    }
                }
                allControls.saddasdweqwewqeqwe.Tag = tmp.Tag.ToString();
                allControls.sada5643543 = tmp.Tag.ToString();
                
            }
            tmp.TabItemTextBlock.Name = (tmp.Tag.ToString());
            // PosInt is clamped to the range 0..Count. With 4 items, 9 becomes 4 (append) and -2
            // becomes 0.
            PosInt = Math.Min(PosInt, this.Items.Count);
            PosInt = Math.Max(PosInt, 0);
            this.Items.Insert(PosInt, tmp);
            VirtualizingLeftTabPanel panel = LeftHelper.FindVirtualizingTabPanel(this);
            if (panel != null)
            {
                // The new tab is scrolled into view and focused before TabItemAdded is raised.
                panel.MakeVisible(tmp, Rect.Empty);
            }
            tmp.Focus();
            //raise TabItemAdded event
            if (TabItemAdded != null)
            {
                // No command is enqueued here, unlike in AddNewTopCat.
                TabItemAdded(this, new LeftTabItemEventArgs(tmp));
            }
        }

        // Adds a new top category to current tab control
        public void AddNewTopCat()
        {
            // Creates a new category named "Untitled N", appends its tab and selects it, creates
            // its two folders, and enqueues a NewTopCatCommandItem. allLibs and allControls are
            // fetched from the main window on first use.
            if (this.allLibs == null || this.allControls == null)
            {
                this.allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                this.allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (allLibs == null || allControls == null)
                    return;
            }
            // Same library bootstrap as in AddNewItem, so a library exists before the category is
            // created.
            if (allLibs.sdfer3wer.Count == 0 || allLibs.dsfoo32ro32o90s3 == null)
            {
                LeftTopTabControl ltc = Application.Current.MainWindow.FindName("MyLeftTopTabControl") as LeftTopTabControl;
                if (ltc == null)
                    return;
                ltc.AddNewLib();
                if (allControls != null)
                {
                    for (int i = 0; i < allControls.sfsf3werwerew.Count; i++)
                    {
                        if (allControls.sfsf3werwerew[i].Tag != null && allControls.sfsf3werwerew[i].Tag.ToString() == allLibs.sdfsdf32343232sdf32)
                        {
                            allControls.sfsf3werwerew[i].IsWorkingOnBackgroundUI = false;
                            allControls.sfsf3werwerew[i].Tag = null;
                        }
                    }
                }
                this.Tag = allLibs.sdfsdf32343232sdf32;
                allControls.xfsdfbngrteer = allLibs.sdfsdf32343232sdf32;
            }
            // Holds the new category so the command item can carry it.
            List<fds43r45342dd> TempPageDescList = new List<fds43r45342dd>();
            LeftTabItem tmp = new LeftTabItem();
            tmp.TabItemTextBlock = new TextBlock();
            tmp.TabItemTextBlock.Margin = new Thickness(0, 0, 1, 0);
            tmp.TabItemTextBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            tmp.TabItemTextBlock.TextWrapping = TextWrapping.NoWrap;
            tmp.TabItemTextBlock.FontStretch = FontStretches.ExtraExpanded;
            tmp.TabItemTextBlock.FontSize = 10.3;
            var bc = new BrushConverter();
            var br = (SolidColorBrush)bc.ConvertFromString("#E5E5E5");
            br.Freeze();
            tmp.TabItemTextBlock.Foreground = br;
            // N comes from the library's numbering so the default name stays unique. The tab's ID
            // is that of the top category created with the new name.
            int idet = allLibs.dsfoo32ro32o90s3.NewTopCatNmBasedOnNum();
            tmp.TabItemTextBlock.Text = Strings.Untitled + " " + idet.ToString();
            tmp.Header = tmp.TabItemTextBlock;
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            if (allLibs.dsfoo32ro32o90s3 != null)
            {
                // The Tag is the ID returned when the current library creates a category with this
                // name.
                tmp.Tag = allLibs.dsfoo32ro32o90s3.kjfdgdaa43456fgh(tmp.TabItemTextBlock.Text);
            }
            // With exactly one category, every matching dfgdf345435 entry is reset. Unlike in
            // AddNewItem, the loop does not stop at the first match.
            if (allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count == 1)
            {
                for (int i = 0; i < allControls.dfgdf345435.Count; i++)
                {
                    if (allControls.dfgdf345435[i].Tag != null && allControls.dfgdf345435[i].Tag.ToString() == tmp.Tag.ToString())
                    {
                        allControls.dfgdf345435[i].IsWorkingOnBackgroundUI = false;
                        allControls.dfgdf345435[i].Tag = null;
                    }
                }
                allControls.saddasdweqwewqeqwe.Tag = tmp.Tag.ToString();
                allControls.sada5643543 = tmp.Tag.ToString();

            }
            // Finds the newly created category by ID. Only the first match is added to
            // TempPageDescList.
            for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
            {
                if (tmp.Tag != null && allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == tmp.Tag.ToString())
                {
                    TempPageDescList.Add(allLibs.dsfoo32ro32o90s3.sdf34e23fds[i]);
                    break;
                }
            }
            TabInfo MyTabInfo = new TabInfo(TabControlType.LeftTabItem);
            MyTabInfo.LibID = allLibs.sdfsdf32343232sdf32;
            MyTabInfo.TopCatID = tmp.Tag.ToString();
            tmp.MyTabInfo = MyTabInfo;
            tmp.TabItemTextBlock.Name = (tmp.Tag.ToString());
            // The tab is appended and selected before its width is updated. AddNewItem updates the
            // width before inserting.
            this.Items.Add(tmp);
            this.SelectedItem = tmp;
            tmp.UpdateWidth();
            try
            {
                // Add the directory here
                DirectoryInfo dirMainINfo = new DirectoryInfo(Path.Combine(Path.Combine(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d,
                                                    allLibs.dsfoo32ro32o90s3.sdf3432gfsdf), tmp.Tag.ToString()));
                if (!dirMainINfo.Exists)
                    dirMainINfo.Create();
                DirectoryInfo dirImageINfo = new DirectoryInfo(Path.Combine(Path.Combine(
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs, allLibs.dsfoo32ro32o90s3.sdf3432gfsdf), tmp.Tag.ToString()));
                if (!dirImageINfo.Exists)
                    dirImageINfo.Create();
            }
            catch { }
            VirtualizingLeftTabPanel panel = LeftHelper.FindVirtualizingTabPanel(this);
            if (panel != null)
            {
                panel.MakeVisible(tmp, Rect.Empty);
            }
            tmp.Focus();
            //raise TabItemAdded event
            if (TabItemAdded != null)
            {
                // The tab is made visible and focused before TabItemAdded is raised.
                TabItemAdded(this, new LeftTabItemEventArgs(tmp));
            }
            allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
            FileCommandStack.IsWorkingOnFiles = true;
            NewTopCatCommandItem EventToStack = new NewTopCatCommandItem(
                ((Application.Current.MainWindow as mainWindow).MyFileCommandStack),
                TempPageDescList);
            EventToStack.TabType = TabControlType.LeftTabControl;
            EventToStack.CreatedTimeTick = DateTime.Now.Ticks;
            // PosInt is the new tab's index read after it was appended, normally Items.Count - 1.
            EventToStack.PosInt = this.Items.IndexOf(tmp);
            if (allControls != null)
            {
                EventToStack.TabControlID = allControls.xfsdfbngrteer;
            }
            // The command records the new tab's ID together with its position and the owning
            // control's ID.
            EventToStack.TabItemID = tmp.Tag.ToString();
            (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(EventToStack);
            FileCommandStack.IsWorkingOnFiles = false;
        }
    }
}
