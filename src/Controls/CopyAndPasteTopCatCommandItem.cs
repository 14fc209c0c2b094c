/*
 * Undoes and redoes a paste of items into one library entry, moving the affected fds43r45342dd
 * objects between that entry and a private redo list. Undo finds the library entry whose dsfsfsdf
 * equals the first key in IDList and detaches each listed item. For each item it queues file and
 * search removals on the shared static jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks state, removes
 * its tab and snapshots, and keeps the object in RedoTopCats. Redo reads RedoTopCats back,
 * restores snapshots, withdraws every pending removal and queued index task for each ID, then
 * reattaches the object and reinserts its tab at PosInt. Both end by rebuilding the current
 * selection from allLibs, refreshing the main window's controls and calling the static
 * sfajk3j249ifsokk3jkd9fisfs, and Redo only finds items to restore after an Undo has filled
 * RedoTopCats.
 */
using Lucene.Net.Documents;
using SyleVia.BookData;
using SyleVia.Tab.Right;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using SyleVia.Tab.Left;
using SyleVia.Resources.Languages;
using System.Windows;

namespace SyleVia.Controls
{
    /// <summary>
    /// Command-stack entry for one paste. The state carried between calls lives in IDList,
    /// RedoTopCats and PosInt, so the same instance must receive the Undo before its Redo.
    /// </summary>
    public class CopyAndPasteTopCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Each inner list of lst describes one pasted item: element 0 is the library key and
        /// element 1 the item ID. Only lst[0][0] is used as the key, so every item is looked up in
        /// that one library entry, and each inner list needs at least two elements.
        /// </summary>
        public CopyAndPasteTopCatCommandItem(FileCommandStack commandStack, List<List<String>> lst) : base(commandStack)
        {
            // The reference is stored, not a copy, so later changes the caller makes to the list
            // are seen by Undo and Redo.
            IDList = lst;
            // Both hints come from the localized resource strings for pasting a file.
            RedoHint = SyleVia.Resources.Languages.Strings.RedoPasteFile;
            UndoHint = SyleVia.Resources.Languages.Strings.UndoPasteFile;
        }


        /// <summary>
        /// Always returns false, so no newer command is folded into this one.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }
        /// <summary>
        /// The outer index runs over pasted items; the constructor comment gives the layout of each
        /// inner list.
        /// </summary>
        private List<List<String>> IDList;
        /// <summary>
        /// Undo fills this with the detached objects and Redo drains it as each one is reattached.
        /// An ID appears here at most once, because Undo drops older entries with the same ID
        /// before adding.
        /// </summary>
        List<SyleVia.BookData.fds43r45342dd> RedoTopCats = new List<SyleVia.BookData.fds43r45342dd>();

        /// <summary>
        /// Holds the tab index of the most recent removal in Undo. Redo inserts every restored item
        /// at this one position, so with several IDs only the last removal's index survives.
        /// </summary>
        public int PosInt = 0;
        /// <summary>
        /// Returns at once without a command stack. If the main window is not mainWindow, allLibs
        /// is null or IDList is empty, it skips straight to the final static call; if the key,
        /// library or controls are null it returns without making that call.
        /// </summary>
        public override void Undo()
        {
            if (this._commandStack == null) return;

            // These locals are reused: first per item during removal, then for the new selection
            // passed to dfsdfrwerwe.
            String key = null;
            String Index3ID = null;
            String Index2Title = null;
            String Index1Title = null;
            // Gathers snapshot IDs from all removed items so that RemoveSnapshot runs once, after
            // the loop.
            List<string> SnapshotIds = new List<string>();


            // Stays 0 unless every link of the selection chain down to sdfgfds54fggdfgdfg454fgf is
            // non-null.
            int IndexPageNum = 0;

            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null
                && IDList.Count > 0)
            {
                adsdsae21q323 LeftLib = (Application.Current.MainWindow as mainWindow).allLibs;
                // Only the first inner list supplies the key.
                key = IDList[0][0];
                fdserwezdsfe theStrongControl = (Application.Current.MainWindow as mainWindow).allControls;

                if (key == null || LeftLib == null || theStrongControl == null)
                {
                    return;
                }

                if (key != null)
                {
                    // Linear search for the library entry whose dsfsfsdf matches the key; the
                    // break at the end stops after the first match.
                    for (int i = 0; i < LeftLib.sdfer3wer.Count; i++)
                    {
                        if (LeftLib.sdfer3wer[i].dsfsfsdf == key)
                        {

                            // kjfgh34fgdhhgf runs only when sdfsdfsd is false, and it runs before
                            // the entry's sdf34e23fds list is searched.
                            if (!LeftLib.sdfer3wer[i].sdfsdfsd)
                            {
                                LeftLib.sdfer3wer[i].kjfgh34fgdhhgf();
                            }

                            // After the loop, sdfsdf32343232sdf32 is read back as the key handed
                            // to dfsdfrwerwe.
                            LeftLib.sdfsdf32343232sdf32 = key;
                            LeftLib.dsfaszxcv232dsd();

                            for (int j = 0; j < IDList.Count; j++)
                            {
                                // Items are handled one by one; an ID with no match in sdf34e23fds
                                // is skipped silently.
                                Index3ID = IDList[j][1];

                                for (int k = 0; k < LeftLib.sdfer3wer[i].sdf34e23fds.Count; k++)
                                {
                                    if (LeftLib.sdfer3wer[i].sdf34e23fds[k].adfs234dfsdfd == Index3ID)
                                    {
                                        // Snapshot IDs are read before gfhfg67546ghth4 and the
                                        // other calls below change the item.
                                        List<String> topCatSnapshotIds = LeftLib.sdfer3wer[i].sdf34e23fds[k].dghgfd5677876hjhg44545655();
                                        if (topCatSnapshotIds != null && topCatSnapshotIds.Count > 0)
                                        {
                                            SnapshotIds.AddRange(topCatSnapshotIds);
                                        }


                                        //删除壳术语物理文件
                                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                        {
                                            // Frees the first control in dfgdf345435 tagged with
                                            // this ID by clearing IsWorkingOnBackgroundUI and its
                                            // tag, so it no longer refers to the item.
                                            for (int ix = 0; ix < theStrongControl.dfgdf345435.Count; ix++)
                                            {
                                                if (theStrongControl.dfgdf345435[ix].Tag != null && theStrongControl.dfgdf345435[ix].Tag.ToString() == Index3ID)
                                                {
                                                    theStrongControl.dfgdf345435[ix].IsWorkingOnBackgroundUI = false;
                                                    theStrongControl.dfgdf345435[ix].Tag = null;
                                                    break;
                                                }
                                            }
                                        }

                                        // The object is not discarded: it gets three flags set and
                                        // a call to gfhfg67546ghth4, and it is later stored in
                                        // RedoTopCats.
                                        SyleVia.BookData.fds43r45342dd removedTopCat = LeftLib.sdfer3wer[i].sdf34e23fds[k];
                                        removedTopCat.asdf32fgdsfgfd = true;
                                        removedTopCat.sdfa32423bvcb43 = false;
                                        removedTopCat.dsfsd32423cxvcx342 = false;
                                        removedTopCat.gfhfg67546ghth4();


                                        //再添加到没有加载的壳术语id集合
                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(Index3ID))
                                        {
                                            // The ID goes into the static
                                            // jsdfkjik93984329sfdj3fdsd list, and Redo takes it
                                            // out again.
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Add(Index3ID);
                                        }
                                        // The path is built from mcmnjernj3948dfjisjdkjj3s3d, then
                                        // sdafsad243523dfdfs, then sdfsd324dvcv3; for example, a
                                        // base B with values S and F gives B\S\F on Windows.
                                        String filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                        filePath = Path.Combine(filePath, removedTopCat.sdafsad243523dfdfs);
                                        filePath = Path.Combine(filePath, removedTopCat.sdfsd324dvcv3);
                                        // Every queued RemoveFileInfo carries the item ID, which
                                        // is what Redo matches to withdraw all of them together.
                                        // TimeTick records when the entry was queued.
                                        RemoveFileInfo TopCatXmlFile = new RemoveFileInfo();
                                        TopCatXmlFile.filename = filePath;
                                        TopCatXmlFile.ID = Index3ID;
                                        TopCatXmlFile.fileType = RemoveFileInfo.RemoveFileType.TopCat;
                                        TopCatXmlFile.TimeTick = System.DateTime.Now.Ticks;
                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(TopCatXmlFile))
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(TopCatXmlFile);
                                        }

                                        // Second entry: a file named after the item ID plus .xml
                                        // under asdfsajk3jkjisjdfij3jkjskdfs and
                                        // sdafsad243523dfdfs; an ID abc gives a path ending in
                                        // abc.xml.
                                        filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                        filePath = Path.Combine(filePath, removedTopCat.sdafsad243523dfdfs);
                                        filePath = Path.Combine(filePath, removedTopCat.adfs234dfsdfd + ".xml");
                                        RemoveFileInfo IndexXmlFile = new RemoveFileInfo();
                                        IndexXmlFile.filename = filePath;
                                        IndexXmlFile.ID = Index3ID;
                                        IndexXmlFile.fileType = RemoveFileInfo.RemoveFileType.File;
                                        IndexXmlFile.TimeTick = System.DateTime.Now.Ticks;
                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(IndexXmlFile))
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(IndexXmlFile);
                                        }


                                        // Third entry: the same base path with the bare ID as the
                                        // last part, queued with type Directory.
                                        filePath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                        filePath = Path.Combine(filePath, removedTopCat.sdafsad243523dfdfs);
                                        filePath = Path.Combine(filePath, removedTopCat.adfs234dfsdfd);
                                        RemoveFileInfo IndexFolder = new RemoveFileInfo();
                                        IndexFolder.filename = filePath;
                                        IndexFolder.ID = Index3ID;
                                        IndexFolder.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                        IndexFolder.TimeTick = System.DateTime.Now.Ticks;
                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(IndexFolder))
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(IndexFolder);
                                        }

                                        // The two search entries have no file name and are
                                        // identified only by ID and type.
                                        RemoveFileInfo IndexSearch = new RemoveFileInfo();
                                        IndexSearch.filename = null;
                                        IndexSearch.ID = Index3ID;
                                        IndexSearch.fileType = RemoveFileInfo.RemoveFileType.SearchTopCat;
                                        IndexSearch.TimeTick = System.DateTime.Now.Ticks;
                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(IndexSearch))
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(IndexSearch);
                                        }

                                        // Also records the ID in asdfjiskjk3ijsdfs.sdfsdferwe,
                                        // which Redo reverses.
                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(Index3ID))
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Add(Index3ID);
                                        }

                                        RemoveFileInfo IndexNoteSearch = new RemoveFileInfo();
                                        IndexNoteSearch.filename = null;
                                        IndexNoteSearch.ID = Index3ID;
                                        IndexNoteSearch.fileType = RemoveFileInfo.RemoveFileType.SearchNoteTopCat;
                                        IndexNoteSearch.TimeTick = System.DateTime.Now.Ticks;
                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(IndexNoteSearch))
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(IndexNoteSearch);
                                        }

                                        // Adds the ID to the note searcher's DeletedTopCatIDs,
                                        // which Redo reverses.
                                        if (!SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(Index3ID))
                                        {
                                            SearchControl.MyNoteSearcher.DeletedTopCatIDs.Add(Index3ID);
                                        }

                                        // The shared DispatcherTimer is created only while the
                                        // field is null, with a 5 second interval and the
                                        // skjkksdjfiiiii399dsf8934sdf handler. Later Undos only
                                        // re-enable and start it when it is stopped, so the
                                        // handler is attached just once.
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                        }
                                        else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                        }

                                        // Walks backwards so that RemoveAt does not shift entries
                                        // not yet checked. Any older stored object with this ID is
                                        // dropped before the current one is kept.
                                        for (int ix = RedoTopCats.Count - 1; ix >= 0; ix--)
                                        {
                                            if (RedoTopCats[ix].adfs234dfsdfd == Index3ID)
                                            {
                                                RedoTopCats.RemoveAt(ix);
                                            }
                                        }

                                        // This is the same object as removedTopCat; sfgd43gh565j54
                                        // is called on it before it is stored for Redo.
                                        SyleVia.BookData.fds43r45342dd redoTopCat = LeftLib.sdfer3wer[i].sdf34e23fds[k];
                                        redoTopCat.sfgd43gh565j54();
                                        if (!RedoTopCats.Contains(redoTopCat))
                                        {
                                            RedoTopCats.Add(redoTopCat);
                                        }


                                        //跟新ui
                                        LeftLib.sdfer3wer[i].dsfsdf32fhfdg(Index3ID);
                                        // Called once per removed item, after dsfsdf32fhfdg has
                                        // received the ID.
                                        LeftLib.sdfer3wer[i].rte4rtertre();


                                        //删除标签栏
                                        if (!(Application.Current.MainWindow is mainWindow) || (Application.Current.MainWindow as mainWindow).allControls == null)
                                        {
                                            // Without the main window's controls, the tab step is
                                            // skipped and the loop moves on to the next ID.
                                            break;
                                        }

                                        // Finds the LeftTabControl tagged with the library key,
                                        // then the tab inside it tagged with the item ID.
                                        for (int ix = 0; ix < (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew.Count; ix++)
                                        {
                                            if ((Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[ix].Tag != null &&
                                                (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[ix].Tag.ToString() == key)
                                            {
                                                LeftTabControl LeftTabControl1 = (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[ix];

                                                for (int iy = 0; iy < LeftTabControl1.Items.Count; iy++)
                                                {
                                                    if (LeftTabControl1.Items[iy] is LeftTabItem &&
                                                        (LeftTabControl1.Items[iy] as LeftTabItem).Tag != null &&
                                                        (LeftTabControl1.Items[iy] as LeftTabItem).Tag.ToString() == Index3ID)
                                                    {
                                                        // The index is saved before RemoveAt so that Redo
                                                        // can put the tab back in the same place.
                                                        PosInt = iy;
                                                        LeftTabControl1.Items.RemoveAt(iy);
                                                        break;
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                        // Stops after the first item with this ID; further items
                                        // with the same ID in sdf34e23fds are not touched.
                                        break;
                                    }
                                }
                            }

                            // Only the first library entry with the key is processed.
                            break;
                        }
                    }
                }


                // All collected snapshot IDs are removed in one call, even when the list is empty.
                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(SnapshotIds);
                }

                // Rebuilds the selection from allLibs. It reads the key, then y4543dsfs3432dfd,
                // adf4ygfgh54fg, fdsg435hjghf56fgf and a page number down the dsfoo32ro32o90s3
                // chain, taking each level only when its parent is non-null.
                key = LeftLib.sdfsdf32343232sdf32;
                // If dsfoo32ro32o90s3 is null, Index1Title keeps the last item ID processed above
                // and Index3ID ends up null.
                Index1Title = Index3ID;
                Index3ID = null;
                if (LeftLib.dsfoo32ro32o90s3 != null)
                {
                    Index1Title = LeftLib.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                    if (LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        Index2Title = LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        if (LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                        {
                            Index3ID = LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                            if (LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                            {
                                IndexPageNum = LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                            }
                        }
                    }
                }

                
                // Passes the rebuilt selection to allControls and stores Index3ID in fgdf8567546;
                // a null Index3ID is passed on unchanged.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(key, Index1Title, Index2Title, Index3ID, IndexPageNum);
                    (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = Index3ID;
                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                    }
                    // Any exception thrown while clearing the search control or calling the two
                    // dsfwsdrfr3432 methods is swallowed, so this refresh cannot abort the
                    // command.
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
            }

            // Static call made at the end of every Undo that gets past the early returns.
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
        }

        /// <summary>
        /// Reverses Undo for each ID that has a stored object in RedoTopCats and skips the rest.
        /// With no prior Undo, no item is restored; only the library lookup, the selection refresh
        /// and the final static call happen.
        /// </summary>
        public override void Redo()
        {
            if (this._commandStack == null) return;

            String key = null;
            String Index3ID = null;
            String Index2Title = null;
            String Index1Title = null;

            int IndexPageNum = 0;

            // Kept for the background-control loop further down. The condition below additionally
            // requires allControls, allLibs and a non-empty IDList.
            fdserwezdsfe theStrongControl = (Application.Current.MainWindow as mainWindow).allControls;
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null
                && (Application.Current.MainWindow as mainWindow).allLibs != null
                && IDList.Count > 0)
            {
                adsdsae21q323 LeftLib = (Application.Current.MainWindow as mainWindow).allLibs;
                key = IDList[0][0];
                if (key != null)
                {
                    // Snapshots of all matching stored objects are gathered first and restored in
                    // one CopySnapshot call, before the library is touched.
                    List<SyleVia.BookData.dfsdfderew> GoRedoItemList = new List<dfsdfderew>();
                    for (int j = 0; j < IDList.Count; j++)
                    {
                        Index3ID = IDList[j][1];
                        // Every stored object with this ID contributes, though Undo keeps at most
                        // one per ID.
                        for (int i = 0; i < RedoTopCats.Count; i++)
                        {
                            if (RedoTopCats[i].adfs234dfsdfd == Index3ID)
                            {
                                List<SyleVia.BookData.dfsdfderew> topCatSnapshots = RedoTopCats[i].fgh5465967hhj445();
                                if (topCatSnapshots != null && topCatSnapshots.Count > 0)
                                {
                                    GoRedoItemList.AddRange(topCatSnapshots);
                                }
                            }
                        }
                    }
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(GoRedoItemList);
                    }

                    // Uses the same lookup as Undo: the first library entry whose dsfsfsdf equals
                    // the key, loaded through kjfgh34fgdhhgf when sdfsdfsd is false.
                    for (int i = 0; i < LeftLib.sdfer3wer.Count; i++)
                    {
                        if (LeftLib.sdfer3wer[i].dsfsfsdf == key)
                        {

                            if (!LeftLib.sdfer3wer[i].sdfsdfsd)
                            {
                                LeftLib.sdfer3wer[i].kjfgh34fgdhhgf();
                            }

                            LeftLib.sdfsdf32343232sdf32 = key;
                            LeftLib.dsfaszxcv232dsd();

                            for (int j = 0; j < IDList.Count; j++)
                            {
                                Index3ID = IDList[j][1];
                                // Walks backwards because the match is taken out with RemoveAt(k)
                                // below; k is also the index compared with 0 further down.
                                for (int k = RedoTopCats.Count - 1; k >= 0; k--)
                                {
                                    if (RedoTopCats[k].adfs234dfsdfd == Index3ID)
                                    {

                                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                        {
                                            // Clears the tag and IsWorkingOnBackgroundUI of the
                                            // first dfgdf345435 control bound to this ID, as Undo
                                            // does.
                                            for (int ix = 0; ix < theStrongControl.dfgdf345435.Count; ix++)
                                            {
                                                if (theStrongControl.dfgdf345435[ix].Tag != null && theStrongControl.dfgdf345435[ix].Tag.ToString() == Index3ID)
                                                {
                                                    theStrongControl.dfgdf345435[ix].IsWorkingOnBackgroundUI = false;
                                                    theStrongControl.dfgdf345435[ix].Tag = null;
                                                    break;
                                                }
                                            }
                                        }

                                        // Takes the ID out of the list that Undo added it to.
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(Index3ID))
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Remove(Index3ID);
                                        }

                                        // The stored object is reused, not rebuilt; asdf32fgdsfgfd
                                        // goes back to false after Undo set it to true.
                                        SyleVia.BookData.fds43r45342dd GoRedoTopBook = RedoTopCats[k];
                                        GoRedoTopBook.asdf32fgdsfgfd = false;
                                        RedoTopCats.RemoveAt(k);

                                        //删除文件删除list的东西
                                        for (int ix = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; ix >= 0; ix--)
                                        {
                                            // Removes every pending RemoveFileInfo with this ID,
                                            // which covers all five entries Undo queued, whatever
                                            // their type; walking backwards keeps the unvisited
                                            // indexes stable.
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[ix].ID == GoRedoTopBook.adfs234dfsdfd)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(ix);
                                            }
                                        }

                                        // Reverses the two search-related ID registrations that
                                        // Undo made.
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(Index3ID))
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Remove(Index3ID);
                                        }
                                        if (SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(Index3ID))
                                        {
                                            SearchControl.MyNoteSearcher.DeletedTopCatIDs.Remove(Index3ID);
                                        }

                                        // Holds the lock on jjjjds8iu3984u38dsjhfujhj34ud while
                                        // dropping every sdfasjij3i4jijsdikfjij34wsdfd entry whose
                                        // ghjntytyertre equals this ID.
                                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                        {
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                            {
                                                for (int ix = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; ix >= 0; ix--)
                                                {
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[ix].ghjntytyertre == Index3ID)
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(ix);
                                                    }
                                                }
                                            }
                                        }
                                        // Does the same under a second lock for
                                        // sdfjj3ijijskdfjikji3j4isfjkj343dfd, matching through
                                        // each entry's indexBook.
                                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                        {
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                            {
                                                for (int ix = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; ix >= 0; ix--)
                                                {
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[ix].indexBook.ghjntytyertre == Index3ID)
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(ix);
                                                    }
                                                }
                                            }
                                        }

                                        // Under AddOrRemoveTaskLock, removes queued tasks of type
                                        // Index whose BookToken.indexBook has this ID. Tasks of
                                        // other types, or with a null token or book, are kept.
                                        lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                        {
                                            if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                            {
                                                for (int ix = mdsiowoeroriee.TaskList.Count - 1; ix >= 0; ix--)
                                                {
                                                    if (mdsiowoeroriee.TaskList[ix].IndexTaskType == IndexTask.TaskType.Index &&
                                                        mdsiowoeroriee.TaskList[ix].BookToken != null && mdsiowoeroriee.TaskList[ix].BookToken.indexBook != null
                                                        && mdsiowoeroriee.TaskList[ix].BookToken.indexBook.ghjntytyertre == Index3ID)
                                                    {
                                                        mdsiowoeroriee.TaskList.RemoveAt(ix);
                                                    }
                                                }
                                            }
                                        }

                                        // Reattaches the object to the library entry through
                                        // j56453srted, before ghgfhgf554fgfd(false) and the three
                                        // calls that follow.
                                        LeftLib.sdfer3wer[i].j56453srted(GoRedoTopBook);
                                        GoRedoTopBook.ghgfhgf554fgfd(false);
                                        // k is the object's former index in RedoTopCats, so only
                                        // an object that sat first there sets the entry's
                                        // y4543dsfs3432dfd to its ID.
                                        if (k == 0)
                                        {
                                            LeftLib.sdfer3wer[i].y4543dsfs3432dfd = GoRedoTopBook.adfs234dfsdfd;
                                        }
                                        GoRedoTopBook.sfgd43gh565j54();
                                        GoRedoTopBook.gfhd9j564fg59776f3();
                                        GoRedoTopBook.fhfg546hggfh5654gfg();
                                        LeftLib.sdfer3wer[i].rte4rtertre();
                                        // Without the main window's controls, no tab is re-added
                                        // and the loop moves on to the next ID.
                                        if (!(Application.Current.MainWindow is mainWindow) || (Application.Current.MainWindow as mainWindow).allControls == null)
                                        {
                                            break;
                                        }
                                        // Reinserts the tab through AddNewItem on the control
                                        // tagged with the key, at the PosInt saved by Undo; with
                                        // several IDs they all go to that one position.
                                        for (int ix = 0; ix < (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew.Count; ix++)
                                        {
                                            if ((Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[ix].Tag != null &&
                                                (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[ix].Tag.ToString() == key)
                                            {
                                                (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[ix].AddNewItem(GoRedoTopBook, PosInt);
                                                break;
                                            }
                                        }
                                        // Only one stored object per ID is restored.
                                        break;
                                    }
                                }
                            }

                            // Only the first matching library entry is processed.
                            break;
                        }
                    }
                }
                // Rebuilds the selection from allLibs with the same null-guarded chain used in
                // Undo.
                key = LeftLib.sdfsdf32343232sdf32;
                Index1Title = Index3ID;
                Index3ID = null;
                if (LeftLib.dsfoo32ro32o90s3 != null)
                {
                    Index1Title = LeftLib.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                    if (LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        Index2Title = LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                        if (LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                        {
                            Index3ID = LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                            if (LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                            {
                                IndexPageNum = LeftLib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                            }
                        }
                    }
                }

                // Passes the selection to allControls and refreshes snapshots, search and
                // dsfwsdrfr3432 in the same order as Undo.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                {
                    (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(key, Index1Title, Index2Title, Index3ID, IndexPageNum);
                    (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = Index3ID;
                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                    }
                    // Exceptions from the search and dsfwsdrfr3432 refresh are swallowed here too.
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
            }

            // Static call at the end of every Redo that passes the command-stack check, including
            // when allLibs is null or IDList is empty.
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
        }


    }

}
