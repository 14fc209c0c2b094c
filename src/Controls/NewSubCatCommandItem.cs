/*
 * Undoable command that removes a set of dsfgsedfsdfds343 entries from a library in
 * mainWindow.allLibs on Undo and puts the same objects back on Redo. Both directions start the
 * same way. They take dfgsddfsgdgfd and dfgs4354fgdfgdfgfd from the first stored item, find the
 * matching sdfer3wer entry and, inside it, the matching sdf34e23fds entry, load each if needed and
 * make it current. Undo then drops each item from the model and from the tab control tagged with
 * the library ID, queues its folders and .xml file on the shared removal list, and records the
 * removed tab's index in PosInt. Redo cancels those queued removals, re-adds the items and
 * reinserts the tabs at PosInt. Both end by refreshing controls on mainWindow and calling
 * sfajk3j249ifsokk3jkd9fisfs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;

namespace SyleVia.Controls
{
    /// <summary>
    /// Holds its state between calls, so Undo and Redo must alternate. Each Undo rewrites
    /// UndoSubCats and PosInt, and the next Redo reads them back.
    /// </summary>
    public class NewSubCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Written by Undo for each tab it removes, so after the reverse loop it holds the index of
        /// the tab for UndoSubCats[0]. Redo inserts every item at this one index and later clamps
        /// it to pick the selection.
        /// </summary>
        public int PosInt = 0;

        /// <summary>
        /// The items this command covers. All of them are assumed to share the dfgsddfsgdgfd and
        /// dfgs4354fgdfgdfgfd of element 0, because only that element is read to locate the
        /// library.
        /// </summary>
        private List<SyleVia.BookData.dsfgsedfsdfds343> UndoSubCats = new List<SyleVia.BookData.dsfgsedfsdfds343>();

        /// <summary>
        /// The caller's list is copied into UndoSubCats. Undo can then swap elements in place
        /// without changing the caller's list.
        /// </summary>
        public NewSubCatCommandItem(FileCommandStack commandStack, System.Collections.Generic.List<SyleVia.BookData.dsfgsedfsdfds343> lst)
            : base(commandStack)
        {
            this.UndoSubCats = new System.Collections.Generic.List<SyleVia.BookData.dsfgsedfsdfds343>(lst);

            // Undo/redo hint texts come from the localized resource strings.
            this.RedoHint = SyleVia.Resources.Languages.Strings.RedoNewItem;
            this.UndoHint = SyleVia.Resources.Languages.Strings.UndoNewItem;
        }

        /// <summary>
        /// Never merges, so every NewSubCatCommandItem stays a separate step on the command stack.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }


        /// <summary>
        /// Runs only when the command is attached to a stack. The removal-list call at the end runs
        /// even if the main window checks fail, unless the early return below is taken.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                string sharedFolderID = null;
                string libID = null;
                string subID = null;
                string bookmarkTitle = null;
                int pageFileIndex = 0;


                // An empty UndoSubCats skips all model and UI work, because element 0 supplies the
                // folder and library IDs.
                if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                   (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null
                   && this.UndoSubCats.Count > 0)
                {
                    SyleVia.BookData.adsdsae21q323 allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;

                    sharedFolderID = this.UndoSubCats[0].dfgsddfsgdgfd;
                    libID = this.UndoSubCats[0].dfgs4354fgdfgdfgfd;
                    fdserwezdsfe allControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
                    // Returning here also skips the final sfajk3j249ifsokk3jkd9fisfs call that the
                    // normal path reaches.
                    if (sharedFolderID == null || libID == null || allControls == null)
                        return;

                    if (sharedFolderID != null && libID != null)
                    {
                        // Only the first sdfer3wer entry whose dsfsfsdf matches is used. The break
                        // at the end of this block stops the search.
                        for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                        {
                            if (allLibs.sdfer3wer[i].dsfsfsdf == sharedFolderID)
                            {
                                // Calls kjfgh34fgdhhgf when the sdfsdfsd flag is false, before the
                                // entry is made current and its sdf34e23fds list is read.
                                if (!allLibs.sdfer3wer[i].sdfsdfsd)
                                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();

                                // Stores the ID in sdfsdf32343232sdf32 first, then calls
                                // dsfaszxcv232dsd, so that call sees the new value.
                                allLibs.sdfsdf32343232sdf32 = sharedFolderID;
                                allLibs.dsfaszxcv232dsd();

                                // Same pattern one level down: the library is loaded if
                                // hb4523dsdfds is false, its ID goes into y4543dsfs3432dfd, and
                                // rte4rtertre is called.
                                for (int jj = 0; jj < allLibs.sdfer3wer[i].sdf34e23fds.Count; jj++)
                                {
                                    if (allLibs.sdfer3wer[i].sdf34e23fds[jj].adfs234dfsdfd == libID)
                                    {
                                        if (!allLibs.sdfer3wer[i].sdf34e23fds[jj].hb4523dsdfds)
                                            allLibs.sdfer3wer[i].sdf34e23fds[jj].fghfgh443rfgrnuy56tgh();

                                        allLibs.sdfer3wer[i].y4543dsfs3432dfd = libID;
                                        allLibs.sdfer3wer[i].rte4rtertre();



                                        // Walks the items from last to first. Example: items A and
                                        // B sit at tabs 3 and 4. B is removed at 4, then A at 3,
                                        // so PosInt ends at 3. Redo's reverse loop inserts B at 3
                                        // and then A at 3, which brings back A at 3 and B at 4.
                                        for (int x = this.UndoSubCats.Count - 1; x >= 0; x--)
                                        {
                                            // Items whose ID is not in dfgdf43dfg433 are skipped.
                                            // Nothing is queued, and neither UndoSubCats nor
                                            // PosInt changes for them.
                                            subID = this.UndoSubCats[x].fdgs4dfgdfg;

                                            for (int j = 0; j < allLibs.sdfer3wer[i].sdf34e23fds[jj].dfgdf43dfg433.Count; j++)
                                            {
                                                if (allLibs.sdfer3wer[i].sdf34e23fds[jj].dfgdf43dfg433[j].fdgs4dfgdfg == subID)
                                                {
                                                    // The live item is loaded through dfgshgddfgd when
                                                    // dfgsdgdfgf is false, so the property values read
                                                    // below for the paths are filled in.
                                                    if (!allLibs.sdfer3wer[i].sdf34e23fds[jj].dfgdf43dfg433[j].dfgsdgdfgf)
                                                        allLibs.sdfer3wer[i].sdf34e23fds[jj].dfgdf43dfg433[j].dfgshgddfgd();

                                                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                                  (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                                    {
                                                        // Clears only the first sfdsagrtytrytr control
                                                        // tagged with this ID. Resetting its Tag to null
                                                        // stops it from matching this ID again.
                                                        for (int xxx = 0; xxx < allControls.sfdsagrtytrytr.Count; xxx++)
                                                        {
                                                            if (allControls.sfdsagrtytrytr[xxx].Tag != null &&
                                                                allControls.sfdsagrtytrytr[xxx].Tag.ToString() == subID)
                                                            {
                                                                allControls.sfdsagrtytrytr[xxx].IsWorkingOnBackgroundUI = false;
                                                                allControls.sfdsagrtytrytr[xxx].Tag = null;
                                                                break;
                                                            }
                                                        }


                                                    }

                                                    // Drops older removal records with this ID before
                                                    // adding new ones. The list is walked backwards so
                                                    // RemoveAt does not shift indexes still to be
                                                    // visited.
                                                    for (int d = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; d >= 0; d--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[d].ID == subID)
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(d);
                                                    }

                                                    //保持数据
                                                    SyleVia.BookData.dsfgsedfsdfds343 replaceItem = allLibs.sdfer3wer[i].sdf34e23fds[jj].dfgdf43dfg433[j];
                                                    // Replaces the stored entry with the live object
                                                    // from the model, so Redo re-adds that same instance
                                                    // and any changes made to it before Undo are kept.
                                                    this.UndoSubCats[x] = replaceItem;

                                                    //删除想关的数据


                                                    string rd = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                    // First path: mcmnjernj3948dfjisjdkjj3s3d /
                                                    // sdfsfd34dsfds / dsfsdf34dsdsfd /
                                                    // dfsgrd4534fdg56435fgfd, queued as a Directory
                                                    // removal.
                                                    rd = System.IO.Path.Combine(rd, replaceItem.sdfsfd34dsfds);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.dsfsdf34dsdsfd);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.dfsgrd4534fdg56435fgfd);

                                                    // Each record carries the item ID so Redo can find
                                                    // and drop it again, plus the current tick count.
                                                    RemoveFileInfo rm = new RemoveFileInfo();
                                                    rm.filename = rd;
                                                    rm.ID = subID;
                                                    rm.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    rm.TimeTick = DateTime.Now.Ticks;
                                                    // The duplicate check depends on how RemoveFileInfo
                                                    // defines equality for Contains.
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rm))
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rm);



                                                    // Second path: an .xml file named after the item ID,
                                                    // under asdfsajk3jkjisjdfij3jkjskdfs with the same
                                                    // two parent folders.
                                                    rd = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                    rd = System.IO.Path.Combine(rd, replaceItem.sdfsfd34dsfds);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.dsfsdf34dsdsfd);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.fdgs4dfgdfg + ".xml");

                                                    RemoveFileInfo rmsetting = new RemoveFileInfo();
                                                    rmsetting.filename = rd;
                                                    rmsetting.ID = subID;
                                                    rmsetting.fileType = RemoveFileInfo.RemoveFileType.File;
                                                    rmsetting.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmsetting))
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmsetting);



                                                    // Third path: the dfsgrd4534fdg56435fgfd folder
                                                    // under the asdfsajk3jkjisjdfij3jkjskdfs root,
                                                    // queued as a Directory removal.
                                                    rd = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                    rd = System.IO.Path.Combine(rd, replaceItem.sdfsfd34dsfds);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.dsfsdf34dsdsfd);
                                                    rd = System.IO.Path.Combine(rd, replaceItem.dfsgrd4534fdg56435fgfd);

                                                    RemoveFileInfo rmWeb = new RemoveFileInfo();
                                                    rmWeb.filename = rd;
                                                    rmWeb.ID = subID;
                                                    rmWeb.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    rmWeb.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rmWeb))
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rmWeb);

                                                    // Creates the shared DispatcherTimer once, with a
                                                    // 5-second interval and skjkksdjfiiiii399dsf8934sdf
                                                    // as its Tick handler. Later calls only restart it.
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                    {

                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = new TimeSpan(0, 0, 5);
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                    }
                                                    else
                                                    {
                                                        // A timer that exists but is disabled is turned back
                                                        // on. A running timer is left alone, so its interval
                                                        // is not reset.
                                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                        }
                                                    }

                                                    //修改数据

                                                    allLibs.sdfer3wer[i].sdf34e23fds[jj].dhfdghf5465454(subID);
                                                    // dhfdghf5465454 takes the item out of the library
                                                    // by ID, and then fhfg546hggfh5654gfg runs on the
                                                    // library. Redo calls the same method after
                                                    // re-adding.
                                                    allLibs.sdfer3wer[i].sdf34e23fds[jj].fhfg546hggfh5654gfg();




                                                    //修改UI
                                                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                                    {
                                                        // Only the first tab control whose Tag equals libID
                                                        // is changed. The outer break below stops the
                                                        // search.
                                                        for (int yy = 0; yy < allControls.dfgdf345435.Count; yy++)
                                                        {
                                                            SyleVia.Interface.Tab.CustomTabControl qytabcontrol = allControls.dfgdf345435[yy];
                                                            if (qytabcontrol != null && qytabcontrol.Tag != null && qytabcontrol.Tag.ToString() == libID)
                                                            {
                                                                for (int ii = 0; ii < qytabcontrol.Items.Count; ii++)
                                                                {
                                                                    if (qytabcontrol.Items[ii] is SyleVia.Interface.Tab.CustomTabItem &&
                                                                        (qytabcontrol.Items[ii] as SyleVia.Interface.Tab.CustomTabItem).Tag != null &&
                                                                        (qytabcontrol.Items[ii] as SyleVia.Interface.Tab.CustomTabItem).Tag.ToString() == subID)
                                                                    {
                                                                        // Records the tab index both in PosInt and on the
                                                                        // item's Position before the tab is removed, because
                                                                        // RemoveAt shifts later tabs down.
                                                                        PosInt = ii;
                                                                        this.UndoSubCats[x].Position= ii;
                                                                        // IsWorkingOnData stays true while the tab is
                                                                        // removed and is reset right after.
                                                                        qytabcontrol.IsWorkingOnData = true;
                                                                        qytabcontrol.Items.RemoveAt(ii);
                                                                        qytabcontrol.IsWorkingOnData = false;
                                                                        break;
                                                                    }
                                                                }
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    // Stops searching dfgdf43dfg433 after the first item
                                                    // with this ID.
                                                    break;

                                                }
                                            }
                                        }

                                        // After removal, subID is re-read from the library's
                                        // adf4ygfgh54fg. That ID, not a removed one, is what is
                                        // passed to dfsdfrwerwe below.
                                        subID = allLibs.sdfer3wer[i].sdf34e23fds[jj].adf4ygfgh54fg;
                                        // When ghdfg4534fgfdd is set, it is loaded, and the
                                        // bookmark title and page index passed to the refresh come
                                        // from it. Otherwise they stay null and 0.
                                        if (allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd != null)
                                        {
                                            allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd.dfgshgddfgd();
                                            bookmarkTitle = allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd.fdsg435hjghf56fgf;

                                            if (allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                                pageFileIndex = allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                        }
                                        // Only the first matching library is processed.
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }

                    // Refreshes the main window: dfsdfrwerwe gets the folder, library and current
                    // IDs, the title is stored in fgdf8567546, and snapshots are reloaded.
                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(sharedFolderID, libID, subID, bookmarkTitle, pageFileIndex);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = bookmarkTitle;
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        // Any exception from clearing the search control or calling the
                        // dsfwsdrfr3432 methods is caught and ignored, so the undo still
                        // completes.
                        try
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                                (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();

                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null &&
                               (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {

                        }

                    }
                }

                // Runs after every Undo on an attached command, whether or not anything was
                // removed.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// Re-adds the objects stored in UndoSubCats by the last Undo. Those are the live instances
        /// Undo captured, not the ones passed to the constructor.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                string sharedFolderID = null;
                string libID = null;
                string subID = null;
                string bookmarkTitle = null;
                int pageFileIndex = 0;


                fdserwezdsfe allControls = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;


                // Also needs allControls here, unlike Undo, and the same empty-list guard applies.
                if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                   (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null
                   && (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null
                   && this.UndoSubCats.Count > 0)
                {
                    SyleVia.BookData.adsdsae21q323 allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;

                    // Folder and library IDs come from element 0 again, and the same
                    // locate-and-load steps as in Undo follow.
                    sharedFolderID = this.UndoSubCats[0].dfgsddfsgdgfd;
                    libID = this.UndoSubCats[0].dfgs4354fgdfgdfgfd;


                    if (sharedFolderID != null && libID != null)
                    {
                        for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                        {
                            if (allLibs.sdfer3wer[i].dsfsfsdf == sharedFolderID)
                            {
                                if (!allLibs.sdfer3wer[i].sdfsdfsd)
                                    allLibs.sdfer3wer[i].kjfgh34fgdhhgf();

                                allLibs.sdfsdf32343232sdf32 = sharedFolderID;
                                allLibs.dsfaszxcv232dsd();

                                for (int jj = 0; jj < allLibs.sdfer3wer[i].sdf34e23fds.Count; jj++)
                                {
                                    if (allLibs.sdfer3wer[i].sdf34e23fds[jj].adfs234dfsdfd == libID)
                                    {
                                        if (!allLibs.sdfer3wer[i].sdf34e23fds[jj].hb4523dsdfds)
                                            allLibs.sdfer3wer[i].sdf34e23fds[jj].fghfgh443rfgrnuy56tgh();

                                        allLibs.sdfer3wer[i].y4543dsfs3432dfd = libID;
                                        allLibs.sdfer3wer[i].rte4rtertre();



                                        // Reverse order, so inserting every tab at the same PosInt
                                        // puts UndoSubCats[0] at PosInt and later items after it.
                                        for (int x = this.UndoSubCats.Count - 1; x >= 0; x--)
                                        {
                                            subID = this.UndoSubCats[x].fdgs4dfgdfg;

                                            if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                // As in Undo, the first sfdsagrtytrytr control
                                                // tagged with this ID is reset and untagged before
                                                // the item comes back.
                                                for (int xxx = 0; xxx < allControls.sfdsagrtytrytr.Count; xxx++)
                                                {
                                                    if (allControls.sfdsagrtytrytr[xxx].Tag != null &&
                                                        allControls.sfdsagrtytrytr[xxx].Tag.ToString() == subID)
                                                    {
                                                        allControls.sfdsagrtytrytr[xxx].IsWorkingOnBackgroundUI = false;
                                                        allControls.sfdsagrtytrytr[xxx].Tag = null;
                                                        break;
                                                    }
                                                }
                                            }


                                            // The stored instance is loaded through dfgshgddfgd if
                                            // its dfgsdgdfgf flag is false, before it is handed to
                                            // the library.
                                            SyleVia.BookData.dsfgsedfsdfds343 replaceItem = this.UndoSubCats[x];
                                            if (!replaceItem.dfgsdgdfgf)
                                                replaceItem.dfgshgddfgd();

                                            // Adds the item back with fdghfd56455445gfh54, and
                                            // each item in turn becomes adf4ygfgh54fg. After the
                                            // loop, that is the ID of UndoSubCats[0].
                                            allLibs.sdfer3wer[i].sdf34e23fds[jj].fdghfd56455445gfh54(replaceItem);
                                            allLibs.sdfer3wer[i].sdf34e23fds[jj].adf4ygfgh54fg = replaceItem.fdgs4dfgdfg;

                                            // Cancels the directory and .xml removals that Undo
                                            // queued for this ID, as long as they are still on the
                                            // list.
                                            for (int d = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; d >= 0; d--)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[d].ID == replaceItem.fdgs4dfgdfg)
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(d);
                                            }
                                            allLibs.sdfer3wer[i].sdf34e23fds[jj].fhfg546hggfh5654gfg();

                                            //修改UI
                                            if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                               (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int yy = 0; yy < (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfgdf345435.Count; yy++)
                                                {
                                                    SyleVia.Interface.Tab.CustomTabControl qytabcontrol = (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfgdf345435[yy];
                                                    if (qytabcontrol != null && qytabcontrol.Tag != null && qytabcontrol.Tag.ToString() == libID)
                                                    {
                                                        // Clamps PosInt to 0..Items.Count, where Count means
                                                        // append. Example: PosInt 5 with 3 tabs gives 3, so
                                                        // the tab goes at the end.
                                                        PosInt = Math.Max(0, Math.Min(PosInt, qytabcontrol.Items.Count));

                                                        qytabcontrol.IsWorkingOnData = true;
                                                        // AddNewItem runs while IsWorkingOnData is true, as
                                                        // removal did in Undo.
                                                        qytabcontrol.AddNewItem(replaceItem, PosInt);
                                                        qytabcontrol.IsWorkingOnData = false;
                                                        break;
                                                    }
                                                }
                                            }

                                        }

                                        // If ghdfg4534fgfdd is set, it is loaded, and the title
                                        // and page index are read from its
                                        // sdfgfds54fggdfgdfg454fgf. Undo reads its title from a
                                        // different member.
                                        if (allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd != null)
                                        {
                                            allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd.dfgshgddfgd();

                                        }

                                        if (allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd != null)
                                        {
                                            if (allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf !=null)
                                            {
                                                // Both values are read only when
                                                // sdfgfds54fggdfgdfg454fgf is set. Otherwise the
                                                // title stays null and the page index 0.
                                                bookmarkTitle = allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                                                pageFileIndex = allLibs.sdfer3wer[i].sdf34e23fds[jj].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                            }

                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }


                    // The refresh is the same as in Undo. Here subID is the ID of the last item
                    // re-added.
                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                      (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(sharedFolderID, libID, subID, bookmarkTitle, pageFileIndex);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = bookmarkTitle;
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();


                        // Exceptions from clearing the search control or the dsfwsdrfr3432 calls
                        // are swallowed here too.
                        try
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                                (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();

                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null &&
                               (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }


                        // Clamps PosInt to a valid index of saddasdweqwewqeqwe. Example: 3 items
                        // and PosInt 7 give 2. With no items the result is -1, which WPF's
                        // SelectedIndex treats as no selection.
                        PosInt = Math.Min(Math.Max(0, PosInt), (System.Windows.Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.Items.Count - 1);

                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.SelectedIndex = PosInt;

                    }

                }

                // Called after every Redo on an attached command, the same as at the end of Undo.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();


            }
        }
    }
}
