/*
 * An undoable command that cuts dsfgsedfsdfds343 items out of one library sub-entry and pastes
 * other items into another. It keeps the library data, the tab controls, the snapshot store, the
 * search state and the shared lists on jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks in step with each
 * other. The constructor copies the cut and paste lists, marks the cut items and drops their
 * snapshots. Redo removes the cut items, queues removal entries for them, starts a five-second
 * timer, and then inserts the paste items. Undo puts the cut items back and removes the pasted
 * ones in the same way Redo removes cut ones. Both methods walk their lists from last to first,
 * and the public PosInt field carries a tab index from a removal to a later insertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Path = System.IO.Path;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Threading;
using SyleVia.BookData;


namespace SyleVia.Controls
{
    /// <summary>
    /// Holds copies of the two lists and overwrites their entries with the live library instances
    /// as Redo and Undo find them, so each later call acts on the objects the library actually
    /// holds. Redo's cut step writes each found item's tab index into its Position, and Undo reads
    /// that value to reinsert the tab.
    /// </summary>
    public class CutAndPasteSubCatCommandItem:FileCommandItem
    {
        /// <summary>
        /// Tab index shared between steps. It is set wherever a tab is removed, which is Redo's cut
        /// step and Undo's removal of pasted items, and it is read, clamped to the target control's
        /// item count, where Redo inserts pasted items. It starts at 0, so a paste with no earlier
        /// removal lands at the front.
        /// </summary>
        public int PosInt = 0;
        /// <summary>
        /// Items removed by the cut. Redo replaces each entry with the matching instance found in
        /// the library, so Undo reinserts that same object.
        /// </summary>
        List<BookData.dsfgsedfsdfds343> UndoTobeCutSubCats = new List<BookData.dsfgsedfsdfds343>();
        /// <summary>
        /// Items inserted by the paste. Undo replaces entries with the library's matching instances
        /// before removing them, the same way Redo handles cut items.
        /// </summary>
        List<BookData.dsfgsedfsdfds343> UndoTobePasteSubCats = new List<BookData.dsfgsedfsdfds343>();
        /// <summary>
        /// Takes the paste list first and the cut list second. Both lists are copied shallowly:
        /// later adds or removes on the caller's lists don't reach this command, but the item
        /// objects themselves are shared with the caller.
        /// </summary>
        public CutAndPasteSubCatCommandItem(FileCommandStack commandStack,List<BookData.dsfgsedfsdfds343> ToBePasteSubCats, List<BookData.dsfgsedfsdfds343> ToBeCutSubCats )
            :base(commandStack)
        {
            UndoTobeCutSubCats = new List<BookData.dsfgsedfsdfds343>(ToBeCutSubCats);
            UndoTobePasteSubCats = new List<BookData.dsfgsedfsdfds343>(ToBePasteSubCats);

            // The texts shown for the redo and undo entries come from the localized resource
            // strings.
            RedoHint = SyleVia.Resources.Languages.Strings.RedoFileCutPaste;
            UndoHint = SyleVia.Resources.Languages.Strings.UndoFileCutPaste;

            // Gathers every ID that fdgdf454fdre returns across all cut items, so that one
            // RemoveSnapshot call drops their snapshots now, at construction, before Redo ever
            // runs.
            List<string> AllSnapshotIds = new List<string>();
            for (int i = 0; i < ToBeCutSubCats.Count; i++)
            {
                List<String> subcatids = ToBeCutSubCats[i].fdgdf454fdre();
                // A null or empty result is skipped; AddRange would throw on a null list.
                if (subcatids != null && subcatids.Count > 0)
                {
                    AllSnapshotIds.AddRange(subcatids);
                }
                // An item without an fdgs4dfgdfg ID only contributes snapshot IDs and is never
                // marked.
                if (ToBeCutSubCats[i].fdgs4dfgdfg != null)
                {
                    // The shared sdfjij3i43989sdifs list works as a guard. An item whose ID is
                    // already there is skipped, so the three calls below run at most once per ID
                    // until Undo or Redo's paste step takes the ID out again. For example, a cut
                    // list holding two items with ID 'a' marks 'a' only on the first pass.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(ToBeCutSubCats[i].fdgs4dfgdfg))
                    {
                        // The ID is added only after dfgsdfgfd454fgf, the flag and dfgs43gfgh45.
                        // If one of these calls throws, the ID stays unrecorded and a later pass
                        // tries again.
                        ToBeCutSubCats[i].dfgsdfgfd454fgf();
                        ToBeCutSubCats[i].dfg4354gdfgfd = true;
                        ToBeCutSubCats[i].dfgs43gfgh45();
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Add(ToBeCutSubCats[i].fdgs4dfgdfg);
                    }
                }
            }

            // The snapshot call is skipped when no IDs were gathered, which includes an empty cut
            // list.
            if (AllSnapshotIds.Count > 0)
            {
                // The main window may be missing or of another type, and its snapshot store may be
                // null; in either case the removal is skipped.
                if (Application.Current.MainWindow as mainWindow != null)
                {
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(AllSnapshotIds);
                    }
                }
            }
    }

        /// <summary>
        /// Always returns false, so this command never absorbs another command.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }
        /// <summary>
        /// Executes the actual "redo" command. 
        /// </summary>
        public override void Redo()
        {
            // Runs in two steps. First the cut items are removed from the folder and sub-entry
            // named by the first cut item. Then the paste items are inserted into those named by
            // the first paste item. The locals are shared by both steps. FolderID holds the folder
            // ID during the lookup and, inside the item loops, each item's own ID.
            string FolderID=null;
            string SubCatID=null;
            string ChapterID=null;
            string PageLocationID=null;
            int PageNum=0;
            // Holds the main window's allControls; the tab controls and background grids below are
            // reached through it.
            fdserwezdsfe MyControl = null;

            // Snapshot IDs of every cut item actually found in the library, removed in one call
            // after the loop.
            List<string> AllSnapshotIds = new List<string>();

            // Without a command stack nothing runs, not even the final sfajk3j249ifsokk3jkd9fisfs
            // call.
            if (_commandStack != null)
            {
                // The cut step needs the main window, its libraries and at least one cut item. If
                // any is missing, the step is skipped and the paste step still runs.
                if (Application.Current.MainWindow as mainWindow != null && (Application.Current.MainWindow as mainWindow).allLibs != null && this.UndoTobeCutSubCats.Count > 0)
                {
                    adsdsae21q323 Libs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // Only the first cut item's dfgsddfsgdgfd and dfgs4354fgdfgdfgfd choose where
                    // to look, so every cut item is searched for in that one sub-entry. An item
                    // stored anywhere else isn't found and is left untouched.
                    FolderID = this.UndoTobeCutSubCats[0].dfgsddfsgdgfd;
                    SubCatID = this.UndoTobeCutSubCats[0].dfgs4354fgdfgdfgfd;

                    MyControl = (Application.Current.MainWindow as mainWindow).allControls;
                    // Returning here also skips the whole paste step and the refresh and final
                    // call at the end of the method.
                    if (FolderID == null || SubCatID == null || MyControl == null)
                    {
                        return;
                    }
                    if (FolderID != null && SubCatID != null)
                    {
                        // Linear scan of the sdfer3wer list. The first entry whose dsfsfsdf
                        // matches is used, and the break after it ends the scan.
                        for (int iFolderIndex = 0; iFolderIndex < Libs.sdfer3wer.Count; iFolderIndex++)
                        {
                            if (Libs.sdfer3wer[iFolderIndex].dsfsfsdf == FolderID)
                            {
                                // When sdfsdfsd is false, kjfgh34fgdhhgf runs on the entry before
                                // its sdf34e23fds list is read. A true flag skips the call. Then
                                // dsfaszxcv232dsd runs on the whole library set.
                                if (Libs.sdfer3wer[iFolderIndex].sdfsdfsd == false)
                                {
                                    Libs.sdfer3wer[iFolderIndex].kjfgh34fgdhhgf();
                                }
                                Libs.dsfaszxcv232dsd();
                                for (int iSubCatIndex = 0; iSubCatIndex < Libs.sdfer3wer[iFolderIndex].sdf34e23fds.Count; iSubCatIndex++)
                                {
                                    if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].adfs234dfsdfd == SubCatID)
                                    {
                                        // Same pattern one level down: fghfgh443rfgrnuy56tgh runs
                                        // when hb4523dsdfds is false, before dfgdf43dfg433 is
                                        // read. rte4rtertre then runs on the folder entry.
                                        if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].hb4523dsdfds == false)
                                        {
                                            Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fghfgh443rfgrnuy56tgh();
                                        }
                                        Libs.sdfer3wer[iFolderIndex].rte4rtertre();

                                        // Walks the cut list from last to first. Each pass
                                        // searches the sub-entry's dfgdf43dfg433 for the item's
                                        // fdgs4dfgdfg and handles only the first match. An item
                                        // with no match keeps its stored copy, its Position and
                                        // its flags.
                                        for (int i = this.UndoTobeCutSubCats.Count - 1; i >= 0; i--)
                                        {
                                            // From here FolderID holds the cut item's own ID;
                                            // every comparison and queued entry below uses it.
                                            FolderID = this.UndoTobeCutSubCats[i].fdgs4dfgdfg;
                                            for (int iPageIndex = 0; iPageIndex < Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dfgdf43dfg433.Count; iPageIndex++)
                                            {
                                                if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dfgdf43dfg433[iPageIndex].fdgs4dfgdfg == FolderID)
                                                {
                                                    // The live instance gets dfgshgddfgd when its
                                                    // dfgsdgdfgf flag is false, before it is read
                                                    // further.
                                                    if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dfgdf43dfg433[iPageIndex].dfgsdgdfgf == false)
                                                    {
                                                        Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dfgdf43dfg433[iPageIndex].dfgshgddfgd();
                                                    }


                                                    // Detaches the first background grid tagged with
                                                    // this item's ID. IsWorkingOnBackgroundUI is cleared
                                                    // and Tag is set to null, so the grid no longer
                                                    // matches any item ID in later checks, which all
                                                    // require a non-null Tag.
                                                    if (Application.Current.MainWindow as mainWindow!=null && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                    {
                                                        for (int nMainGridIndex = 0; nMainGridIndex < MyControl.sfdsagrtytrytr.Count; nMainGridIndex++)
                                                        {

                                                            if (MyControl.sfdsagrtytrytr[nMainGridIndex].Tag != null && MyControl.sfdsagrtytrytr[nMainGridIndex].Tag.ToString() == FolderID)
                                                            {
                                                                MyControl.sfdsagrtytrytr[nMainGridIndex].IsWorkingOnBackgroundUI = false;
                                                                MyControl.sfdsagrtytrytr[nMainGridIndex].Tag = null;
                                                                break;
                                                            }
                                                        }
                                                    }

                                                    // Drops every queued sdfajkj324993osoo3s entry with
                                                    // this ID before new ones are added. The loop runs
                                                    // backwards so RemoveAt never shifts an entry that
                                                    // hasn't been checked yet. For example, with matches
                                                    // at 1 and 2 in a three-entry list, index 2 goes
                                                    // first and index 1 is still in place.
                                                    for (int istop = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; istop >= 0; istop--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[istop].ID == FolderID)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(istop);
                                                        }
                                                    }
                                                    // Records the ID in sdfjij3i43989sdifs, the same
                                                    // guard list the constructor fills; the Contains
                                                    // check keeps only one copy.
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(FolderID))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Add(FolderID);
                                                    }

                                                    // From here on the instance taken from the library
                                                    // is used. It replaces the stored copy in
                                                    // UndoTobeCutSubCats, so Undo reinserts exactly this
                                                    // object.
                                                    BookData.dsfgsedfsdfds343 MyCurrentBook = Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dfgdf43dfg433[iPageIndex];
                                                    // The item's snapshot IDs are gathered for the
                                                    // single RemoveSnapshot call after the loop.
                                                    List<string> AllCurrentBookIDs = MyCurrentBook.fdgdf454fdre();
                                                    if (AllCurrentBookIDs != null && AllCurrentBookIDs.Count > 0)
                                                    {
                                                        AllSnapshotIds.AddRange(AllCurrentBookIDs);
                                                    }

                                                    // Marks the instance by setting dfg4354gdfgfd to
                                                    // true and runs dfgs43gfgh45 and dfgsdfgfd454fgf on
                                                    // it. Undo and Redo's paste step set the flag back
                                                    // to false.
                                                    MyCurrentBook.dfg4354gdfgfd = true;
                                                    MyCurrentBook.dfgs43gfgh45();
                                                    MyCurrentBook.dfgsdfgfd454fgf();
                                                    UndoTobeCutSubCats[i] = MyCurrentBook;

                                                    // Builds the first of four removal entries for this
                                                    // ID in sdfajkj324993osoo3s: a directory under
                                                    // mcmnjernj3948dfjisjdkjj3s3d made from
                                                    // sdfsfd34dsfds, dsfsdf34dsdsfd and
                                                    // dfsgrd4534fdg56435fgfd. For example, parts 'p',
                                                    // 'q' and 'r' under root R give R\p\q\r on Windows.
                                                    // Path.Combine throws on a null part, so all three
                                                    // must be set.
                                                    string str = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;

                                                    str = Path.Combine(str, MyCurrentBook.sdfsfd34dsfds);
                                                    str = Path.Combine(str, MyCurrentBook.dsfsdf34dsdsfd);
                                                    str = Path.Combine(str, MyCurrentBook.dfsgrd4534fdg56435fgfd);


                                                    RemoveFileInfo MyTobeDeleteFolder = new RemoveFileInfo();
                                                    MyTobeDeleteFolder.filename = str;
                                                    MyTobeDeleteFolder.ID = FolderID;
                                                    MyTobeDeleteFolder.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    // TimeTick stamps the entry with the current local
                                                    // time in 100-nanosecond ticks.
                                                    MyTobeDeleteFolder.TimeTick = DateTime.Now.Ticks;
                                                    // Added only when Contains finds no equal entry
                                                    // already in the list.
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteFolder))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteFolder);
                                                    }

                                                    // Second entry: the item's XML file, named from its
                                                    // fdgs4dfgdfg plus '.xml' under the
                                                    // asdfsajk3jkjisjdfij3jkjskdfs root and the same two
                                                    // leading parts. For example, ID 'k7' gives
                                                    // 'k7.xml'.
                                                    str = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;

                                                    str = Path.Combine(str, MyCurrentBook.sdfsfd34dsfds);
                                                    str = Path.Combine(str, MyCurrentBook.dsfsdf34dsdsfd);
                                                    str = Path.Combine(str, MyCurrentBook.fdgs4dfgdfg+".xml");

                                                    RemoveFileInfo MyTobeDeleteFile = new RemoveFileInfo();
                                                    MyTobeDeleteFile.filename = str;
                                                    MyTobeDeleteFile.ID = FolderID;
                                                    MyTobeDeleteFile.fileType = RemoveFileInfo.RemoveFileType.File;
                                                    MyTobeDeleteFile.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteFile))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteFile);
                                                    }


                                                    // Third entry: a directory with the same three parts
                                                    // as the first, but rooted at
                                                    // asdfsajk3jkjisjdfij3jkjskdfs instead of
                                                    // mcmnjernj3948dfjisjdkjj3s3d.
                                                    str = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;

                                                    str = Path.Combine(str, MyCurrentBook.sdfsfd34dsfds);
                                                    str = Path.Combine(str, MyCurrentBook.dsfsdf34dsdsfd);
                                                    str = Path.Combine(str, MyCurrentBook.dfsgrd4534fdg56435fgfd);


                                                    RemoveFileInfo MyTobeDeleteAnnoationFolder = new RemoveFileInfo();
                                                    MyTobeDeleteAnnoationFolder.filename = str;
                                                    MyTobeDeleteAnnoationFolder.ID = FolderID;
                                                    MyTobeDeleteAnnoationFolder.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    MyTobeDeleteAnnoationFolder.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteAnnoationFolder))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteAnnoationFolder);
                                                    }


                                                    // Fourth entry carries only the ID and the
                                                    // SearchSubCat type. Its filename is null, so it
                                                    // names no path.
                                                    RemoveFileInfo MyTobeDeleteSearchSubCat = new RemoveFileInfo();
                                                    MyTobeDeleteSearchSubCat.filename = null;
                                                    MyTobeDeleteSearchSubCat.ID = FolderID;
                                                    MyTobeDeleteSearchSubCat.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                                                    MyTobeDeleteSearchSubCat.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteSearchSubCat))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteSearchSubCat);
                                                    }


                                                    //note
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(FolderID))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(FolderID);
                                                    }

                                                    // The ID has just gone into
                                                    // asdfjiskjk3ijsdfs.dsferwer. A SearchNoteSubCat
                                                    // entry with a null filename follows, and then the
                                                    // ID is added to
                                                    // SearchControl.MyNoteSearcher.DeletedSubCatIDs.
                                                    // Each add is skipped when the ID is already
                                                    // present, and Undo and the paste step remove the ID
                                                    // from both lists again.
                                                    RemoveFileInfo MyTobeDeleteSearchNoteSubCat = new RemoveFileInfo();
                                                    MyTobeDeleteSearchNoteSubCat.filename = null;
                                                    MyTobeDeleteSearchNoteSubCat.ID = FolderID;
                                                    MyTobeDeleteSearchNoteSubCat.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                                                    MyTobeDeleteSearchNoteSubCat.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteSearchNoteSubCat))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteSearchNoteSubCat);
                                                    }
                                                    if (!SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(FolderID))
                                                    {
                                                        SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(FolderID);
                                                    }

                                                    //note


                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d==null)
                                                    {
                                                        // Creates the shared DispatcherTimer on first use,
                                                        // with a five-second interval and the
                                                        // skjkksdjfiiiii399dsf8934sdf handler, and starts
                                                        // it. The timer is created here, so it ticks on this
                                                        // thread's dispatcher.
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                    }
                                                    else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled==false)
                                                    {
                                                        // A timer that exists but is stopped is re-enabled
                                                        // and started, and a running one is left alone. The
                                                        // Tick handler is therefore attached only once, when
                                                        // the timer is created.
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                    }
                                                    // dhfdghf5465454 receives the item's ID on the
                                                    // sub-entry, and fhfg546hggfh5654gfg then runs on
                                                    // the same entry. Undo ends each removal of a pasted
                                                    // item with the same pair.
                                                    Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dhfdghf5465454(FolderID);
                                                    Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fhfg546hggfh5654gfg();

                                                    // Finds the first tab control tagged with SubCatID
                                                    // and, inside it, the first CustomTabItem tagged
                                                    // with the item's ID. Items that aren't
                                                    // CustomTabItem are skipped but still count toward
                                                    // the index.
                                                    if (Application.Current.MainWindow as mainWindow!=null && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                    {
                                                        for (int nMainGridIndex = 0; nMainGridIndex < MyControl.dfgdf345435.Count; nMainGridIndex++)
                                                        {
                                                            Interface.Tab.CustomTabControl MyTabControl = MyControl.dfgdf345435[nMainGridIndex];
                                                            if (MyTabControl != null)
                                                            {
                                                                if (MyTabControl.Tag != null && MyTabControl.Tag.ToString() == SubCatID)
                                                                {
                                                                    for (int nTabItemIndex = 0; nTabItemIndex < MyTabControl.Items.Count; nTabItemIndex++)
                                                                    {
                                                                        if (MyTabControl.Items[nTabItemIndex] is Interface.Tab.CustomTabItem)
                                                                        {
                                                                            if ((MyTabControl.Items[nTabItemIndex] as Interface.Tab.CustomTabItem).Tag != null && (MyTabControl.Items[nTabItemIndex] as Interface.Tab.CustomTabItem).Tag.ToString() == FolderID)
                                                                            {
                                                                                // The index is saved twice. PosInt is where the
                                                                                // paste step will insert, and the item's Position is
                                                                                // where Undo will put this tab back.
                                                                                this.PosInt = nTabItemIndex;
                                                                                this.UndoTobeCutSubCats[i].Position = nTabItemIndex;
                                                                                // IsWorkingOnData is held true only for the removal
                                                                                // and reset right after it.
                                                                                MyTabControl.IsWorkingOnData = true;
                                                                                MyTabControl.Items.RemoveAt(nTabItemIndex);
                                                                                MyTabControl.IsWorkingOnData = false;
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                    // Only the first tab control with a matching Tag is
                                                                    // examined, whether or not it held the item.
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Ends the page scan after the first match and moves
                                                    // on to the next cut item.
                                                    break;

                                                }
                                            }
                                        }



                                        // Stops at the first matching sub-entry; the break below
                                        // likewise stops at the first matching folder.
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                        // Snapshots of every cut item found are removed in one call. If none was
                        // found, an empty list is still passed.
                        if (Application.Current.MainWindow as mainWindow != null)
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySnapShots!=null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(AllSnapshotIds);
                            }
                        }
                    }
                }


                // Paste step. The locals are cleared so that no value from the cut step carries
                // over; the navigation values are set later from the paste target.
                FolderID=null;
                SubCatID=null;
                ChapterID=null;
                PageLocationID=null;
                PageNum=0;




                // Snapshot IDs of the pasted items, reinstated together after the loop.
                List<string> AllPastedSnapshotIds = new List<string>();




                // Without a main window of the expected type the method stops here, which skips
                // the refresh and the final sfajk3j249ifsokk3jkd9fisfs call.
                if (Application.Current == null || Application.Current.MainWindow == null || Application.Current.MainWindow as mainWindow == null)
                {
                    return;
                }

                MyControl = (Application.Current.MainWindow as mainWindow).allControls;
                // The paste step needs allControls, the libraries and at least one paste item. If
                // any is missing, only the final call runs.
                if (MyControl != null && (Application.Current.MainWindow as mainWindow).allLibs != null && this.UndoTobePasteSubCats.Count > 0)
                {
                    adsdsae21q323 Libs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // As in the cut step, only the first paste item's dfgsddfsgdgfd and
                    // dfgs4354fgdfgdfgfd pick the target, so every paste item goes into that one
                    // sub-entry.
                    FolderID = this.UndoTobePasteSubCats[0].dfgsddfsgdgfd;
                    SubCatID = this.UndoTobePasteSubCats[0].dfgs4354fgdfgdfgfd;


                    if (FolderID != null && SubCatID != null)
                    {
                        for (int iFolderIndex = 0; iFolderIndex < Libs.sdfer3wer.Count; iFolderIndex++)
                        {
                            if (Libs.sdfer3wer[iFolderIndex].dsfsfsdf == FolderID)
                            {
                                if (Libs.sdfer3wer[iFolderIndex].sdfsdfsd == false)
                                {
                                    Libs.sdfer3wer[iFolderIndex].kjfgh34fgdhhgf();
                                }
                                // Stores the target folder's ID in sdfsdf32343232sdf32 before
                                // dsfaszxcv232dsd runs. The navigation at the end of the method
                                // reads FolderID back from this field.
                                Libs.sdfsdf32343232sdf32 = FolderID;
                                Libs.dsfaszxcv232dsd();
                                
                                // Collects the pages that fgfdgfd4543fdgfd returns for every paste
                                // item and passes them to CopySnapshot in one call. This happens
                                // as soon as the folder is found, before the sub-entry is
                                // searched, so it runs even when no sub-entry matches SubCatID.
                                List<BookData.dfsdfderew> AllPages = new List<BookData.dfsdfderew>();
                                for (int W = this.UndoTobePasteSubCats.Count - 1; W >= 0; W--)
                                {
                                    List<BookData.dfsdfderew> pps = this.UndoTobePasteSubCats[W].fgfdgfd4543fdgfd();
                                    if (pps != null && pps.Count > 0)
                                    {
                                        AllPages.AddRange(pps);
                                    }

                                }
                                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(AllPages);
                                }

                                for (int iSubCatIndex = 0; iSubCatIndex < Libs.sdfer3wer[iFolderIndex].sdf34e23fds.Count; iSubCatIndex++)
                                {
                                    if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].adfs234dfsdfd == SubCatID)
                                    {
                                        if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].hb4523dsdfds == false)
                                        {
                                            Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fghfgh443rfgrnuy56tgh();
                                        }
                                        // Stores SubCatID in the folder's y4543dsfs3432dfd before
                                        // rte4rtertre runs. The end of the method reads
                                        // y4543dsfs3432dfd from dsfoo32ro32o90s3 to choose what to
                                        // show.
                                        Libs.sdfer3wer[iFolderIndex].y4543dsfs3432dfd = SubCatID;
                                        Libs.sdfer3wer[iFolderIndex].rte4rtertre();

                                        // Processes paste items from last to first. The stored
                                        // item is inserted as it is, without first searching the
                                        // library for it.
                                        for (int L = this.UndoTobePasteSubCats.Count - 1; L >= 0; L--)
                                        {
                                            FolderID = this.UndoTobePasteSubCats[L].fdgs4dfgdfg;
                                            {
                                                BookData.dsfgsedfsdfds343 MyCurrentBook = this.UndoTobePasteSubCats[L];
                                                // Clears dfg4354gdfgfd, the flag that the
                                                // constructor and the cut step set.
                                                MyCurrentBook.dfg4354gdfgfd = false;
                                                List<string> AllSubCatIDs = new List<string>();
                                                // The item's snapshot IDs are gathered for the
                                                // single ReinstallSnapshot call after the loop.
                                                AllSubCatIDs = MyCurrentBook.fdgdf454fdre();
                                                if (AllSubCatIDs != null && AllSubCatIDs.Count > 0)
                                                {
                                                    AllPastedSnapshotIds.AddRange(AllSubCatIDs);
                                                }

                                                // Detaches any background grid still tagged with
                                                // this item's ID, as the cut step does.
                                                if (Application.Current.MainWindow as mainWindow!=null && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                {
                                                    for (int nMainGridIndex = 0; nMainGridIndex < MyControl.sfdsagrtytrytr.Count; nMainGridIndex++)
                                                    {

                                                        if (MyControl.sfdsagrtytrytr[nMainGridIndex].Tag != null && MyControl.sfdsagrtytrytr[nMainGridIndex].Tag.ToString() == FolderID)
                                                        {
                                                            MyControl.sfdsagrtytrytr[nMainGridIndex].IsWorkingOnBackgroundUI = false;
                                                            MyControl.sfdsagrtytrytr[nMainGridIndex].Tag = null;
                                                            break;
                                                        }
                                                    }
                                                }
                                                // Removes the ID from the sdfjij3i43989sdifs guard
                                                // list, so a later constructor or cut step can mark
                                                // the item again.
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(FolderID))
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Remove(FolderID);
                                                }

                                                // Drops pending work for this ID from three shared
                                                // lists, each under its own lock. From
                                                // mdsiowoeroriee.TaskList only tasks of type Index
                                                // whose BookToken.indexBook.ghfghfg545 equals the ID
                                                // are removed; tasks with a null token or book are
                                                // kept. Each loop runs backwards so that RemoveAt
                                                // skips nothing.
                                                lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                {
                                                    if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                    {
                                                        for (int iTaskIndex = mdsiowoeroriee.TaskList.Count - 1; iTaskIndex >= 0; iTaskIndex--)
                                                        {
                                                            if (mdsiowoeroriee.TaskList[iTaskIndex].IndexTaskType == IndexTask.TaskType.Index)
                                                            {
                                                                if (mdsiowoeroriee.TaskList[iTaskIndex].BookToken != null && mdsiowoeroriee.TaskList[iTaskIndex].BookToken.indexBook != null)
                                                                {
                                                                    if (mdsiowoeroriee.TaskList[iTaskIndex].BookToken.indexBook.ghfghfg545 == FolderID)
                                                                    {
                                                                        mdsiowoeroriee.TaskList.RemoveAt(iTaskIndex);
                                                                    }
                                                                }
                                                            }

                                                        }
                                                    }

                                                }

                                                // Second list: entries of
                                                // sdfasjij3i4jijsdikfjij34wsdfd whose ghfghfg545
                                                // matches are removed under the
                                                // jjjjds8iu3984u38dsjhfujhj34ud lock.
                                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                {

                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                    {
                                                        for (int iTaskIndex = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; iTaskIndex >= 0; iTaskIndex--)
                                                        {
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[iTaskIndex].ghfghfg545 == FolderID)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(iTaskIndex);
                                                            }
                                                        }
                                                    }
                                                }

                                                // Third list: entries of
                                                // sdfjj3ijijskdfjikji3j4isfjkj343dfd whose
                                                // indexBook.ghfghfg545 matches are removed under the
                                                // sdfij3i4jijkdsfmkjk3j4sdfsd lock.
                                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                {
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                    {
                                                        for (int iTaskIndex = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; iTaskIndex >= 0; iTaskIndex--)
                                                        {
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[iTaskIndex].indexBook.ghfghfg545 == FolderID)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(iTaskIndex);
                                                            }
                                                        }
                                                    }

                                                }

                                                // Takes every queued removal entry for the item out
                                                // of sdfajkj324993osoo3s, so the four entries added
                                                // when it was cut are no longer in the list.
                                                for (int istop = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; istop >= 0; istop--)
                                                {
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[istop].ID == MyCurrentBook.fdgs4dfgdfg)
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(istop);
                                                    }
                                                }

                                                //note
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(FolderID))
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Remove(FolderID);
                                                }

                                                // Like the dsferwer removal just above, this takes
                                                // out the note-search addition made when the item
                                                // was cut.
                                                if (SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(FolderID))
                                                {
                                                    SearchControl.MyNoteSearcher.DeletedSubCatIDs.Remove(FolderID);
                                                }

                                                // Adds the item to the sub-entry with
                                                // fdghfd56455445gfh54, then calls
                                                // dfgdfg44fgfdgf(false) on it.
                                                Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fdghfd56455445gfh54(MyCurrentBook);
                                                MyCurrentBook.dfgdfg44fgfdgf(false);
                                                // On the last pass (L == 0, the first list item),
                                                // adf4ygfgh54fg is set both before and after the
                                                // three item calls; on other passes only the later
                                                // assignment happens.
                                                if (L == 0)
                                                {
                                                    Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].adf4ygfgh54fg = MyCurrentBook.fdgs4dfgdfg;
                                                }

                                                // Runs sgff45fdgfd, fdg4543hdxcr342 and
                                                // dfgdsfg454fdg454 in this order; Undo runs the same
                                                // three calls on restored cut items.
                                                MyCurrentBook.sgff45fdgfd();
                                                MyCurrentBook.fdg4543hdxcr342();
                                                MyCurrentBook.dfgdsfg454fdg454();

                                                // adf4ygfgh54fg takes each item's ID in turn. The
                                                // loop ends at index 0, so for items a, b and c the
                                                // value goes c, b, a and finishes at a.
                                                Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].adf4ygfgh54fg = MyCurrentBook.fdgs4dfgdfg;
                                                Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fhfg546hggfh5654gfg();


                                                // Inserts into the first tab control tagged with
                                                // SubCatID at PosInt, clamped to the range 0 to
                                                // Items.Count. PosInt comes from where the cut step
                                                // removed a tab, possibly in another control. For
                                                // example, with 3 items and PosInt 5 the insert goes
                                                // to 3, the end. Every item uses the same index, so
                                                // if AddNewItem inserts at that index, items a, b
                                                // and c (inserted as c, b, a) end up in list order.
                                                if (Application.Current.MainWindow as mainWindow != null && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                {
                                                    for (int nMainGridIndex = 0; nMainGridIndex < MyControl.dfgdf345435.Count; nMainGridIndex++)
                                                    {
                                                        Interface.Tab.CustomTabControl MyTabControl = MyControl.dfgdf345435[nMainGridIndex];
                                                        if (MyTabControl != null)
                                                        {
                                                            if (MyTabControl.Tag != null && MyTabControl.Tag.ToString() == SubCatID)
                                                            {
                                                                PosInt = Math.Max(0, Math.Min(PosInt, MyTabControl.Items.Count));
                                                                MyTabControl.IsWorkingOnData = true;
                                                                MyTabControl.AddNewItem(MyCurrentBook, PosInt);
                                                                MyTabControl.IsWorkingOnData = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                                
                                            }
                                        }
                                        // After the loop, FolderID holds the first paste item's
                                        // ID, which becomes ChapterID. dfgshgddfgd runs on the
                                        // sub-entry's ghdfg4534fgfdd before the page values are
                                        // read from its sdfgfds54fggdfgdfg454fgf. PageNum stays 0
                                        // when that part is null.
                                        ChapterID = FolderID;
                                        if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd != null)
                                        {
                                            Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd.dfgshgddfgd();
                                        }
                                        if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd!=null && Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                        {
                                            PageLocationID = Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                                            PageNum = Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // Reinstates the snapshots of all pasted items in one call, then works out
                    // what to show.
                    if (Application.Current.MainWindow as mainWindow != null)
                    {
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots!=null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(AllPastedSnapshotIds);
                        }
                   
                        // Navigation target: FolderID comes back from sdfsdf32343232sdf32, which
                        // was set above to the paste target. SubCatID, ChapterID, PageLocationID
                        // and PageNum are each replaced from dsfoo32ro32o90s3 and its nested parts
                        // only when the level above is non-null; otherwise the value from the
                        // paste loop stays.
                        FolderID = Libs.sdfsdf32343232sdf32;
                        if (Libs.dsfoo32ro32o90s3!=null)
                        {

                            SubCatID = Libs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            if (Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                ChapterID = Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                if (Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    PageLocationID = Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                    if (Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                    {
                                        PageNum = Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                    }
                                }
                            }

                        }

                        // Passes the five values to dfsdfrwerwe and stores PageLocationID in
                        // fgdf8567546. It then calls ldfdsaovueronote when dsfwsdrfr3432 exists
                        // and refreshes the snapshot list.
                        if ((Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(FolderID, SubCatID, ChapterID, PageLocationID, PageNum);
                            (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = PageLocationID;

                            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                            }

                            if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                            }
                          
                            // Clearing the search control and calling hdooweoseerc and
                            // HideDigitPopup run inside a try whose catch ignores any exception. A
                            // failure there still lets the method reach its final call.
                            try
                            {
                                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                                }

                                if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                {
                                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                                    {
                                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                                    }
                                }
                            }
                            catch
                            {

                            }
                            
                        }

                    }
                }
                
                

                
                    
                // Runs after both steps on every path that gets past the early returns, including
                // when either step was skipped for lack of items.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// Executes the actual "undo" command. 
        /// </summary>
        public override void Undo()
        {
            // Reverse of Redo, in two steps. First the cut items are put back into the sub-entry
            // named by the first cut item. Then the pasted items are taken out of the one named by
            // the first paste item, with the same removal work Redo does for cut items plus
            // dropping their pending tasks.
            string FolderID = null;
            string SubCatID = null;
            string ChapterID = null;
            string PageLocationID = null;
            int PageNum = 0;

            // Collects snapshot IDs of the restored cut items, which are reinstated in one call
            // after the loop.
            List<string> AllPastedSnapshotIds = new List<string>();

            if (_commandStack != null)
            {
                fdserwezdsfe MyControl = (Application.Current.MainWindow as mainWindow).allControls;
                // The restore step needs the main window, allControls, the libraries and at least
                // one cut item. If any is missing, it is skipped and the removal of pasted items
                // still runs.
                if (Application.Current.MainWindow as mainWindow != null && MyControl != null && (Application.Current.MainWindow as mainWindow).allLibs != null && this.UndoTobeCutSubCats.Count > 0)
                {
                    adsdsae21q323 Libs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // Only the first cut item's dfgsddfsgdgfd and dfgs4354fgdfgdfgfd pick the
                    // destination, the same values Redo used to find where the items were removed
                    // from.
                    FolderID = this.UndoTobeCutSubCats[0].dfgsddfsgdgfd;
                    SubCatID = this.UndoTobeCutSubCats[0].dfgs4354fgdfgdfgfd;
                    if (FolderID != null && SubCatID != null)
                    {
                        // The folder and sub-entry are found and prepared as in Redo, including
                        // the conditional kjfgh34fgdhhgf and fghfgh443rfgrnuy56tgh calls,
                        // dsfaszxcv232dsd and rte4rtertre.
                        for (int iFolderIndex = 0; iFolderIndex < Libs.sdfer3wer.Count; iFolderIndex++)
                        {
                            if (Libs.sdfer3wer[iFolderIndex].dsfsfsdf == FolderID)
                            {
                                if (Libs.sdfer3wer[iFolderIndex].sdfsdfsd == false)
                                {
                                    Libs.sdfer3wer[iFolderIndex].kjfgh34fgdhhgf();
                                }
                                Libs.dsfaszxcv232dsd();
                                for (int iSubCatIndex = 0; iSubCatIndex < Libs.sdfer3wer[iFolderIndex].sdf34e23fds.Count; iSubCatIndex++)
                                {
                                    if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].adfs234dfsdfd == SubCatID)
                                    {
                                        if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].hb4523dsdfds == false)
                                        {
                                            Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fghfgh443rfgrnuy56tgh();
                                        }
                                        Libs.sdfer3wer[iFolderIndex].rte4rtertre();

                                        // Restores cut items from last to first. Position holds
                                        // the tab index Redo recorded when it removed each item's
                                        // tab; an item Redo never found keeps whatever Position it
                                        // came with.
                                        for (int i = this.UndoTobeCutSubCats.Count - 1; i >=0 ; i--)
                                        {
                                            FolderID = this.UndoTobeCutSubCats[i].fdgs4dfgdfg;
                                            int PosIndex = this.UndoTobeCutSubCats[i].Position;

                                             if (Application.Current.MainWindow as mainWindow !=null && (Application.Current.MainWindow as mainWindow).allControls != null)
                                              {
                                                    // Detaches any background grid tagged with the
                                                    // item's ID, as Redo does.
                                                    for (int nMainGridIndex = 0; nMainGridIndex < MyControl.sfdsagrtytrytr.Count; nMainGridIndex++)
                                                    {

                                                    if (MyControl.sfdsagrtytrytr[nMainGridIndex].Tag != null && MyControl.sfdsagrtytrytr[nMainGridIndex].Tag.ToString() == FolderID)
                                                    {
                                                        MyControl.sfdsagrtytrytr[nMainGridIndex].IsWorkingOnBackgroundUI = false;
                                                        MyControl.sfdsagrtytrytr[nMainGridIndex].Tag=null;
                                                        break;
                                                    }
                                                }
                                               }

                                                // Uses the stored item, which Redo replaced with the
                                                // library's own instance whenever it found one.
                                                BookData.dsfgsedfsdfds343 MyCurrentBook = this.UndoTobeCutSubCats[i];
                                                // dfgshgddfgd runs only when dfgsdgdfgf is false,
                                                // before the item's IDs are read.
                                                if (MyCurrentBook.dfgsdgdfgf == false)
                                                {
                                                    MyCurrentBook.dfgshgddfgd();
                                                }


                                                List<string> AllSubCatIDs = new List<string>();
                                                AllSubCatIDs = MyCurrentBook.fdgdf454fdre();
                                                if (AllSubCatIDs != null && AllSubCatIDs.Count > 0)
                                                {
                                                    AllPastedSnapshotIds.AddRange(AllSubCatIDs);
                                                }
                                                // Removes the queued removal entries for the item,
                                                // and then its ID from dsferwer, DeletedSubCatIDs
                                                // and sdfjij3i43989sdifs. This takes back every
                                                // addition Redo's cut step made for it.
                                                for (int istop = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; istop >= 0; istop--)
                                                {
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[istop].ID == MyCurrentBook.fdgs4dfgdfg)
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(istop);
                                                    }
                                                }

                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(FolderID))
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Remove(FolderID);
                                                }

                                                if (SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(FolderID))
                                                {
                                                    SearchControl.MyNoteSearcher.DeletedSubCatIDs.Remove(FolderID);
                                                }

                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(FolderID))
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Remove(FolderID);
                                                }
                                           
                                                // Clears the flag and runs sgff45fdgfd,
                                                // fdg4543hdxcr342 and dfgdsfg454fdg454, the same
                                                // calls Redo makes on pasted items. Only then is the
                                                // item added back with fdghfd56455445gfh54.
                                                MyCurrentBook.dfg4354gdfgfd = false;
                                                MyCurrentBook.sgff45fdgfd();

                                                MyCurrentBook.fdg4543hdxcr342();
                                                MyCurrentBook.dfgdsfg454fdg454();

                                                Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fdghfd56455445gfh54(MyCurrentBook);                                  
                                                // Each pass overwrites adf4ygfgh54fg; after the loop
                                                // it holds the first cut item's ID.
                                                Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].adf4ygfgh54fg = MyCurrentBook.fdgs4dfgdfg;
                                                Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fhfg546hggfh5654gfg();
                                                
                                                // Each restored item goes back into the first tab
                                                // control tagged with SubCatID, at its own recorded
                                                // Position rather than the shared PosInt. The index
                                                // is clamped to the range 0 to Items.Count, so a
                                                // Position of 4 in a control now holding 2 items
                                                // becomes 2.
                                                if (Application.Current.MainWindow as mainWindow != null && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                {
                                                    for (int nMainGridIndex = 0; nMainGridIndex < MyControl.dfgdf345435.Count; nMainGridIndex++)
                                                    {
                                                        Interface.Tab.CustomTabControl MyTabControl = MyControl.dfgdf345435[nMainGridIndex];
                                                        if (MyTabControl != null)
                                                        {
                                                            if (MyTabControl.Tag != null && MyTabControl.Tag.ToString() == SubCatID)
                                                            {
                                                                PosInt = Math.Max(0, Math.Min(PosInt, MyTabControl.Items.Count));
                                                                PosIndex = Math.Max(0, Math.Min(PosIndex, MyTabControl.Items.Count));
                                                                MyTabControl.IsWorkingOnData = true;
                                                                MyTabControl.AddNewItem(MyCurrentBook, PosIndex);
                                                                MyTabControl.IsWorkingOnData = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }


                                        }
                                        // After the loop, dfgshgddfgd runs on the sub-entry's
                                        // ghdfg4534fgfdd when it is set.
                                        if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd != null)
                                        {
                                            Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd.dfgshgddfgd();
                                        }


                                        break;
                                    }
                                }
                                break;
                            }
                        }


                        // Reinstates snapshots of every restored item in one call. It sits inside
                        // the ID check, so an empty list is passed when nothing was restored.
                        if (Application.Current.MainWindow as mainWindow !=null)
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySnapShots!=null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(AllPastedSnapshotIds);
                            }
                        }
                       
                    }
                }


                // Second step: remove the pasted items. The locals are reset for it.
                FolderID = null;
                SubCatID = null;
                ChapterID = null;
                PageLocationID = null;
                PageNum = 0;

                // Snapshot IDs of the pasted items found in the library, removed in one call after
                // the loop.
                List<string> AllSnapshotIds = new List<string>();
                // Needs the main window, the libraries and at least one paste item. If any is
                // missing, the step is skipped and only the final call runs.
                if (Application.Current.MainWindow as mainWindow != null && (Application.Current.MainWindow as mainWindow).allLibs != null && this.UndoTobePasteSubCats.Count > 0)
                {
                    adsdsae21q323 Libs = (Application.Current.MainWindow as mainWindow).allLibs;
                    FolderID = this.UndoTobePasteSubCats[0].dfgsddfsgdgfd;
                    SubCatID = this.UndoTobePasteSubCats[0].dfgs4354fgdfgdfgfd;
                    MyControl = (Application.Current.MainWindow as mainWindow).allControls;
                    // Returning here also skips the refresh and the final
                    // sfajk3j249ifsokk3jkd9fisfs call.
                    if (FolderID == null || SubCatID == null || MyControl == null || Libs == null || this.UndoTobePasteSubCats.Count <= 0)
                    {
                        return;
                    }
                    if (FolderID != null && SubCatID != null)
                    {
                        for (int iFolderIndex = 0; iFolderIndex < Libs.sdfer3wer.Count; iFolderIndex++)
                        {
                            if (Libs.sdfer3wer[iFolderIndex].dsfsfsdf == FolderID)
                            {
                                if (Libs.sdfer3wer[iFolderIndex].sdfsdfsd == false)
                                {
                                    Libs.sdfer3wer[iFolderIndex].kjfgh34fgdhhgf();
                                }
                                // Records the target folder's ID in sdfsdf32343232sdf32, which is
                                // read back for navigation below. As in Redo's paste step,
                                // SubCatID then goes into y4543dsfs3432dfd.
                                Libs.sdfsdf32343232sdf32 = FolderID;
                                Libs.dsfaszxcv232dsd();
                                for (int iSubCatIndex = 0; iSubCatIndex < Libs.sdfer3wer[iFolderIndex].sdf34e23fds.Count; iSubCatIndex++)
                                {
                                    if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].adfs234dfsdfd == SubCatID)
                                    {
                                        if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].hb4523dsdfds == false)
                                        {
                                            Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fghfgh443rfgrnuy56tgh();
                                        }
                                        Libs.sdfer3wer[iFolderIndex].y4543dsfs3432dfd = SubCatID;
                                        Libs.sdfer3wer[iFolderIndex].rte4rtertre();

                                        // For each pasted item, last to first, the first library
                                        // entry whose fdgs4dfgdfg matches is taken, marked and
                                        // swapped into UndoTobePasteSubCats, so a later Redo
                                        // inserts that same instance. Items not found are left as
                                        // they are.
                                        for (int i = this.UndoTobePasteSubCats.Count - 1; i >= 0; i--)
                                        {
                                            FolderID = this.UndoTobePasteSubCats[i].fdgs4dfgdfg;
                                            for (int iPageIndex = 0; iPageIndex < Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dfgdf43dfg433.Count; iPageIndex++)
                                            {
                                                if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dfgdf43dfg433[iPageIndex].fdgs4dfgdfg == FolderID)
                                                {
                                                    BookData.dsfgsedfsdfds343 MyCurrentBook = Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dfgdf43dfg433[iPageIndex];


                                                    List<string> AllSubCatIDs = new List<string>();
                                                    AllSubCatIDs = MyCurrentBook.fdgdf454fdre();
                                                    if (AllSubCatIDs != null && AllSubCatIDs.Count > 0)
                                                    {
                                                        AllSnapshotIds.AddRange(AllSubCatIDs);
                                                    }
                                                    // Adds the ID to the sdfjij3i43989sdifs guard list,
                                                    // which Redo's paste step clears again.
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(FolderID))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Add(FolderID);
                                                    }


                                                    // Sets the flag and then runs dfgsdfgfd454fgf and
                                                    // dfgs43gfgh45, the same steps the constructor
                                                    // applies to cut items.
                                                    MyCurrentBook.dfg4354gdfgfd = true;
                                                    MyCurrentBook.dfgsdfgfd454fgf();
                                                    MyCurrentBook.dfgs43gfgh45();
                                                    UndoTobePasteSubCats[i] = MyCurrentBook;

                                                       // Detaches the first background grid tagged with
                                                       // this item's ID.
                                                       if (Application.Current.MainWindow as mainWindow !=null && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                        {
                                                              for (int nMainGridIndex = 0; nMainGridIndex < MyControl.sfdsagrtytrytr.Count; nMainGridIndex++)
                                                              {

                                                            if (MyControl.sfdsagrtytrytr[nMainGridIndex].Tag != null && MyControl.sfdsagrtytrytr[nMainGridIndex].Tag.ToString() == FolderID)
                                                            {
                                                                MyControl.sfdsagrtytrytr[nMainGridIndex].IsWorkingOnBackgroundUI = false;
                                                                MyControl.sfdsagrtytrytr[nMainGridIndex].Tag = null;
                                                                break;
                                                            }
                                                        }
                                                       }

                                                    // Clears old removal entries for the ID, so the four
                                                    // added below are the only ones left for it.
                                                    for (int istop = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; istop >= 0; istop--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[istop].ID == FolderID)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(istop);
                                                        }
                                                    }
                                                    
                                                    
                                                                // Drops pending tasks for the ID from the three
                                                                // shared lists under their locks, with the same
                                                                // matching rules as Redo's paste step.
                                                                lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                                {
                                                                    if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                                    {
                                                                        for (int iTaskIndex = mdsiowoeroriee.TaskList.Count - 1; iTaskIndex >= 0; iTaskIndex--)
                                                                        {
                                                                            if (mdsiowoeroriee.TaskList[iTaskIndex].IndexTaskType == IndexTask.TaskType.Index)
                                                                            {
                                                                                if (mdsiowoeroriee.TaskList[iTaskIndex].BookToken != null && mdsiowoeroriee.TaskList[iTaskIndex].BookToken.indexBook != null)
                                                                                {
                                                                                    if (mdsiowoeroriee.TaskList[iTaskIndex].BookToken.indexBook.ghfghfg545 == FolderID)
                                                                                    {
                                                                                        mdsiowoeroriee.TaskList.RemoveAt(iTaskIndex);
                                                                                    }
                                                                                }
                                                                            }

                                                                        }
                                                                    }

                                                                }

                                                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                                {

                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                    {
                                                                        for (int iTaskIndex = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; iTaskIndex >= 0; iTaskIndex--)
                                                                        {
                                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[iTaskIndex].ghfghfg545 == FolderID)
                                                                            {
                                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(iTaskIndex);
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                        lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                        {
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                            {
                                                                for (int iTaskIndex = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; iTaskIndex >= 0; iTaskIndex--)
                                                                {
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[iTaskIndex].indexBook.ghfghfg545 == FolderID)
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(iTaskIndex);
                                                                    }
                                                                }
                                                            }

                                                        }

                                                    // Queues the same four removal entries that Redo's
                                                    // cut step builds: the directory under
                                                    // mcmnjernj3948dfjisjdkjj3s3d, the '.xml' file and
                                                    // the directory under asdfsajk3jkjisjdfij3jkjskdfs,
                                                    // and the SearchSubCat entry with a null filename.
                                                    string str = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;

                                                    str = Path.Combine(str, MyCurrentBook.sdfsfd34dsfds);
                                                    str = Path.Combine(str, MyCurrentBook.dsfsdf34dsdsfd);
                                                    str = Path.Combine(str, MyCurrentBook.dfsgrd4534fdg56435fgfd);


                                                    RemoveFileInfo MyTobeDeleteFolder = new RemoveFileInfo();
                                                    MyTobeDeleteFolder.filename = str;
                                                    MyTobeDeleteFolder.ID = FolderID;
                                                    MyTobeDeleteFolder.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    MyTobeDeleteFolder.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteFolder))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteFolder);
                                                    }

                                                    str = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;

                                                    str = Path.Combine(str, MyCurrentBook.sdfsfd34dsfds);
                                                    str = Path.Combine(str, MyCurrentBook.dsfsdf34dsdsfd);
                                                    str = Path.Combine(str, MyCurrentBook.fdgs4dfgdfg + ".xml");

                                                    RemoveFileInfo MyTobeDeleteFile = new RemoveFileInfo();
                                                    MyTobeDeleteFile.filename = str;
                                                    MyTobeDeleteFile.ID = FolderID;
                                                    MyTobeDeleteFile.fileType = RemoveFileInfo.RemoveFileType.File;
                                                    MyTobeDeleteFile.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteFile))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteFile);
                                                    }


                                                    str = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;

                                                    str = Path.Combine(str, MyCurrentBook.sdfsfd34dsfds);
                                                    str = Path.Combine(str, MyCurrentBook.dsfsdf34dsdsfd);
                                                    str = Path.Combine(str, MyCurrentBook.dfsgrd4534fdg56435fgfd);


                                                    RemoveFileInfo MyTobeDeleteAnnoationFolder = new RemoveFileInfo();
                                                    MyTobeDeleteAnnoationFolder.filename = str;
                                                    MyTobeDeleteAnnoationFolder.ID = FolderID;
                                                    MyTobeDeleteAnnoationFolder.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    MyTobeDeleteAnnoationFolder.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteAnnoationFolder))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteAnnoationFolder);
                                                    }


                                                    RemoveFileInfo MyTobeDeleteSearchSubCat = new RemoveFileInfo();
                                                    MyTobeDeleteSearchSubCat.filename = null;
                                                    MyTobeDeleteSearchSubCat.ID = FolderID;
                                                    MyTobeDeleteSearchSubCat.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                                                    MyTobeDeleteSearchSubCat.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteSearchSubCat))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteSearchSubCat);
                                                    }


                                                    //note
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(FolderID))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(FolderID);
                                                    }

                                                    // Note-search state: after the ID has gone into
                                                    // dsferwer, a SearchNoteSubCat entry is queued and
                                                    // the ID is added to DeletedSubCatIDs. Each add is
                                                    // skipped when the ID is already present.
                                                    RemoveFileInfo MyTobeDeleteSearchNoteSubCat = new RemoveFileInfo();
                                                    MyTobeDeleteSearchNoteSubCat.filename = null;
                                                    MyTobeDeleteSearchNoteSubCat.ID = FolderID;
                                                    MyTobeDeleteSearchNoteSubCat.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                                                    MyTobeDeleteSearchNoteSubCat.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(MyTobeDeleteSearchNoteSubCat))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(MyTobeDeleteSearchNoteSubCat);
                                                    }
                                                    if (!SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(FolderID))
                                                    {
                                                        SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(FolderID);
                                                    }

                                                    //note

                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                    {
                                                        // Creates the shared five-second timer on first use,
                                                        // or restarts it when stopped, exactly as Redo's cut
                                                        // step does.
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                    }
                                                    else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled == false)
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                    }


                                                    // Unlike Redo's cut step, sgff45fdgfd also runs on
                                                    // the item here, before dhfdghf5465454 and
                                                    // fhfg546hggfh5654gfg run on the sub-entry.
                                                    MyCurrentBook.sgff45fdgfd();
                                                    Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].dhfdghf5465454(FolderID);
                                                    Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].fhfg546hggfh5654gfg();


                                                    // Removes the item's tab from the first control
                                                    // tagged with SubCatID and stores its index in
                                                    // PosInt, where Redo's paste step will insert again.
                                                    // The item's Position isn't changed.
                                                    if (Application.Current.MainWindow as mainWindow != null && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                    {
                                                        for (int nMainGridIndex = 0; nMainGridIndex < MyControl.dfgdf345435.Count; nMainGridIndex++)
                                                        {
                                                            Interface.Tab.CustomTabControl MyTabControl = MyControl.dfgdf345435[nMainGridIndex];
                                                            if (MyTabControl != null)
                                                            {
                                                                if (MyTabControl.Tag != null && MyTabControl.Tag.ToString() == SubCatID)
                                                                {
                                                                    for (int nTabItemIndex = 0; nTabItemIndex < MyTabControl.Items.Count; nTabItemIndex++)
                                                                    {
                                                                        if (MyTabControl.Items[nTabItemIndex] is Interface.Tab.CustomTabItem)
                                                                        {
                                                                            if ((MyTabControl.Items[nTabItemIndex] as Interface.Tab.CustomTabItem).Tag != null && (MyTabControl.Items[nTabItemIndex] as Interface.Tab.CustomTabItem).Tag.ToString() == FolderID)
                                                                            {
                                                                                PosInt = nTabItemIndex;
                                                                                MyTabControl.IsWorkingOnData = true;
                                                                                MyTabControl.Items.RemoveAt(nTabItemIndex);
                                                                                MyTabControl.IsWorkingOnData = false;
                                                                                break;
                                                                            }
                                                                        }
                                                                    }
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Stops scanning pages after the first match.
                                                    break;

                                                }
                                            }
                                        }
                                        // ChapterID is read from adf4ygfgh54fg as it stands after
                                        // the removals. dfgshgddfgd runs on ghdfg4534fgfdd before
                                        // PageLocationID is read, and PageNum keeps 0 when
                                        // sdfgfds54fggdfgdfg454fgf is null.
                                        ChapterID = Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].adf4ygfgh54fg;
                                        if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd != null)
                                        {
                                            Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd.dfgshgddfgd();
                                            PageLocationID = Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                            if (Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                            {
                                                PageNum=Libs.sdfer3wer[iFolderIndex].sdf34e23fds[iSubCatIndex].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }

                        // Removes the snapshots of every pasted item found, in one call; an empty
                        // list is passed when none was found.
                        if (Application.Current.MainWindow as mainWindow != null)
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySnapShots!=null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(AllSnapshotIds);
                            }
                        }
                          
                        // The navigation values are then taken from sdfsdf32343232sdf32 and from
                        // dsfoo32ro32o90s3 where its parts are present, as at the end of Redo, and
                        // they override the ones read above.
                        FolderID = Libs.sdfsdf32343232sdf32;
                        if (Libs.dsfoo32ro32o90s3!=null)
                        {
                            SubCatID = Libs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            if (Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                ChapterID = Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                if (Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    PageLocationID = Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                    if (Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                    {
                                    PageNum=Libs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                    }
                                }
                            }
                        }

                        // Same refresh sequence as Redo: dfsdfrwerwe with the five values,
                        // fgdf8567546, ldfdsaovueronote, RefreshItems, and a search reset whose
                        // exceptions are ignored.
                        if (Application.Current.MainWindow as mainWindow != null && (Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(FolderID, SubCatID, ChapterID, PageLocationID, PageNum);
                            (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = PageLocationID;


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

                                if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                {
                                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                                    {
                                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }
                    
                    }
                }


                // Final call after both steps, reached unless an early return fired.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
                

            }




        }
    }
}
