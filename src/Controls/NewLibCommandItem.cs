/*
 * Undoable command that takes a fixed set of libraries out of the main window on Undo and puts the
 * same objects back on Redo. It keeps allLibs, the left-top tab strip, the allControls entries and
 * the shared list sdfajkj324993osoo3s in step. Undo queues each library's paths in that list,
 * makes sure a five-second DispatcherTimer is running, and stores each tab's index on the library
 * object. Redo reads those indexes back, so it expects an earlier Undo. Both end by rereading the
 * selection chain from allLibs and handing it to allControls.dfsdfrwerwe.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using SyleVia.BookData;
namespace SyleVia.Controls
{
    /// <summary>
    /// Command holding the libraries to remove and restore. It never merges with later commands, so
    /// each one forms its own undo step.
    /// </summary>
    public class NewLibCommandItem : FileCommandItem
    {
        /// <summary>
        /// Libraries this command acts on, in the caller's order. Undo swaps each entry for the
        /// live object found in allLibs, so Redo re-adds that instance with the tab index Undo
        /// stored on it.
        /// </summary>
        private List<SyleVia.BookData.drfreew> UndoLibs = new List<SyleVia.BookData.drfreew>();
        /// <summary>
        /// Tab index of the last tab Undo removed. With several libraries this is the one at list
        /// position 0, because Undo walks the list backwards.
        /// </summary>
        public int PosInt;
        /// <summary>
        /// The list is copied, so later Add or Remove calls on the caller's list do not change this
        /// command. The drfreew objects are still shared with the caller.
        /// </summary>
        public NewLibCommandItem(FileCommandStack commandStack, List<SyleVia.BookData.drfreew> lst)
            : base(commandStack)
        {
            UndoLibs = new List<drfreew>(lst);
            RedoHint = Resources.Languages.Strings.RedoNewItem;
            UndoHint = Resources.Languages.Strings.UndoNewItem;
        }
        /// <summary>
        /// Always false, so the stack never folds another command into this one.
        /// </summary>
        public override bool Merge(Controls.FileCommandItem newitem)
        {
            return false;
        }
        /// <summary>
        /// For each saved library this clears its control tag, replaces its queued entries with
        /// three fresh ones and removes it from allLibs and the tab strip. It then refreshes the
        /// view once. Nothing happens without a command stack.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                String curID = null;
                String curVolumeID = null;
                String cPath = null;
                String cbookid = null;
                int pg = 0;
                // With an empty UndoLibs, or when the main window is not a mainWindow, only the
                // final call after this block runs.
                if (Application.Current.MainWindow is mainWindow &&
                    ((mainWindow)Application.Current.MainWindow).allLibs != null && UndoLibs.Count > 0)
                {
                    var allLibs = ((mainWindow)Application.Current.MainWindow).allLibs;
                    var allControls = ((mainWindow)Application.Current.MainWindow).allControls;
                    // Returning here also skips the call to sfajk3j249ifsokk3jkd9fisfs at the end
                    // of Undo.
                    if (allLibs == null || allControls == null) return;

                    // Go from the end; Redo runs from the start, the reverse, so each saved tab
                    // index is valid again when its library goes back.
                    for (int j = UndoLibs.Count - 1; j >= 0; j--)
                    {
                        // A saved ID that is no longer in allLibs.sdfer3wer matches nothing, so
                        // that library is skipped with no side effects.
                        curID = UndoLibs[j].dsfsfsdf;
                        for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                        {
                            if (allLibs.sdfer3wer[i].dsfsfsdf == curID)
                            {



                                // kjfgh34fgdhhgf is called on the library only while its sdfsdfsd
                                // flag is false.
                                if (!allLibs.sdfer3wer[i].sdfsdfsd) allLibs.sdfer3wer[i].kjfgh34fgdhhgf();

                                if (Application.Current.MainWindow is mainWindow &&
                                    ((mainWindow)Application.Current.MainWindow).allControls != null)
                                {
                                    // Only the first control whose Tag text equals the ID is
                                    // reset. Later matches keep their tags.
                                    for (int k = 0; k < allControls.sfsf3werwerew.Count; k++)
                                    {
                                        if (allControls.sfsf3werwerew[k].Tag != null &&
                                            allControls.sfsf3werwerew[k].Tag.ToString() == curID)
                                        {
                                            allControls.sfsf3werwerew[k].IsWorkingOnBackgroundUI = false;
                                            allControls.sfsf3werwerew[k].Tag = null;
                                            break;
                                        }
                                    }

                                }

                                // Runs backwards so RemoveAt does not shift entries not yet
                                // checked. This drops every older entry for this ID before the
                                // three new ones are added, so each carries the current tick.
                                for (int k = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; k >= 0; k--)
                                {
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[k].ID == curID)
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(k);
                                    }
                                }
                                // Records the instance that is live in allLibs, which Redo will
                                // add back.
                                drfreew strt = allLibs.sdfer3wer[i];
                                UndoLibs[j] = strt;
                                string filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;

                                #region 加入移除列表
                                // First queued entry: the library's sdf3432gfsdf folder under the
                                // mcmnjernj3948dfjisjdkjj3s3d base, as a Directory.
                                filename = System.IO.Path.Combine(filename, strt.sdf3432gfsdf);
                                RemoveFileInfo ri = new RemoveFileInfo();
                                ri.filename = filename;
                                ri.ID = curID;
                                ri.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                ri.TimeTick = DateTime.Now.Ticks;
                                // Contains relies on RemoveFileInfo's equality, and each entry has
                                // just been built with a new TimeTick.
                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri))
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri);
                                }
                                #endregion

                                #region 加入移除列表
                                filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                // Second entry: the file named by the ID plus ".xml" under the
                                // asdfsajk3jkjisjdfij3jkjskdfs base. For an ID "abc" that is
                                // base\abc.xml, queued as a File.
                                filename = System.IO.Path.Combine(filename, strt.dsfsfsdf + ".xml");
                                RemoveFileInfo ri1 = new RemoveFileInfo();
                                ri1.filename = filename;
                                ri1.ID = curID;
                                ri1.fileType = RemoveFileInfo.RemoveFileType.File;
                                ri1.TimeTick = DateTime.Now.Ticks;
                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri1))
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri1);
                                }
                                #endregion

                                #region 加入移除列表
                                filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                // Third entry: the same sdf3432gfsdf folder name, but under the
                                // asdfsajk3jkjisjdfij3jkjskdfs base, as a Directory.
                                filename = System.IO.Path.Combine(filename, strt.sdf3432gfsdf);
                                RemoveFileInfo ri2 = new RemoveFileInfo();
                                ri2.filename = filename;
                                ri2.ID = curID;
                                ri2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                ri2.TimeTick = DateTime.Now.Ticks;
                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri2))
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri2);
                                }
                                #endregion

                                // Creates the shared timer once, firing every 5 seconds into
                                // skjkksdjfiiiii399dsf8934sdf. Later undos only restart it if it
                                // has been disabled and leave a running timer alone.
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = System.TimeSpan.FromSeconds(5.0);
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                }
                                else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                }

                                // The library is taken out of allLibs only after its entries are
                                // queued and the timer is running.
                                allLibs.sdfsfdsf322xzcv(curID);
                                allLibs.dsfaszxcv232dsd();

                                if (Application.Current.MainWindow is mainWindow &&
                                    ((mainWindow)Application.Current.MainWindow).MyLeftTopTabControl != null)
                                {
                                    Interface.LeftTopTab.LeftTopTabControl tabControl =
                                        ((mainWindow)Application.Current.MainWindow).MyLeftTopTabControl;
                                    // The first tab whose Tag text equals the ID is removed. Its
                                    // index is stored both in PosInt and on the library object,
                                    // which is what Redo reads back.
                                    for (int k = 0; k < tabControl.Items.Count; k++)
                                    {
                                        if (tabControl.Items[k] is Interface.LeftTopTab.LeftTopTabItem &&
                                            (tabControl.Items[k] as Interface.LeftTopTab.LeftTopTabItem).Tag != null &&
                                            (tabControl.Items[k] as Interface.LeftTopTab.LeftTopTabItem).Tag.ToString() == curID)
                                        {

                                            PosInt = k;
                                            UndoLibs[j].sdfs454325fgf = k;
                                            // WorkingOnData is true only for the duration of the
                                            // RemoveAt call and is reset right after it.
                                            tabControl.WorkingOnData = true;
                                            tabControl.Items.RemoveAt(k);
                                            tabControl.WorkingOnData = false;
                                            break;
                                        }
                                    }
                                }
                                // Stops scanning allLibs after the first library with this ID. A
                                // duplicate ID later in the collection stays.
                                break;
                            }
                        }

                    }

                    // Once the last library is gone, four fields on allControls are cleared before
                    // the refresh below reads state.
                    if (allLibs.sdfer3wer.Count == 0 && allControls != null)
                    {
                        allControls.xfsdfbngrteer = null;
                        allControls.sada5643543 = null;
                        allControls.dsfds86745vbcvcx = null;
                        allControls.fgdf8567546 = null;
                    }

                    // The refresh target is read from allLibs after all removals, not from the
                    // removed libraries.
                    curID = allLibs.sdfsdf32343232sdf32;
                    // Walks the nested chain one level at a time and calls each level's method
                    // before reading its value. When a level is null the deeper values stay as
                    // they are: cPath and cbookid null, pg 0. For example, a null
                    // dsfsdfs33qdcgdfds sends only curID and curVolumeID.
                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                        curVolumeID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {

                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();

                            cPath = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                cbookid = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    pg = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }

                    }

                    // The same refresh sequence as at the end of Redo. It rebuilds the view from
                    // the five values, sets fgdf8567546 to the book ID and refreshes notes and
                    // snapshots.
                    if (Application.Current.MainWindow is mainWindow &&
                        ((mainWindow)Application.Current.MainWindow).allControls != null)
                    {
                        ((mainWindow)Application.Current.MainWindow).allControls.dfsdfrwerwe(curID, curVolumeID, cPath, cbookid, pg);
                        ((mainWindow)Application.Current.MainWindow).allControls.fgdf8567546 = cbookid;
                        if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                            ((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        //将笔记刷新。

                        if (((mainWindow)Application.Current.MainWindow).mySnapShots != null)
                        {
                            ((mainWindow)Application.Current.MainWindow).mySnapShots.RefreshItems();
                        }

                        // Any exception from clearing the search or from the two calls on
                        // dsfwsdrfr3432 is swallowed, so the final call below still runs.
                        try
                        {
                            if (((mainWindow)Application.Current.MainWindow).mySearchControl != null)
                                ((mainWindow)Application.Current.MainWindow).mySearchControl.Clear();
                            if (((mainWindow)Application.Current.MainWindow).allControls != null &&
                                ((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                ((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                ((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {

                        }

                    }
                }

                // Runs whenever a command stack is set, even when no library was found or removed.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }


        /// <summary>
        /// Re-adds every saved library in list order, cancels its queued entries, reinserts its tab
        /// at the index Undo stored, then refreshes the view. Nothing happens without a command
        /// stack.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                String curID = null;
                String curVolumeID = null;
                String cPath = null;
                String cbookid = null;
                int pg = 0;
                // allControls is read here, before the type check that follows.
                var allControls = (Application.Current.MainWindow as mainWindow).allControls;
                if (Application.Current.MainWindow is mainWindow && ((mainWindow)Application.Current.MainWindow).allControls != null
                    && ((mainWindow)Application.Current.MainWindow).allLibs != null && UndoLibs.Count > 0)
                {
                    var allLibs = ((mainWindow)Application.Current.MainWindow).allLibs;

                    if (allLibs == null)
                        return;

                    // The reverse of Undo's order. Each library is put back at the tab index stored
                    // on it during Undo.
                    for (int j = 0; j < UndoLibs.Count; j++)
                    {
                        curID = UndoLibs[j].dsfsfsdf;
                        // Tab index stored on the library by Undo. It is clamped below before use.
                        int tPosInt = UndoLibs[j].sdfs454325fgf;
                        if (Application.Current.MainWindow is mainWindow &&
                            ((mainWindow)Application.Current.MainWindow).allControls != null)
                        {
                            for (int k = 0; k < allControls.sfsf3werwerew.Count; k++)
                            {
                                // As in Undo, only the first control whose Tag text equals the ID
                                // is reset.
                                if (allControls.sfsf3werwerew[k].Tag != null &&
                                    allControls.sfsf3werwerew[k].Tag.ToString() == curID)
                                {
                                    allControls.sfsf3werwerew[k].IsWorkingOnBackgroundUI = false;
                                    allControls.sfsf3werwerew[k].Tag = null;
                                    break;
                                }
                            }

                        }
                        var strt = UndoLibs[j];

                        // Same guard as in Undo: kjfgh34fgdhhgf is called only while sdfsdfsd is
                        // false.
                        if (!strt.sdfsdfsd) strt.kjfgh34fgdhhgf();
                        allLibs.sdf23sdf43232ds(strt);

                        // Each restored library becomes the current one in turn, so after the loop
                        // the last one in UndoLibs is current.
                        allLibs.sdfsdf32343232sdf32 = strt.dsfsfsdf;
                        // Removes every queued entry with this ID, including the three Undo added.
                        // Backward order keeps RemoveAt from skipping entries.
                        for (int n = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; n >= 0; n--)
                        {
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[n].ID == strt.dsfsfsdf)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(n);
                            }
                        }

                        allLibs.dsfaszxcv232dsd();

                        if (Application.Current.MainWindow is mainWindow &&
                         ((mainWindow)Application.Current.MainWindow).MyLeftTopTabControl != null)
                        {
                            SyleVia.Interface.LeftTopTab.LeftTopTabControl tabControl = ((mainWindow)Application.Current.MainWindow).MyLeftTopTabControl;
                            // Clamps the saved index to 0..Items.Count. With 3 tabs, a stored 5
                            // becomes 3 and the tab is appended, and a negative value becomes 0.
                            tPosInt = Math.Max(0, Math.Min(tPosInt, tabControl.Items.Count));
                            // WorkingOnData is true only for the duration of AddNewLib and is
                            // reset right after it.
                            tabControl.WorkingOnData = true;
                            tabControl.AddNewLib(strt, tPosInt);
                            tabControl.WorkingOnData = false;
                        }

                    }
                    curVolumeID = null;
                    // Same chain walk as in Undo. If dsfoo32ro32o90s3 is null, curID keeps the ID
                    // of the last library restored in the loop and curVolumeID stays null.
                    if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                    {
                        allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                        curID = allLibs.sdfsdf32343232sdf32;

                        curVolumeID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {

                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();

                            cPath = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                                cbookid = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    pg = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }

                    }

                    if (Application.Current.MainWindow is mainWindow &&
                        ((mainWindow)Application.Current.MainWindow).allControls != null)
                    {
                        ((mainWindow)Application.Current.MainWindow).allControls.dfsdfrwerwe(curID, curVolumeID, cPath, cbookid, pg);
                        ((mainWindow)Application.Current.MainWindow).allControls.fgdf8567546 = cbookid;
                        if (((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                            ((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        //将笔记刷新。

                        if (((mainWindow)Application.Current.MainWindow).mySnapShots != null)
                        {
                            ((mainWindow)Application.Current.MainWindow).mySnapShots.RefreshItems();
                        }

                        // Exceptions here are swallowed, so the final call below still runs.
                        try
                        {
                            if (((mainWindow)Application.Current.MainWindow).mySearchControl != null)
                                ((mainWindow)Application.Current.MainWindow).mySearchControl.Clear();
                            if (((mainWindow)Application.Current.MainWindow).allControls != null &&
                                ((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                ((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                ((mainWindow)Application.Current.MainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                // Runs whenever a command stack is set, matching the end of Undo.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
