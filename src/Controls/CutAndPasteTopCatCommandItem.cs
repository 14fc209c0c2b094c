/*
 * Implements an undoable command that takes one list of fds43r45342dd items out of the library
 * entry whose dsfsfsdf matches their sdfsd32432ffd, and adds a second list into the entry matching
 * its own first item. The constructor copies both lists, marks the cut items at once and drops
 * their snapshot keys. Redo first takes each cut item out of its entry and tab strip and queues
 * its files and search data for removal. It then re-adds each paste item, cancels pending removals
 * and index work for it, inserts its tab at a clamped index and refreshes the views. Undo reverses
 * each list, reading the tab indices Redo wrote into sdfsdf32432 and writing new ones for the next
 * Redo. Much of the shared state lives in static members of
 * jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks, mdsiowoeroriee and SearchControl.MyNoteSearcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.IO;
using SyleVia.BookData;
using SyleVia.Tab;
using SyleVia.Tab.Left;
using Lucene.Net;
using SyleVia.Tab.Right;

namespace SyleVia.Controls
{
    /// <summary>
    /// Each instance owns its own copies of the two lists it was built from. Redo and Undo replace
    /// list entries in place with the live instances they find in the library model, so every later
    /// call works on those objects and on the tab indices stored on them.
    /// </summary>
    public class CutAndPasteTopCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Written by Redo and Undo with the tab index of each item they remove or insert, so after
        /// a call it holds the value for whichever item was handled last. It is only written when
        /// the matching tab control is found.
        /// </summary>
        public int PosInt;
        /// <summary>
        /// Items to cut, in the caller's order. Redo swaps each entry for the matching live
        /// instance from the library entry and writes onto it, in sdfsdf32432, the tab index it
        /// removed the item from; Undo reads that index back.
        /// </summary>
        private List<fds43r45342dd> UndoTobeCutTopCats = new List<fds43r45342dd>();
        /// <summary>
        /// Items to paste. Undo swaps each entry for the live instance it finds in the library and
        /// saves the removed tab index in sdfsdf32432, so the next Redo re-adds that same object
        /// near where it was.
        /// </summary>
        private List<fds43r45342dd> UndoTobePasteTopCats = new List<fds43r45342dd>();

        /// <summary>
        /// Builds the command and applies the cut side's marking right away: each cut item not yet
        /// in the marked set gets the same three marking steps Redo's cut phase uses, and all of
        /// the cut items' snapshot keys are dropped from mySnapShots.
        /// </summary>
        public CutAndPasteTopCatCommandItem(FileCommandStack commandStack, List<fds43r45342dd> ToBePasteTopCats, List<fds43r45342dd> ToBeCutTopCats)
            : base(commandStack)
        {

            // New lists are made, so later changes to the caller's lists do not change what this
            // command redoes or undoes; the items themselves are still the caller's objects.
            UndoTobeCutTopCats = new List<fds43r45342dd>(ToBeCutTopCats);
            UndoTobePasteTopCats = new List<fds43r45342dd>(ToBePasteTopCats);
            RedoHint = Resources.Languages.Strings.RedoFileCutPaste;
            UndoHint = Resources.Languages.Strings.UndoFileCutPaste;


            // Gathers the snapshot keys of every cut item so they can be dropped from mySnapShots
            // in a single call after the loop.
            List<string> SnapShotRemovedKeys = new List<string>();
            for (int i = 0; i < ToBeCutTopCats.Count; i++)
            {
                // The returned list may be null or empty; both are skipped.
                List<string> curSnapshotKeys = ToBeCutTopCats[i].dghgfd5677876hjhg44545655();
                if (curSnapshotKeys != null && curSnapshotKeys.Count > 0)
                {
                    SnapShotRemovedKeys.AddRange(curSnapshotKeys);
                }


                // Items with a null ID, or whose ID is already in the static set
                // jsdfkjik93984329sfdj3fdsd, are not marked again. This keeps each ID in the set
                // only once, even when the same item is cut by several commands.
                if (ToBeCutTopCats[i].adfs234dfsdfd != null && !jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(ToBeCutTopCats[i].adfs234dfsdfd))
                {
                    // The three marking steps, followed by recording the ID in the set that guards
                    // them.
                    ToBeCutTopCats[i].gfhfg67546ghth4();
                    ToBeCutTopCats[i].asdf32fgdsfgfd = true;
                    ToBeCutTopCats[i].sfgsdf435438656gh435();
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Add(ToBeCutTopCats[i].adfs234dfsdfd);
                }
            }
            // Skipped when no keys were gathered. Keys from all cut items go to RemoveSnapshot
            // together.
            if (SnapShotRemovedKeys.Count > 0 && (Application.Current.MainWindow as mainWindow).mySnapShots != null)
            {
                (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(SnapShotRemovedKeys);
            }
        }

        /// <summary>
        /// Merging is not supported.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {

            // Returns false for any other command, so this one never absorbs a later step.
            return false;
        }
        /// <summary>
        /// Runs the cut phase, then the paste phase, then the static sfajk3j249ifsokk3jkd9fisfs
        /// call. Each phase only does work when the main window is a mainWindow with its models
        /// loaded and its list is non-empty; an empty list just skips that phase.
        /// </summary>
        public override void Redo()
        {
            // Without a command stack the call does nothing at all.
            if (_commandStack != null)
            {
                // These locals are shared by both phases. They are reset before the paste phase
                // and end up holding the values handed to dfsdfrwerwe.
                string LibID = null;
                string InnerBookID = null;
                string TempDefaultTradName;
                int CurrentPageNum = 0;

                fdserwezdsfe CurControlsModel;

                // Snapshot keys of every cut item, removed from mySnapShots in one call after the
                // cut loop.
                List<string> RemovedSplits = new List<string>();

                // The cut phase needs the library model and at least one cut item.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoTobeCutTopCats.Count > 0)
                {
                    adsdsae21q323 LibModel = (Application.Current.MainWindow as mainWindow).allLibs;
                    // The library is taken from the first cut item only. A cut item whose ID is
                    // not found in that entry's sdf34e23fds is skipped by the search below and
                    // left in place.
                    LibID = UndoTobeCutTopCats[0].sdfsd32432ffd;
                    CurControlsModel = (Application.Current.MainWindow as  mainWindow).allControls;
                    // Returning here leaves Redo entirely, so the paste phase and the final
                    // sfajk3j249ifsokk3jkd9fisfs call do not run either.
                    if (LibID == null || CurControlsModel == null)
                    {
                        return;
                    }

                    if (LibID != null)
                    {
                        // Linear search for the entry whose dsfsfsdf equals LibID; the break at
                        // the end means only the first match is used.
                        for (int i = 0; i < LibModel.sdfer3wer.Count; i++)
                        {
                            if (LibModel.sdfer3wer[i].dsfsfsdf == LibID)
                            {
                                // When sdfsdfsd is false, kjfgh34fgdhhgf is called before the
                                // entry's sdf34e23fds list is searched below.
                                if (!LibModel.sdfer3wer[i].sdfsdfsd)
                                {
                                    LibModel.sdfer3wer[i].kjfgh34fgdhhgf();
                                }


                                // Runs from the last cut item to the first, and Undo reinserts in
                                // the opposite order, which restores the strip. With items at tab
                                // indices 2 and 4 listed in that order, Redo removes index 4
                                // (records 4) and then index 2 (records 2); Undo inserts at 2 and
                                // then at 4, giving back the original layout.
                                for (int j = UndoTobeCutTopCats.Count - 1; j >= 0; j--)
                                {
                                    InnerBookID = UndoTobeCutTopCats[j].adfs234dfsdfd;
                                    // Finds the live instance by ID; the stored cut item may be a
                                    // different object with the same ID.
                                    for (int k = 0; k < LibModel.sdfer3wer[i].sdf34e23fds.Count;k++ )
                                    {
                                        if (LibModel.sdfer3wer[i].sdf34e23fds[k].adfs234dfsdfd == InnerBookID)
                                        {
                                            // fghfgh443rfgrnuy56tgh is called only when
                                            // hb4523dsdfds is false.
                                            if (!LibModel.sdfer3wer[i].sdf34e23fds[k].hb4523dsdfds)
                                            {
                                                LibModel.sdfer3wer[i].sdf34e23fds[k].fghfgh443rfgrnuy56tgh();
                                            }

                                            

                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                // Releases the first control in dfgdf345435 whose
                                                // Tag matches the ID: IsWorkingOnBackgroundUI is
                                                // cleared and the Tag set to null, so that control
                                                // no longer matches this item.
                                                for (int b = 0; b < CurControlsModel.dfgdf345435.Count; b++)
                                                {
                                                    if (CurControlsModel.dfgdf345435[b].Tag != null && CurControlsModel.dfgdf345435[b].Tag.ToString() == InnerBookID)
                                                    {
                                                        CurControlsModel.dfgdf345435[b].IsWorkingOnBackgroundUI = false;
                                                        CurControlsModel.dfgdf345435[b].Tag = null;
                                                        break;
                                                    }
                                                }
                                            }


                                            // Drops every queued RemoveFileInfo for this ID before
                                            // the new ones are queued below, so entries from an
                                            // earlier Redo or Undo do not pile up. The loop runs
                                            // backwards so RemoveAt does not shift entries still
                                            // to be checked.
                                            for (int b = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; b >= 0; b--)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[b].ID == InnerBookID)
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(b);
                                                }
                                            }

                                            
                                            // From here on the live instance from the library is
                                            // used, not the stored cut item.
                                            var BookModel = LibModel.sdfer3wer[i].sdf34e23fds[k];
                                            
                                            List<string> curRemovedSplits = new List<string>();
                                            // Keys are read before the item is marked below; they
                                            // are removed from mySnapShots after the loop.
                                            curRemovedSplits = BookModel.dghgfd5677876hjhg44545655();
                                            if (curRemovedSplits != null && curRemovedSplits.Count > 0)
                                            {
                                                RemovedSplits.AddRange(curRemovedSplits);
                                            }


                                            // Marks the live item with the same three steps the
                                            // constructor uses.
                                            BookModel.asdf32fgdsfgfd = true;
                                            BookModel.gfhfg67546ghth4();

                                            BookModel.sfgsdf435438656gh435();

                                            // Stores the live instance in the cut list, so Undo
                                            // re-adds this exact object and reads back the tab
                                            // index written onto it further down.
                                            UndoTobeCutTopCats[j] = BookModel;

                                            



                                            // Guarded so the ID stays in the set only once, even
                                            // though the constructor may already have added it.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(InnerBookID))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Add(InnerBookID);
                                            }


                                            // Queues the directory mcmnjernj3948dfjisjdkjj3s3d /
                                            // sdafsad243523dfdfs / sdfsd324dvcv3 for this ID.
                                            // Nothing is deleted here; Undo drops every queued
                                            // entry for this ID. Path.Combine throws if either
                                            // part is null.
                                            string pathstring = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                            pathstring = System.IO.Path.Combine(pathstring, BookModel.sdafsad243523dfdfs);
                                            pathstring = System.IO.Path.Combine(pathstring, BookModel.sdfsd324dvcv3);
                                            RemoveFileInfo removeSplitDir = new RemoveFileInfo();
                                            removeSplitDir.filename = pathstring;
                                            removeSplitDir.ID = InnerBookID;
                                            removeSplitDir.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                            // Every queued entry is stamped with the current time
                                            // in ticks.
                                            removeSplitDir.TimeTick = DateTime.Now.Ticks;
                                            // Whether this Contains check finds an existing entry
                                            // depends on how RemoveFileInfo defines equality; all
                                            // entries with this ID were removed just above.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeSplitDir))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeSplitDir);


                                            // Queues the file named after the item's adfs234dfsdfd
                                            // with ".xml" added, under
                                            // asdfsajk3jkjisjdfij3jkjskdfs / sdafsad243523dfdfs.
                                            pathstring = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            pathstring = System.IO.Path.Combine(pathstring, BookModel.sdafsad243523dfdfs);
                                            pathstring = System.IO.Path.Combine(pathstring, BookModel.adfs234dfsdfd + ".xml");
                                            RemoveFileInfo removeXmlFile = new RemoveFileInfo();
                                            removeXmlFile.filename = pathstring;
                                            removeXmlFile.ID = InnerBookID;
                                            removeXmlFile.fileType = RemoveFileInfo.RemoveFileType.File;
                                            removeXmlFile.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeXmlFile))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeXmlFile);



                                            // Queues the directory sdfsd324dvcv3 under
                                            // asdfsajk3jkjisjdfij3jkjskdfs / sdafsad243523dfdfs:
                                            // the same sub-path as the first entry, but under the
                                            // other root.
                                            pathstring = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            pathstring = System.IO.Path.Combine(pathstring, BookModel.sdafsad243523dfdfs);
                                            pathstring = System.IO.Path.Combine(pathstring, BookModel.sdfsd324dvcv3);
                                            RemoveFileInfo removeTextDir = new RemoveFileInfo();
                                            removeTextDir.filename = pathstring;
                                            removeTextDir.ID = InnerBookID;
                                            removeTextDir.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                            removeTextDir.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeTextDir))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeTextDir);


                                            // SearchTopCat entries carry no filename; only the ID
                                            // and the type identify them.
                                            RemoveFileInfo removeSearchTopCat = new RemoveFileInfo();
                                            removeSearchTopCat.filename = null;
                                            removeSearchTopCat.ID = InnerBookID;
                                            removeSearchTopCat.fileType = RemoveFileInfo.RemoveFileType.SearchTopCat;
                                            removeSearchTopCat.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeSearchTopCat))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeSearchTopCat);


                                            // The ID also goes into asdfjiskjk3ijsdfs.sdfsdferwe
                                            // before the SearchNoteTopCat entry is queued, making
                                            // five queued entries for this item in all.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(InnerBookID)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Add(InnerBookID);
                                            RemoveFileInfo removeSearchNoteTopCat = new RemoveFileInfo();
                                            removeSearchNoteTopCat.filename = null;
                                            removeSearchNoteTopCat.ID = InnerBookID;
                                            removeSearchNoteTopCat.fileType = RemoveFileInfo.RemoveFileType.SearchNoteTopCat;
                                            removeSearchNoteTopCat.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeSearchNoteTopCat))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeSearchNoteTopCat);

                                            // The ID is added to DeletedTopCatIDs here; Undo and
                                            // Redo's paste phase take it out again.
                                            if (!SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(InnerBookID)) SearchControl.MyNoteSearcher.DeletedTopCatIDs.Add(InnerBookID);
                                            // Creates the shared DispatcherTimer on first use,
                                            // with a five-second interval and the static Tick
                                            // handler; later calls only restart it when it is
                                            // stopped. The handler is attached only when the timer
                                            // is created, so repeated cuts never subscribe it
                                            // twice.
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                            }
                                            else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                            {
                                                // Setting IsEnabled to true starts a
                                                // DispatcherTimer, and Start does the same, so this
                                                // pair just makes sure it is running.
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                            }

                                           
                                            // dsfsdf32fhfdg is given the ID, then rte4rtertre is
                                            // called on the same entry, once for each removed
                                            // item.
                                            LibModel.sdfer3wer[i].dsfsdf32fhfdg(InnerBookID);

                                            LibModel.sdfer3wer[i].rte4rtertre();

                                            // Finds the LeftTabControl whose Tag matches the
                                            // library ID, then the LeftTabItem in it whose Tag
                                            // matches the item ID.
                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int b = 0; b < CurControlsModel.sfsf3werwerew.Count; b++)
                                                {
                                                    LeftTabControl tempTabControl = CurControlsModel.sfsf3werwerew[b];
                                                    if (tempTabControl != null && tempTabControl.Tag != null && tempTabControl.Tag.ToString() == LibID)
                                                    {
                                                        for (int a = 0; a < tempTabControl.Items.Count; a++)
                                                        {
                                                            if (tempTabControl.Items[a] is LeftTabItem
                                                                && (tempTabControl.Items[a] as LeftTabItem).Tag != null
                                                                && (tempTabControl.Items[a] as LeftTabItem).Tag.ToString() == InnerBookID)
                                                            {
                                                                // The index is recorded before removal, so it is the
                                                                // position in the strip as it stands now, after any
                                                                // later-listed items were already taken out. That is
                                                                // the position Undo inserts back into.
                                                                PosInt = a;
                                                                UndoTobeCutTopCats[j].sdfsdf32432 = a;
                                                                // IsWorkingOnData is true only around the removal
                                                                // and is cleared right after it.
                                                                tempTabControl.IsWorkingOnData = true;
                                                                tempTabControl.Items.RemoveAt(a);
                                                                tempTabControl.IsWorkingOnData = false;
                                                                break;
                                                            }
                                                        }


                                                        // Stops after the first tab control for this
                                                        // library, whether or not the item was found in it.
                                                        break;
                                                    }
                                                }
                                            }


                                            // Only the first library item with this ID is
                                            // processed.
                                            break;
                                        }
                                    }
                                }
                        
                                // Stops after the first matching library entry.
                                break;
                            }
                        }

                        // Runs even if no entry matched LibID, in which case the key list is
                        // empty.
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(RemovedSplits);
                        }
                    }
                }


                // Resets the shared locals for the paste phase. CurTopCaSnaphotCopiedKeys collects
                // the pasted IDs for the highlight at the end.
                LibID = null;
                InnerBookID = null;
                TempDefaultTradName = null;
                CurrentPageNum = 0;
                List<string> PastedRemoveSplits = new List<string>();
                List<string> CurTopCaSnaphotCopiedKeys=new List<string>();
                // Unlike the cut phase, this check also covers a missing Application.Current;
                // returning here skips the final sfajk3j249ifsokk3jkd9fisfs call.
                if (Application.Current == null || Application.Current.MainWindow == null || !(Application.Current.MainWindow is mainWindow)) return;

                CurControlsModel = (Application.Current.MainWindow as mainWindow).allControls;

                // The paste phase needs the controls model, the library model and at least one
                // paste item.
                if (CurControlsModel != null && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoTobePasteTopCats.Count > 0)
                {
                    adsdsae21q323 LibModel = (Application.Current.MainWindow as mainWindow).allLibs;
                    // As in the cut phase, the library comes from the first paste item only.
                    LibID = UndoTobePasteTopCats[0].sdfsd32432ffd;


                    if (LibID != null)
                    {
                        for (int i = 0; i < LibModel.sdfer3wer.Count; i++)
                        {
                            if (LibModel.sdfer3wer[i].dsfsfsdf == LibID)
                            {
                                if (!LibModel.sdfer3wer[i].sdfsdfsd)
                                {
                                    LibModel.sdfer3wer[i].kjfgh34fgdhhgf();
                                }

                                // Records LibID on the top model and calls dsfaszxcv232dsd before
                                // any item is added; after the loop LibID is read back from
                                // sdfsdf32343232sdf32.
                                LibModel.sdfsdf32343232sdf32 = LibID;
                                LibModel.dsfaszxcv232dsd();

                                // Gathers the fgh5465967hhj445 snapshots of all paste items, last
                                // to first, and hands them to CopySnapshot in one call before the
                                // items are re-added.
                                List<dfsdfderew> copiedSnapshots = new List<dfsdfderew>();
                                for (int j = UndoTobePasteTopCats.Count - 1; j >= 0; j--)
                                {
                                    List<dfsdfderew> curSnapshots = UndoTobePasteTopCats[j].fgh5465967hhj445();
                                    if (curSnapshots != null && curSnapshots.Count > 0)
                                    {
                                        copiedSnapshots.AddRange(curSnapshots);
                                    }
                                }
                                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(copiedSnapshots);
                                }

                                // Each paste item is re-added last to first. The stored object
                                // itself is handed to j56453srted rather than looked up in the
                                // entry.
                                for ( int j = UndoTobePasteTopCats.Count - 1; j >= 0; j--)
                                {
                                    InnerBookID = UndoTobePasteTopCats[j].adfs234dfsdfd;
                                    var BookModel = UndoTobePasteTopCats[j];

                                    List<string> curRemovedSplits = new List<string>();
                                    // Keys gathered here go to ReinstallSnapshot after the loop.
                                    curRemovedSplits = BookModel.dghgfd5677876hjhg44545655();
                                    if (curRemovedSplits != null && curRemovedSplits.Count > 0)
                                    {
                                        PastedRemoveSplits.AddRange(curRemovedSplits);
                                    }

                                    // Clears the flag that the cut side sets to true.
                                    BookModel.asdf32fgdsfgfd = false;
                                    // The ID itself, not its snapshot keys, goes into the list
                                    // later passed to HighLightTabItems.
                                    CurTopCaSnaphotCopiedKeys.Add(InnerBookID);

                                    // Releases the control in dfgdf345435 tagged with this ID, as
                                    // the cut phase does.
                                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                    {
                                        for (int b = 0; b < CurControlsModel.dfgdf345435.Count; b++)
                                        {
                                            if (CurControlsModel.dfgdf345435[b].Tag != null && CurControlsModel.dfgdf345435[b].Tag.ToString() == InnerBookID)
                                            {
                                                CurControlsModel.dfgdf345435[b].IsWorkingOnBackgroundUI = false;
                                                CurControlsModel.dfgdf345435[b].Tag = null;
                                                break;
                                            }
                                        }
                                    }

                                    // Takes the ID out of the marked set, the reverse of what the
                                    // cut side does.
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(InnerBookID))
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Remove(InnerBookID);
                                    }
                                    // The three locked blocks cancel work still queued for this
                                    // ID, each under the lock that guards its list. Each list is
                                    // walked backwards so RemoveAt does not skip entries.
                                    lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                    {
                                        if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                        {
                                            for (int b = mdsiowoeroriee.TaskList.Count - 1; b >= 0; b--)
                                            {
                                                // Only Index tasks whose BookToken and indexBook are
                                                // set and whose ghjntytyertre matches are removed;
                                                // tasks of other types stay queued.
                                                if (mdsiowoeroriee.TaskList[b].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[b].BookToken != null
                                                    && mdsiowoeroriee.TaskList[b].BookToken.indexBook != null
                                                    && mdsiowoeroriee.TaskList[b].BookToken.indexBook.ghjntytyertre == InnerBookID)
                                                {
                                                    mdsiowoeroriee.TaskList.RemoveAt(b);
                                                }
                                            }
                                        }
                                    }

                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                        {
                                            for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; m >= 0; m--)
                                            {
                                                // Removes every entry whose ghjntytyertre matches
                                                // the ID.
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[m].ghjntytyertre == InnerBookID)
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(m);
                                                }
                                            }
                                        }
                                    }

                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                        {
                                            for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; m >= 0; m--)
                                            {
                                                // Matches on indexBook.ghjntytyertre of each entry.
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[m].indexBook.ghjntytyertre == InnerBookID)
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(m);
                                                }
                                            }
                                        }
                                    }


                                    // Drops the file and search removals the cut side queued for
                                    // this ID, so they are not carried out for an item that is
                                    // back.
                                    for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; m >= 0; m--)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[m].ID == BookModel.adfs234dfsdfd)
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(m);
                                        }
                                    }



                                    // Removes the ID from the two sets the cut side adds it to.
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(InnerBookID)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Remove(InnerBookID);



                                    if (SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(InnerBookID)) SearchControl.MyNoteSearcher.DeletedTopCatIDs.Remove(InnerBookID);




                                    // Hands the item to the entry's j56453srted, then calls
                                    // ghgfhgf554fgfd(false) and the three methods Undo also calls
                                    // when it restores a cut item.
                                    LibModel.sdfer3wer[i].j56453srted(BookModel);
                                    BookModel.ghgfhgf554fgfd(false);

                                    BookModel.sfgd43gh565j54();
                                    BookModel.gfhd9j564fg59776f3();
                                    BookModel.fhfg546hggfh5654gfg();

                                    // Each pass overwrites y4543dsfs3432dfd, so after the loop it
                                    // holds the ID of the first paste item, which is processed
                                    // last.
                                    LibModel.sdfer3wer[i].y4543dsfs3432dfd = BookModel.adfs234dfsdfd;





                                    // Finds the tab control for this library; the item is inserted
                                    // in the first one found.
                                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                    {
                                        for (int a = 0; a < (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew.Count; a++)
                                        {
                                            LeftTabControl leftTabControl = (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[a];
                                            if (leftTabControl != null && leftTabControl.Tag != null && leftTabControl.Tag.ToString() == LibID)
                                            {
                                                // Clamps the saved index into 0..Items.Count so the
                                                // insert cannot go out of range: a saved 7 with 3
                                                // items becomes 3 and appends, and a negative value
                                                // becomes 0. The clamped value is written back onto
                                                // the item.
                                                PosInt = Math.Max(0, Math.Min(BookModel.sdfsdf32432, leftTabControl.Items.Count));
                                                BookModel.sdfsdf32432 = PosInt;

                                                // AddNewItem inserts at the clamped index with
                                                // IsWorkingOnData held true around the call.
                                                leftTabControl.IsWorkingOnData = true;
                                                leftTabControl.AddNewItem(BookModel, PosInt);
                                                leftTabControl.IsWorkingOnData = false;

                                                break;
                                            }
                                        }
                                    }



                                }
                                // Stops after the first matching library entry.
                                break;
                            }
                        }
                    }
                    // ReinstallSnapshot gets the keys of all pasted items, even if no library
                    // entry matched and the list is empty.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(PastedRemoveSplits);
                    }
                    // Reads back the library ID set during the loop; if no entry matched, this is
                    // whatever sdfsdf32343232sdf32 held before.
                    LibID = LibModel.sdfsdf32343232sdf32;
                    // bookID defaults to the last pasted ID, which is that of the first list
                    // entry, and is replaced below when dsfoo32ro32o90s3 is set.
                    string bookID = InnerBookID;
                    InnerBookID = null;
                    // Walks dsfoo32ro32o90s3, dsfsdfs33qdcgdfds, ghdfg4534fgfdd and
                    // sdfgfds54fggdfgdfg454fgf, taking one value from each level that is present.
                    // A missing level leaves the later values at their defaults: a null name, a
                    // null inner ID and page 0.
                    if (LibModel.dsfoo32ro32o90s3 != null)
                    {
                        bookID = LibModel.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            // Only Redo calls fghfgh443rfgrnuy56tgh on this object; Undo's
                            // matching block does not.
                            LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                            TempDefaultTradName = LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                // InnerBookID now carries fdsg435hjghf56fgf and no longer a pasted
                                // ID.
                                InnerBookID = LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    CurrentPageNum = LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }





                    // Passes the gathered values to dfsdfrwerwe, stores the inner ID in
                    // fgdf8567546, then calls ldfdsaovueronote on dsfwsdrfr3432 and RefreshItems
                    // on the snapshot list.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, bookID, TempDefaultTradName, InnerBookID, CurrentPageNum);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = InnerBookID;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }


                        // Clears the search control and calls hdooweoseerc and HideDigitPopup; any
                        // exception from these calls is caught and ignored, so the highlight step
                        // below still runs.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null) (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                            ;
                        }


                        // Records the library ID in xfsdfbngrteer. When dfd967856dfg is tagged
                        // with that library, HighLightTabItems receives the IDs of all pasted
                        // items.
                        if ((Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.xfsdfbngrteer = LibID;
                            if ((Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg != null &&
                                (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Tag != null &&
                                (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.Tag.ToString() == LibID)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dfd967856dfg.HighLightTabItems(CurTopCaSnaphotCopiedKeys);
                            }

                        }

                        

                    }

                }

                

                // Called after both phases, whether or not either did any work, unless one of the
                // early returns above left Redo first.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();

            }
        }

        /// <summary>
        /// Restores the cut items first, then takes the pasted items back out, then makes the
        /// static sfajk3j249ifsokk3jkd9fisfs call. Restoring reads the tab indices Redo recorded;
        /// removing records new indices for the next Redo.
        /// </summary>
        public override void Undo()
        {

            // Without a command stack the call does nothing at all.
            if (_commandStack != null)
            {
                string LibID = null;
                string InnerBookID = null;
                string TempDefaultTradName;
                int CurrentPageNum = 0;

                // Snapshot keys of every restored cut item, reinstalled in one call after the
                // loop.
                List<string> CurTopCaSnaphotCopiedKeys = new List<string>();

                fdserwezdsfe CurControlsModel = (Application.Current.MainWindow as mainWindow).allControls;
                // The restore phase needs the controls and the library model and at least one cut
                // item.
                if (Application.Current.MainWindow is mainWindow && CurControlsModel != null && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoTobeCutTopCats.Count > 0)
                {
                    adsdsae21q323 LibModel = (Application.Current.MainWindow as mainWindow).allLibs;
                    // Same library lookup as Redo, keyed on the first cut item.
                    LibID = UndoTobeCutTopCats[0].sdfsd32432ffd;
                    if (LibID != null)
                    {
                        for (int i = 0; i < LibModel.sdfer3wer.Count; i++)
                        {
                            if (LibModel.sdfer3wer[i].dsfsfsdf == LibID)
                            {
                                // When sdfsdfsd is false, kjfgh34fgdhhgf is called before items
                                // are restored into the entry.
                                if (!LibModel.sdfer3wer[i].sdfsdfsd)
                                {
                                    LibModel.sdfer3wer[i].kjfgh34fgdhhgf();
                                }


                                // Walked from the start, the reverse of Redo's order, so each
                                // recorded tab index is valid again when its item goes back.
                                for (int j = 0; j < UndoTobeCutTopCats.Count; j++)
                                {
                                    InnerBookID = UndoTobeCutTopCats[j].adfs234dfsdfd;
                                    // The index Redo recorded when it removed this item's tab.
                                    int curPosOut = UndoTobeCutTopCats[j].sdfsdf32432;

                                    // Releases the control in dfgdf345435 tagged with this ID.
                                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                    {
                                        for (int b = 0; b < CurControlsModel.dfgdf345435.Count; b++)
                                        {
                                            if (CurControlsModel.dfgdf345435[b].Tag != null && CurControlsModel.dfgdf345435[b].Tag.ToString() == InnerBookID)
                                            {
                                                CurControlsModel.dfgdf345435[b].IsWorkingOnBackgroundUI = false;
                                                CurControlsModel.dfgdf345435[b].Tag = null;
                                                break;
                                            }
                                        }
                                    }

                                    // Reverses the cut marking: the ID leaves the marked set here,
                                    // and the flag is cleared further down.
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(InnerBookID))
                                    {
                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Remove(InnerBookID);
                                    }


                                    // This is the live instance that Redo stored in the list.
                                    var BookModel = UndoTobeCutTopCats[j];
                                    if (!BookModel.hb4523dsdfds)
                                    {
                                        BookModel.fghfgh443rfgrnuy56tgh();
                                    }

                                    List<string> curSnapshotKeys = new List<string>();
                                    // Collected keys go to ReinstallSnapshot after the loop.
                                    curSnapshotKeys = BookModel.dghgfd5677876hjhg44545655();
                                    if (curSnapshotKeys != null && curSnapshotKeys.Count > 0)
                                    {
                                        CurTopCaSnaphotCopiedKeys.AddRange(curSnapshotKeys);
                                    }



                                    // Cancels every queued removal for this ID, walking backwards
                                    // so RemoveAt does not skip entries.
                                    for (int b = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; b >= 0; b--)
                                    {
                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[b].ID == BookModel.adfs234dfsdfd)
                                        {
                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(b);
                                        }
                                    }
                                    // Removes the ID from the two sets the cut side adds it to.
                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(InnerBookID)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Remove(InnerBookID);

                                    if (SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(InnerBookID)) SearchControl.MyNoteSearcher.DeletedTopCatIDs.Remove(InnerBookID);

                                    // Clears the flag and makes the same three calls that Redo's
                                    // paste phase makes on a re-added item, then hands the item to
                                    // j56453srted and makes its ID the entry's y4543dsfs3432dfd.
                                    BookModel.asdf32fgdsfgfd = false;

                                    BookModel.sfgd43gh565j54();
                                    BookModel.gfhd9j564fg59776f3();
                                    BookModel.fhfg546hggfh5654gfg();
                                    LibModel.sdfer3wer[i].j56453srted(BookModel);
                                    LibModel.sdfer3wer[i].y4543dsfs3432dfd = BookModel.adfs234dfsdfd;


                                    // rte4rtertre is called once per restored item, just as Redo's
                                    // cut phase calls it once per removed item.
                                    LibModel.sdfer3wer[i].rte4rtertre();



                                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                    {
                                        for (int a = 0; a < (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew.Count; a++)
                                        {
                                            LeftTabControl leftTabControl = (Application.Current.MainWindow as mainWindow).allControls.sfsf3werwerew[a];
                                            if (leftTabControl != null && leftTabControl.Tag != null && leftTabControl.Tag.ToString() == LibID)
                                            {
                                                PosInt = Math.Max(0, Math.Min(PosInt, leftTabControl.Items.Count));
                                                // Clamps the recorded index into 0..Items.Count: if
                                                // the strip now holds 2 items, a recorded 4 becomes
                                                // 2 and the item is appended.
                                                curPosOut = Math.Max(0, Math.Min(curPosOut, leftTabControl.Items.Count));

                                                // AddNewItem inserts at the item's own recorded
                                                // index with IsWorkingOnData held true around the
                                                // call.
                                                leftTabControl.IsWorkingOnData = true;
                                                leftTabControl.AddNewItem(BookModel, curPosOut);
                                                leftTabControl.IsWorkingOnData = false;
                                                break;
                                            }
                                        }
                                    }
                                }



                                // Stops after the first matching library entry.
                                break;
                            }

                        }
                        // ReinstallSnapshot gets the keys of every restored item.
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(CurTopCaSnaphotCopiedKeys);
                        }
                    }
                }









                // Resets the locals for the paste-removal phase.
                LibID = null;
                InnerBookID = null;
                TempDefaultTradName = null;
                List<string> PastedRemoveSplits = new List<string>();
                string bookID = null;


                CurrentPageNum = 0;


                // Takes the pasted items back out; this mirrors Redo's cut phase step for step.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoTobePasteTopCats.Count > 0)
                {
                    adsdsae21q323 LibModel = (Application.Current.MainWindow as mainWindow).allLibs;
                    // The library comes from the first paste item only.
                    LibID = UndoTobePasteTopCats[0].sdfsd32432ffd;

                    CurControlsModel = (Application.Current.MainWindow as mainWindow).allControls;
                    // Returning here skips the final sfajk3j249ifsokk3jkd9fisfs call; the restore
                    // phase above has already run.
                    if (LibID == null || CurControlsModel == null || LibModel == null)
                    {
                        return;
                    }





                    if (LibID != null)
                    {
                        for (int i = 0; i < LibModel.sdfer3wer.Count; i++)
                        {
                            if (LibModel.sdfer3wer[i].dsfsfsdf == LibID)
                            {
                                if (!LibModel.sdfer3wer[i].sdfsdfsd)
                                {
                                    LibModel.sdfer3wer[i].kjfgh34fgdhhgf();
                                }

                                // Sets sdfsdf32343232sdf32 and calls dsfaszxcv232dsd as Redo's
                                // paste phase does, so the refresh after the loop reads this
                                // library ID back.
                                LibModel.sdfsdf32343232sdf32 = LibID;
                                LibModel.dsfaszxcv232dsd();

                                // Runs from the last paste item to the first, like Redo's paste
                                // loop.
                                for (int j = UndoTobePasteTopCats.Count - 1; j >= 0; j--)
                                {
                                    InnerBookID = UndoTobePasteTopCats[j].adfs234dfsdfd;
                                    // Looks up the live instance by ID, as Redo's cut phase does;
                                    // items not found in the entry are skipped.
                                    for (int k = 0; k < LibModel.sdfer3wer[i].sdf34e23fds.Count; k++)
                                    {
                                        if (LibModel.sdfer3wer[i].sdf34e23fds[k].adfs234dfsdfd == InnerBookID)
                                        {
                                            var BookModel = LibModel.sdfer3wer[i].sdf34e23fds[k];

                                            
                                            List<string> curRemovedSplits = new List<string>();
                                            // Keys are read before the item is marked; they go to
                                            // RemoveSnapshot after the loop.
                                            curRemovedSplits = BookModel.dghgfd5677876hjhg44545655();
                                            if (curRemovedSplits != null && curRemovedSplits.Count > 0)
                                            {
                                                PastedRemoveSplits.AddRange(curRemovedSplits);
                                            }

                                            // Guarded so the ID stays in the marked set only once.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Contains(InnerBookID))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jsdfkjik93984329sfdj3fdsd.Add(InnerBookID);
                                            }


                                            // Marks the item with the same steps as the cut side.
                                            BookModel.asdf32fgdsfgfd = true;
                                            BookModel.gfhfg67546ghth4();
                                           
                                            BookModel.sfgsdf435438656gh435();

                                            // Stores the live instance in the paste list, so the
                                            // next Redo re-adds this exact object.
                                            UndoTobePasteTopCats[j] = BookModel;






                                            // Releases the control in dfgdf345435 tagged with this
                                            // ID.
                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int b = 0; b < CurControlsModel.dfgdf345435.Count; b++)
                                                {
                                                    if (CurControlsModel.dfgdf345435[b].Tag != null && CurControlsModel.dfgdf345435[b].Tag.ToString() == InnerBookID)
                                                    {
                                                        CurControlsModel.dfgdf345435[b].IsWorkingOnBackgroundUI = false;
                                                        CurControlsModel.dfgdf345435[b].Tag = null;
                                                        break;
                                                    }
                                                }
                                            }


                                            // Drops queued removals for this ID before the new
                                            // ones are queued below.
                                            for (int b = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; b >= 0; b--)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[b].ID == InnerBookID)
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(b);
                                                }
                                            }


                                            // Cancels pending index work for this ID under the
                                            // same three locks as Redo's paste phase, walking each
                                            // list backwards.
                                            lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                            {
                                                if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                {
                                                    for (int b = mdsiowoeroriee.TaskList.Count - 1; b >= 0; b--)
                                                    {
                                                        if (mdsiowoeroriee.TaskList[b].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[b].BookToken != null
                                                            && mdsiowoeroriee.TaskList[b].BookToken.indexBook != null
                                                            && mdsiowoeroriee.TaskList[b].BookToken.indexBook.ghjntytyertre == InnerBookID)
                                                        {
                                                            mdsiowoeroriee.TaskList.RemoveAt(b);
                                                        }
                                                    }
                                                }
                                            }

                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                {
                                                    for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; m >= 0; m--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[m].ghjntytyertre == InnerBookID)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(m);
                                                        }
                                                    }
                                                }
                                            }

                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                {
                                                    for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; m >= 0; m--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[m].indexBook.ghjntytyertre == InnerBookID)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(m);
                                                        }
                                                    }
                                                }
                                            }





                                            // Queues the same five removals as Redo's cut phase:
                                            // the directory under mcmnjernj3948dfjisjdkjj3s3d, the
                                            // .xml file and the directory under
                                            // asdfsajk3jkjisjdfij3jkjskdfs, then SearchTopCat and
                                            // SearchNoteTopCat entries, each stamped with the
                                            // current ticks.
                                            string splitPath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                            splitPath = System.IO.Path.Combine(splitPath, BookModel.sdafsad243523dfdfs);
                                            splitPath = System.IO.Path.Combine(splitPath, BookModel.sdfsd324dvcv3);
                                            RemoveFileInfo removeSplitDir = new RemoveFileInfo();
                                            removeSplitDir.filename = splitPath;
                                            removeSplitDir.ID = InnerBookID;
                                            removeSplitDir.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                            removeSplitDir.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeSplitDir))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeSplitDir);




                                            string textPath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            textPath = System.IO.Path.Combine(textPath, BookModel.sdafsad243523dfdfs);
                                            textPath = System.IO.Path.Combine(textPath, BookModel.adfs234dfsdfd + ".xml");
                                            RemoveFileInfo removeXmlFile = new RemoveFileInfo();
                                            removeXmlFile.filename = textPath;
                                            removeXmlFile.ID = InnerBookID;
                                            removeXmlFile.fileType = RemoveFileInfo.RemoveFileType.File;
                                            removeXmlFile.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeXmlFile))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeXmlFile);


                                            textPath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                            textPath = System.IO.Path.Combine(textPath, BookModel.sdafsad243523dfdfs);
                                            textPath = System.IO.Path.Combine(textPath, BookModel.sdfsd324dvcv3);
                                            RemoveFileInfo removeTextDir = new RemoveFileInfo();
                                            removeTextDir.filename = textPath;
                                            removeTextDir.ID = InnerBookID;
                                            removeTextDir.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                            removeTextDir.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeTextDir))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeTextDir);


                                            RemoveFileInfo removeSearchTopCat = new RemoveFileInfo();
                                            removeSearchTopCat.filename = null;
                                            removeSearchTopCat.ID = InnerBookID;
                                            removeSearchTopCat.fileType = RemoveFileInfo.RemoveFileType.SearchTopCat;
                                            removeSearchTopCat.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeSearchTopCat))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeSearchTopCat);




                                            // The ID goes into sdfsdferwe before the
                                            // SearchNoteTopCat entry is queued.
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Contains(InnerBookID)) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.sdfsdferwe.Add(InnerBookID);
                                            RemoveFileInfo removeSearchNoteTopCat = new RemoveFileInfo();
                                            removeSearchNoteTopCat.filename = null;
                                            removeSearchNoteTopCat.ID = InnerBookID;
                                            removeSearchNoteTopCat.fileType = RemoveFileInfo.RemoveFileType.SearchNoteTopCat;
                                            removeSearchNoteTopCat.TimeTick = DateTime.Now.Ticks;
                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeSearchNoteTopCat))
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeSearchNoteTopCat);

                                            // The ID is added to DeletedTopCatIDs; Redo's paste
                                            // phase removes it again.
                                            if (!SearchControl.MyNoteSearcher.DeletedTopCatIDs.Contains(InnerBookID)) SearchControl.MyNoteSearcher.DeletedTopCatIDs.Add(InnerBookID);
                                            // Same timer handling as Redo: the timer is created
                                            // and subscribed once, then only restarted when
                                            // stopped.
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




                                            // sfgd43gh565j54 is called here on removal, after
                                            // marking, as well as on both restore paths.
                                            BookModel.sfgd43gh565j54();





                                            // dsfsdf32fhfdg gets the ID, then rte4rtertre is
                                            // called, in the same order as Redo's cut phase.
                                            LibModel.sdfer3wer[i].dsfsdf32fhfdg(InnerBookID);
                                            LibModel.sdfer3wer[i].rte4rtertre();




                                            // Finds the tab control for this library, then the
                                            // LeftTabItem tagged with the ID.
                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int a = 0; a < CurControlsModel.sfsf3werwerew.Count; a++)
                                                {
                                                    LeftTabControl leftTabControl = CurControlsModel.sfsf3werwerew[a];

                                                    if (leftTabControl != null && leftTabControl.Tag != null && leftTabControl.Tag.ToString() == LibID)
                                                    {
                                                        for (int b = 0; b < leftTabControl.Items.Count; b++)
                                                        {
                                                            if (leftTabControl.Items[b] is LeftTabItem
                                                                && (leftTabControl.Items[b] as LeftTabItem).Tag != null
                                                                && (leftTabControl.Items[b] as LeftTabItem).Tag.ToString() == InnerBookID)
                                                            {
                                                                // Records the index on the item, where Redo's paste
                                                                // phase clamps it and reinserts. It is taken after
                                                                // any later-listed items have already been removed.
                                                                PosInt = b;
                                                                UndoTobePasteTopCats[j].sdfsdf32432 = PosInt;
                                                                leftTabControl.IsWorkingOnData = true;
                                                                leftTabControl.Items.RemoveAt(b);
                                                                leftTabControl.IsWorkingOnData = false;
                                                                break;
                                                            }
                                                        }

                                                        // Stops after the first tab control for this
                                                        // library, whether or not the item was found in it.
                                                        break;
                                                    }
                                                }
                                            }



                                            // Only the first library item with this ID is
                                            // processed.
                                            break;
                                        }
                                    }
                                }



                                break;
                            }
                        }
                    }

                    // Drops the snapshot keys of every removed pasted item.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(PastedRemoveSplits);
                    }




                    // Same refresh chain as Redo's paste phase, except that dsfsdfs33qdcgdfds is
                    // not given fghfgh443rfgrnuy56tgh and no tabs are highlighted.
                    LibID = LibModel.sdfsdf32343232sdf32;
                    InnerBookID = null;
                    bookID = null;
                    if (LibModel.dsfoo32ro32o90s3 != null)
                    {
                        // bookID stays null unless dsfoo32ro32o90s3 is set.
                        bookID = LibModel.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            TempDefaultTradName = LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                InnerBookID = LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    CurrentPageNum = LibModel.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }





                    // Passes the gathered values to dfsdfrwerwe and stores the inner ID in
                    // fgdf8567546, as Redo does.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, bookID, TempDefaultTradName, InnerBookID, CurrentPageNum);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = InnerBookID;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }


                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }




                        // Any exception from clearing the search control or from the two
                        // dsfwsdrfr3432 calls is caught and ignored.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null) (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                            ;
                        }
                    }

                }













                // Called at the end of Undo unless the early return above was taken.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();


            }
            
        }
    }
}
