/*
 * Removes one or more libraries from the main window as an undoable step, and can restore them.
 * The constructor copies the given libraries, runs the marking calls once for each library whose
 * id is not yet in asnmnjhj388d78fs8384sdf3, and drops their snapshots. Redo finds each library by
 * id in allLibs.sdfer3wer and queues RemoveFileInfo entries on the shared sdfajkj324993osoo3s
 * list. It then starts the five-second DispatcherTimer, takes the library out of allLibs and the
 * left-top tab strip, and records the tab index it had. Undo reverses this: it withdraws the
 * queued entries and ids, adds each library back to allLibs and puts its tab back at the recorded
 * index. Both Redo and Undo then refresh the same main-window panels and finish with
 * sfajk3j249ifsokk3jkd9fisfs.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace SyleVia.Controls
{
    /// <summary>
    /// Represents a command item that deals with removing libraries.
    /// </summary>
    public class RemoveLibCommandItem : FileCommandItem
    {
        /// <summary>
        /// Creates a new instance of RemoveLibCommandItem.
        /// </summary>
        /// <param name="commandStack">The command stack the command item is on.</param>
        /// <param name="lst">A list of libraries that represents which libraries are removed.</param>
        public RemoveLibCommandItem(FileCommandStack commandStack, List<BookData.drfreew> lst)
            : base(commandStack)
        {
            // The list is copied, so adding to or removing from the caller's list later does not
            // change which libraries this command handles.
            UndoLibs = new List<BookData.drfreew>(lst);
            this.RedoHint = Resources.Languages.Strings.RedoFileRemove;
            this.UndoHint = Resources.Languages.Strings.UndoFileRemove;

            // Collects the strings returned by fdgdfgfdgfd for every library. A null or empty
            // result adds nothing, and those strings are handed to RemoveSnapshot at the end of
            // the constructor.
            List<string> snapshotLst = new List<string>();
            for (int i = 0; i < lst.Count; i++)
            {
                List<string> lstTemp = lst[i].fdgdfgfdgfd();
                if (lstTemp != null && lstTemp.Count > 0)
                {
                    snapshotLst.AddRange(lstTemp);
                }

                // A library is marked only if it has a non-null id that is not already in
                // asnmnjhj388d78fs8384sdf3. If the same id appears twice in lst, for example A, A,
                // the first pass adds A and the second pass skips it, so the calls below run once
                // for that id.
                if (lst[i].dsfsfsdf != null && !jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(lst[i].dsfsfsdf))
                {
                    lst[i].dfgdsas3423fgfd();

                    lst[i].h45324ewdfsd = true;
                    lst[i].fdgd4xcgfrtg();

                    // The id is added only after the three calls above, and it is what the
                    // Contains check on the next library tests.
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Add(lst[i].dsfsfsdf);
                }
            }

            // The call is made only when at least one string was collected and the snapshot
            // control exists.
            if (snapshotLst.Count > 0 && (Application.Current.MainWindow as mainWindow).mySnapShots != null)
            {
                (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(snapshotLst);
            }
        }

        /// <summary>
        /// Files will not merge each other, so the method does nothing.
        /// </summary>
        /// <returns>Always false.</returns>
        public override bool Merge(FileCommandItem newitem)
        {
            // Returning false keeps every removal as a separate entry on the stack, so each one is
            // undone on its own.
            return false;
        }

        #region Redo

        /// <summary>
        /// Removes the libraries and corresponding interface.
        /// </summary>
        public override void Redo()
        {
            // Without a command stack nothing happens, and the closing sfajk3j249ifsokk3jkd9fisfs
            // call is skipped as well.
            if (_commandStack == null)
                return;

            // These values are read from allLibs after every removal and then passed to
            // dfsdfrwerwe. They stay null or 0 for any level of the dsfoo32ro32o90s3 chain that is
            // missing.
            string id = null;
            string mostSinceText = null;
            string popularityText = null;
            string ieeeText = null;
            int ieeeCount = 0;


            List<string> snapshotLst = new List<string>();

            // Work is done only when the main window is a mainWindow, allLibs exists and there is
            // at least one library. Otherwise execution goes straight to the final call.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoLibs.Count > 0)
            {
                BookData.adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                fdserwezdsfe window = (Application.Current.MainWindow as mainWindow).allControls;
                // An early return here also skips the final sfajk3j249ifsokk3jkd9fisfs call.
                if (allLibs == null || window == null)
                    return;
                // Libraries are walked from last to first, and Undo walks them first to last. Each
                // library's tab index is recorded at the moment it is removed, so Undo,
                // reinserting in reverse, puts each tab back into a strip of the same shape it
                // left.
                for (int k = UndoLibs.Count - 1; k >= 0; k--)
                {
                    // The library is looked up by id. If no entry in sdfer3wer matches, that
                    // library is skipped, and both its UndoLibs entry and its sdfs454325fgf keep
                    // their previous values.
                    id = UndoLibs[k].dsfsfsdf;
                    for (int i = 0; i < allLibs.sdfer3wer.Count; i++)
                    {
                        if (allLibs.sdfer3wer[i].dsfsfsdf == id)
                        {
                            BookData.drfreew lib = allLibs.sdfer3wer[i];
                            lib.h45324ewdfsd = true;
                            lib.dfgdsas3423fgfd();
                            lib.fdgd4xcgfrtg();
                            // The stored entry is replaced with the instance held in allLibs, so
                            // Undo later adds back the object that was actually in the collection.
                            UndoLibs[k] = lib;

                            List<string> lstTemp = new List<string>();
                            lstTemp = lib.fdgdfgfdgfd();
                            if (lstTemp != null && lstTemp.Count > 0)
                            {
                                snapshotLst.AddRange(lstTemp);
                            }

                            // The id is added only if absent. Undo removes it, so Redo, Undo, Redo
                            // leaves a single copy.
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(id))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Add(id);
                            }

                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                            {
                                // Only the first sfsf3werwerew entry tagged with this id is reset.
                                // The break stops the scan there.
                                for (int j = 0; j < window.sfsf3werwerew.Count; j++)
                                {
                                    if (window.sfsf3werwerew[j].Tag != null && window.sfsf3werwerew[j].Tag.ToString() == id)
                                    {
                                        window.sfsf3werwerew[j].IsWorkingOnBackgroundUI = false;
                                        window.sfsf3werwerew[j].Tag = null;
                                        break;
                                    }
                                }
                            }

                            // Walks backwards so RemoveAt does not skip items. It clears any
                            // entries already queued for this id before the fresh ones below are
                            // added, so repeated Redo calls do not pile up duplicates.
                            for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; m >= 0; m--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[m].ID == id)
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(m);
                                }
                            }

                            string path = null;
                            path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                            // The first directory entry joins mcmnjernj3948dfjisjdkjj3s3d with the
                            // library's sdf3432gfsdf.
                            path = System.IO.Path.Combine(path, lib.sdf3432gfsdf);
                            RemoveFileInfo libinfo = new RemoveFileInfo();
                            libinfo.filename = path;
                            libinfo.ID = id;
                            libinfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
                            libinfo.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(libinfo))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(libinfo);
                            }

                            path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                            // The file entry is named after the id. An id of "abc" gives "abc.xml"
                            // under asdfsajk3jkjisjdfij3jkjskdfs.
                            path = System.IO.Path.Combine(path, lib.dsfsfsdf + ".xml");
                            RemoveFileInfo xmlinfo = new RemoveFileInfo();
                            xmlinfo.filename = path;
                            xmlinfo.ID = id;
                            xmlinfo.fileType = RemoveFileInfo.RemoveFileType.File;
                            xmlinfo.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(xmlinfo))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(xmlinfo);
                            }

                            // Add the docslib directory into deleting list
                            path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                            // The same folder name sdf3432gfsdf is used again, this time under the
                            // asdfsajk3jkjisjdfij3jkjskdfs root, so two directory entries are
                            // queued for the library.
                            path = System.IO.Path.Combine(path, lib.sdf3432gfsdf);

                            RemoveFileInfo docslibInfo = new RemoveFileInfo();
                            docslibInfo.filename = path;
                            docslibInfo.ID = id;
                            docslibInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
                            docslibInfo.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(docslibInfo))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(docslibInfo);
                            }

                            // Add the search lib into the delete list
                            RemoveFileInfo searchLibInfo = new RemoveFileInfo();
                            // Search entries carry no file name and are identified only by id and
                            // type.
                            searchLibInfo.filename = null;
                            searchLibInfo.ID = id;
                            searchLibInfo.fileType = RemoveFileInfo.RemoveFileType.SearchLib;
                            searchLibInfo.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchLibInfo))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchLibInfo);
                            }

                            // The id is also recorded here and in DeletedLibIDs below. Undo
                            // removes it from both lists.
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(id))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Add(id);
                            }

                            RemoveFileInfo searchNoteLibInfo = new RemoveFileInfo();
                            searchNoteLibInfo.filename = null;
                            searchNoteLibInfo.ID = id;
                            searchNoteLibInfo.fileType = RemoveFileInfo.RemoveFileType.SearchNoteLib;
                            searchNoteLibInfo.TimeTick = DateTime.Now.Ticks;
                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchNoteLibInfo))
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchNoteLibInfo);
                            }

                            if (!SearchControl.MyNoteSearcher.DeletedLibIDs.Contains(id))
                            {
                                SearchControl.MyNoteSearcher.DeletedLibIDs.Add(id);
                            }

                            // The timer is created and given its Tick handler only once. Later
                            // calls only restart it when it is disabled, so
                            // skjkksdjfiiiii399dsf8934sdf is never attached twice.
                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = System.TimeSpan.FromSeconds(5);
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                            }
                            else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled == false)
                            {
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                            }

                            // The library leaves allLibs only after its removal entries are
                            // queued. dsfaszxcv232dsd then follows the change, just as it follows
                            // the add in Undo.
                            allLibs.sdfsfdsf322xzcv(id);
                            allLibs.dsfaszxcv232dsd();

                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null)
                            {
                                Interface.LeftTopTab.LeftTopTabControl topTab = (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl;

                                // Worked order: tabs are A, B, C and UndoLibs is A, C. Redo
                                // removes C at index 2, leaving A, B, then A at index 0, leaving
                                // B. Undo inserts A at 0 to give A, B, then C at 2 to give A, B,
                                // C.
                                for (int j = 0; j < topTab.Items.Count; j++)
                                {
                                    if (topTab.Items[j] is Interface.LeftTopTab.LeftTopTabItem && (topTab.Items[j] as Interface.LeftTopTab.LeftTopTabItem).Tag != null && (topTab.Items[j] as Interface.LeftTopTab.LeftTopTabItem).Tag.ToString() == id)
                                    {
                                        // PosInt is overwritten on every removal, so it ends up
                                        // holding the index of the last tab removed. The index for
                                        // each library is kept in sdfs454325fgf.
                                        PosInt = j;
                                        UndoLibs[k].sdfs454325fgf = j;

                                        // WorkingOnData is set to true for the removal and set
                                        // back to false immediately after it.
                                        topTab.WorkingOnData = true;
                                        topTab.Items.RemoveAt(j);
                                        topTab.WorkingOnData = false;
                                        break;
                                    }
                                }
                            }

                            // Once the matching library is handled, the scan of sdfer3wer stops.
                            // That collection has just been changed by the removal.
                            break;
                        }
                    }
                }

                // Once the last library is gone, these four fields of allControls are cleared.
                if (allLibs.sdfer3wer.Count == 0 && window != null)
                {
                    window.xfsdfbngrteer = null;
                    window.sada5643543 = null;
                    window.dsfds86745vbcvcx = null;
                    window.fgdf8567546 = null;
                }

                // id now holds allLibs' sdfsdf32343232sdf32 for the refresh below, no longer a
                // removed library's id.
                id = allLibs.sdfsdf32343232sdf32;
                if (allLibs.dsfoo32ro32o90s3 != null)
                {
                    // At each level of the chain the method is called before the text is read, so
                    // the text read reflects the libraries that remain.
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    mostSinceText = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                        popularityText = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                        {
                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                            ieeeText = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                            {
                                ieeeCount = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                            }
                        }
                    }
                }

                // This refresh block is the same one Undo runs after its restores.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(id, mostSinceText, popularityText, ieeeText, ieeeCount);
                    (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = ieeeText;

                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }

                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                    }

                    // Any exception from clearing the search control or hiding its popup is
                    // swallowed, so the snapshot update and the final call still run.
                    try
                    {
                        if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                        }

                        if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                        }
                    }
                    catch { }
                }

                // The snapshots gathered from the removed libraries are removed after the panels
                // are refreshed. Undo calls ReinstallSnapshot at the same point.
                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(snapshotLst);
                }
            }

            // Runs whenever the command stack exists, except after the early returns inside the
            // main block.
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
        }

        #endregion Redo

        #region Undo

        /// <summary>
        /// Restores the libraries and corresponding interface.
        /// </summary>
        public override void Undo()
        {
            // Undo restores state only when a command stack exists. Otherwise nothing is changed,
            // including the final call.
            if (_commandStack == null)
                return;

            string id = null;
            string mostSinceText = null;
            string popularityText = null;
            string ieeeText = null;
            int ieeeCount = 0;

            List<string> snapshotLst = new List<string>();

            // allControls is read here and checked for null in the condition that follows.
            fdserwezdsfe window = (Application.Current.MainWindow as mainWindow).allControls;

            if (Application.Current.MainWindow is mainWindow && window != null && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoLibs.Count > 0)
            {
                BookData.adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                if (allLibs == null)
                    return;
                // Libraries are walked first to last, the reverse of Redo's order, so each saved tab
                // position is valid again when that library is reinserted.
                for (int k = 0; k < UndoLibs.Count; k++)
                {
                    id = UndoLibs[k].dsfsfsdf;
                    // pos is the tab index Redo recorded for this library. For a library Redo
                    // never found, it is whatever value sdfs454325fgf already had.
                    int pos = UndoLibs[k].sdfs454325fgf;

                    #region Index
                    // The tagged sfsf3werwerew entry is reset in the same way Redo resets it.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        for (int j = 0; j < window.sfsf3werwerew.Count; j++)
                        {
                            if (window.sfsf3werwerew[j].Tag != null && window.sfsf3werwerew[j].Tag.ToString() == id)
                            {
                                window.sfsf3werwerew[j].IsWorkingOnBackgroundUI = false;
                                window.sfsf3werwerew[j].Tag = null;
                                break;
                            }
                        }
                    }

                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Contains(id))
                    {
                        // Removing the id lets a later constructor or Redo process this library
                        // again.
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asnmnjhj388d78fs8384sdf3.Remove(id);
                    }
                    #endregion Index

                    BookData.drfreew lib = UndoLibs[k];
                    // This reverses the true that the constructor and Redo set on h45324ewdfsd.
                    lib.h45324ewdfsd = false;

                    List<string> lstTemp = new List<string>();
                    lstTemp = lib.fdgdfgfdgfd();
                    if (lstTemp != null && lstTemp.Count > 0)
                    {
                        snapshotLst.AddRange(lstTemp);
                    }

                    List<RemoveFileInfo> lstItems = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s;
                    // Walks backwards and removes every queued RemoveFileInfo with this id,
                    // whatever its type. Any directory, file or search entries still in the list
                    // are withdrawn.
                    for (int j = lstItems.Count - 1; j >= 0; j--)
                    {
                        if (lstItems[j].ID == lib.dsfsfsdf)
                        {
                            lstItems.RemoveAt(j);
                        }
                    }
                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Contains(id))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdfjoewoowoow.Remove(id);
                    }
                    if (SearchControl.MyNoteSearcher.DeletedLibIDs.Contains(id))
                    {
                        SearchControl.MyNoteSearcher.DeletedLibIDs.Remove(id);
                    }

                    // These three calls run on the library before it is added back to allLibs.
                    lib.rte4rtertre();
                    lib.fdgdf4xfgddf();
                    lib.gjhfdg4dfgfd4ew();

                    // The library is added back first, then made current, then dsfaszxcv232dsd
                    // runs. This mirrors Redo's order of removing and then calling
                    // dsfaszxcv232dsd.
                    allLibs.sdf23sdf43232ds(lib);
                    // The restored library becomes the current one. After several restores, the
                    // last one handled, which is the last in UndoLibs, stays current.
                    allLibs.sdfsdf32343232sdf32 = lib.dsfsfsdf;
                    allLibs.dsfaszxcv232dsd();

                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl != null)
                    {

                        Interface.LeftTopTab.LeftTopTabControl topTab = (Application.Current.MainWindow as mainWindow).MyLeftTopTabControl;
                        // The saved index is clamped to the current tab count. With 3 tabs, a
                        // saved index of 5 becomes 3, which appends the tab, and a negative index
                        // becomes 0.
                        pos = Math.Max(0, Math.Min(pos, topTab.Items.Count));

                        topTab.WorkingOnData = true;
                        topTab.AddNewLib(lib, pos);
                        topTab.WorkingOnData = false;
                    }
                }

                // id is set again only inside this check. If the chain is missing, id keeps the
                // last restored library's id, which the loop above also made current.
                mostSinceText = null;
                if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                {
                    allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    id = allLibs.sdfsdf32343232sdf32;
                    mostSinceText = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;

                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                        popularityText = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;

                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                        {
                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.dfgshgddfgd();
                            ieeeText = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                            {
                                ieeeCount = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                            }
                        }
                    }
                }

                // The same refresh as in Redo, now run with the values from the restored state.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(id, mostSinceText, popularityText, ieeeText, ieeeCount);
                    (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = ieeeText;

                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }

                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                    }

                    try
                    {
                        if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                        }

                        if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                        }
                    }
                    catch { }
                }

                // The snapshots collected from the restored libraries are reinstalled once the
                // panels are refreshed.
                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(snapshotLst);
                }
            }

            // As in Redo, this runs at the end of every path that gets past the command-stack
            // check, except after the early return inside the main block.
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
        }

        #endregion Undo

        /// <summary>
        /// Set by Redo to the tab index of the last library it removed. It is 0 until then.
        /// </summary>
        public int PosInt = 0;
        /// <summary>
        /// The libraries this command removes and restores, in the order given to the constructor.
        /// Redo replaces entries with the instances found in allLibs and stores each one's tab
        /// index in sdfs454325fgf.
        /// </summary>
        private List<BookData.drfreew> UndoLibs = new List<BookData.drfreew>();

    }
}
