/*
 * Carries out and reverses a cut-and-paste of books between book containers, as one undoable item
 * on a FileCommandStack. The constructor copies the cut and paste lists and marks the cut books at
 * once by setting their flag and adding their IDs to a shared ID set. Redo removes the cut books
 * and inserts the pasted ones, and Undo restores the cut books and removes the pasted ones. Each
 * removal updates the container, the shared ID set, the RemoveFileInfo list, the search lists, the
 * snapshot view and the left and right tab controls, and each insertion clears those same records
 * again. Every book in a list is searched for in the one container named by the first book of that
 * list, and cut books get their tab index saved in Position so Undo can re-insert them there in
 * the opposite order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Shapes;
using SyleVia.BookData;
using System.IO;

namespace SyleVia.Controls
{
    /// <summary>
    /// Holds two book lists captured at construction. Redo and Undo walk them against the live
    /// library reached through the main window, so most of the work needs a mainWindow with allLibs
    /// and allControls set.
    /// </summary>
    public class CutAndPasteBookCommandItem : FileCommandItem
    {
        /// <summary>
        /// Tab index most recently removed or inserted in a right tab control by this command. Each
        /// book overwrites it, so after a multi-book Redo or Undo it holds only the last book's
        /// index; within this class it is read back only by the insert right after it is set in
        /// Redo's paste phase.
        /// </summary>
        public int PosInt = 0;
        /// <summary>
        /// Books removed by Redo and restored by Undo. The constructor replaces this with a copy of
        /// the caller's list, and Redo then swaps each entry for the container's own instance of
        /// the same book, so Undo re-inserts exactly the object the container held.
        /// </summary>
        private List<dfsdfderew> UndoTobeCutBooks = new List<dfsdfderew>();
        /// <summary>
        /// Books inserted by Redo and removed by Undo; Undo swaps each entry for the container's
        /// own instance, which a later Redo then inserts.
        /// </summary>
        private List<dfsdfderew> UndoTobePasteBooks = new List<dfsdfderew>();

        /// <summary>
        /// Both list arguments must be non-null, because the List copy constructor throws on null.
        /// The lists are copied but the book objects inside them are shared with the caller, so the
        /// marking done below also shows on the caller's books.
        /// </summary>
        public CutAndPasteBookCommandItem(FileCommandStack commandStack, List<dfsdfderew> ToBePasteBookList, List<dfsdfderew> ToBeCutBookList)
            : base(commandStack)
        {
            // Copied so that later adds, removes or reordering in the caller's list don't change
            // what Redo and Undo walk; the order is kept, and Redo relies on it when it walks cut
            // books backwards.
            UndoTobePasteBooks = new List<dfsdfderew>(ToBePasteBookList);
            UndoTobeCutBooks = new List<dfsdfderew>(ToBeCutBookList);

            // Prompt texts for redo and undo, taken from the localized string resources.
            RedoHint = Resources.Languages.Strings.RedoFileCutPaste;
            UndoHint = Resources.Languages.Strings.UndoFileCutPaste;

            //snap shot support
            List<string> SnapShotBooks = new List<string>();

            // Runs once at construction, before any Redo, so the cut books are marked and their
            // snapshots dropped right away. Each book adds its dsf3r3d to the snapshot list once,
            // and the marking block runs only for books whose ID is non-null and not yet in the
            // shared set sdfsdjij3i4jjdfs.
            for (int i = 0; i < ToBeCutBookList.Count; i++)
            {
                // Deduplicates the IDs for the snapshot call: cut list [A, B, A] gives [A, B]. A
                // null ID also passes this test once and is added, since List.Contains accepts
                // null.
                if (!SnapShotBooks.Contains(ToBeCutBookList[i].dsf3r3d))
                {
                    SnapShotBooks.Add(ToBeCutBookList[i].dsf3r3d);
                }
                // The set check marks each ID at most once: a second entry whose ID is already in
                // sdfsdjij3i4jjdfs, whether from this list or from an earlier command, is skipped.
                // Null IDs are skipped, so the set never gains a null here.
                if (ToBeCutBookList[i].dsf3r3d != null && !jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(ToBeCutBookList[i].dsf3r3d))
                {
                    // Order here: sadfji39o249290jiksdjfju9sduij3i2j4ijdisf runs first, then the
                    // flag fgfdgdfgfd goes true, then jkdfppo3por3kjldfksdf00342jdf00203 runs, and
                    // only then does the ID enter the shared set. Redo's cut phase sets the same
                    // flag and calls the same first method on the container's instance.
                    ToBeCutBookList[i].sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                    ToBeCutBookList[i].fgfdgdfgfd = true;
                    ToBeCutBookList[i].jkdfppo3por3kjldfksdf00342jdf00203();
                    // Recording the ID here is what lets the set check above skip it later; Redo's
                    // paste phase and Undo's restore remove it again.
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Add(ToBeCutBookList[i].dsf3r3d);
                }
            }

            // Snapshots are dropped only when at least one cut book was seen, so an empty cut list
            // leaves the snapshot view untouched. The list passed may hold one null entry when a
            // book had no ID.
            if (SnapShotBooks.Count > 0 && (Application.Current.MainWindow as mainWindow).mySnapShots != null)
            {
                (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(SnapShotBooks);
            }
        }

        /// <summary>
        /// Returns false for every newitem, null included, and reads or changes no state, so this
        /// item's lists are never altered by a merge attempt.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false; //not mergeable
        }

        /// <summary>
        /// Applies the cut and then the paste. The cut phase takes the books in UndoTobeCutBooks
        /// out of their container and tab, saving each tab index. The paste phase puts the books in
        /// UndoTobePasteBooks into their container and tab and then reselects the library's current
        /// page. An early return in the cut phase also skips the paste phase and the closing call
        /// to sfajk3j249ifsokk3jkd9fisfs.
        /// </summary>
        public override void Redo()
        {
            // With no command stack attached the method does nothing at all, not even the closing
            // shared call.
            if (_commandStack != null)
            {
                // These six locals are shared by both phases and reset between them, so values
                // found while cutting never reach the paste lookup or the final reselect.
                string xCollectionID = null;
                string xCollectionDataID = null;
                string xRightControlTag = null;
                string xBookID = null;
                string xPageEntryID = null;
                int Pageposition = 0;

                // Read once and reused by both phases for the left-side controls in
                // sfsdrfsdfrerewr and as a null guard; the right tab controls are looked up fresh
                // through the main window each time.
                fdserwezdsfe AllControls = (Application.Current.MainWindow as mainWindow).allControls;

                // The cut phase needs the main window to be a mainWindow with allLibs set.
                // Otherwise it is skipped, and the paste phase is tried with the same checks plus
                // a non-null AllControls.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    // An empty cut list skips the cut phase, because with no first book there is
                    // no container to look up.
                    if (UndoTobeCutBooks.Count > 0)
                    {
                        adsdsae21q323 AllLibs = (Application.Current.MainWindow as mainWindow).allLibs;

                        // The container comes from the first cut book only: its collection ID,
                        // collection data ID and right control tag. Every later book is searched
                        // for inside that same container, so a book stored in another one is not
                        // found and is left as it was.
                        xCollectionID = UndoTobeCutBooks[0].fgfdgdfgfddf;
                        xCollectionDataID = UndoTobeCutBooks[0].ghjntytyertre;
                        xRightControlTag = UndoTobeCutBooks[0].ghfghfg545;

                        // A missing key or missing control set ends all of Redo right here, not
                        // just the cut phase: the paste phase and the closing shared call are
                        // skipped.
                        if (xCollectionID == null || xCollectionDataID == null || xRightControlTag == null || AllControls == null)
                            return;

                        //snap shot support
                        List<string> SnapShotBooks = new List<string>();
                        // Unlike the constructor, there is no deduplication here: cut list [A, A]
                        // sends [A, A] to RemoveSnapshot.
                        for (int i = 0; i < UndoTobeCutBooks.Count; i++)
                        {
                            SnapShotBooks.Add(UndoTobeCutBooks[i].dsf3r3d);
                        }

                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(SnapShotBooks);
                        }

                        if (xCollectionID != null && xCollectionDataID != null && xRightControlTag != null)
                        {
                            // Linear search down three levels: the collection whose dsfsfsdf
                            // matches, its entry whose adfs234dfsdfd matches, then the container
                            // whose fdgs4dfgdfg matches. Only the first match at each level is
                            // used, because the breaks after each inner loop end the outer
                            // searches once a match has been handled.
                            for (int i = 0; i < AllLibs.sdfer3wer.Count; i++)
                            {
                                if (AllLibs.sdfer3wer[i].dsfsfsdf == xCollectionID)
                                {
                                    // Each level is prepared on demand: when its flag (sdfsdfsd
                                    // here, hb4523dsdfds and dfgsdgdfgf below) is false, its
                                    // method runs before its child list is read, so the search
                                    // below sees the list as that method leaves it.
                                    if (!AllLibs.sdfer3wer[i].sdfsdfsd)
                                    {
                                        AllLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                    }

                                    // Second level: the entry in the found collection whose
                                    // adfs234dfsdfd equals the first cut book's ghjntytyertre.
                                    for (int j = 0; j < AllLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                    {
                                        if (AllLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == xCollectionDataID)
                                        {
                                            if (!AllLibs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                            {
                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                            }

                                            // Third level: the container whose fdgs4dfgdfg equals
                                            // the right control tag; the cut books are searched
                                            // for in its sdf34dsfsd list.
                                            for (int k = 0; k < AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                            {
                                                if (AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == xRightControlTag)
                                                {
                                                    if (!AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf)
                                                    {
                                                        AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                                    }

                                                    // Walked from the last book to the first so that the
                                                    // tab indexes saved in Position stay valid when Undo
                                                    // re-inserts from first to last. Example: the tab
                                                    // holds A, B, C, D at 0 to 3 and the cut list is [B,
                                                    // D]. D is removed at 3 (Position 3), then B at 1
                                                    // (Position 1). Undo inserts B at 1, giving A, B, C,
                                                    // then D at 3, giving A, B, C, D. This works when
                                                    // the list is in ascending tab order.
                                                    for (int l = UndoTobeCutBooks.Count - 1; l >= 0; l--)
                                                    {
                                                        //get the book id
                                                        xBookID = UndoTobeCutBooks[l].dsf3r3d;

                                                        // Finds the book by dsf3r3d in the container. When
                                                        // no entry matches, nothing is done for this book
                                                        // and the walk moves on to the previous one.
                                                        for (int m = 0; m < AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; m++)
                                                        {
                                                            if (AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d == xBookID)
                                                            {
                                                                // The flag is set and
                                                                // sadfji39o249290jiksdjfju9sduij3i2j4ijdisf is
                                                                // called on the container's own instance, which may
                                                                // be a different object from the one in the cut
                                                                // list.
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].fgfdgdfgfd = true;
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();

                                                                // The guarded add keeps the shared set free of
                                                                // duplicates, since the constructor may already have
                                                                // added this ID.
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(xBookID))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Add(xBookID);
                                                                }

                                                                //remove lefttabcontrol item
                                                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                                {
                                                                    // Finds the first left-side control whose Tag text
                                                                    // equals the book ID and detaches it: each child in
                                                                    // igosooerweoowg loses its Tag and Source,
                                                                    // sdfs3432dfgsdfsfd32sfds goes false, and the
                                                                    // control's own Tag is cleared so it no longer
                                                                    // matches this ID. A control with a null Tag is
                                                                    // skipped, and only the first match is handled.
                                                                    for (int x = 0; x < AllControls.sfsdrfsdfrerewr.Count; x++)
                                                                    {
                                                                        if (AllControls.sfsdrfsdfrerewr[x].Tag != null
                                                                            && AllControls.sfsdrfsdfrerewr[x].Tag.ToString() == xBookID)
                                                                        {
                                                                            for (int y = 0; y < AllControls.sfsdrfsdfrerewr[x].igosooerweoowg.Count; y++)
                                                                            {
                                                                                AllControls.sfsdrfsdfrerewr[x].igosooerweoowg[y].Tag = null;
                                                                                AllControls.sfsdrfsdfrerewr[x].igosooerweoowg[y].Source = null;
                                                                            }
                                                                            AllControls.sfsdrfsdfrerewr[x].sdfs3432dfgsdfsfd32sfds = false;
                                                                            AllControls.sfsdrfsdfrerewr[x].Tag = null;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                                //end

                                                                //Remove Index Item
                                                                dfsdfderew ToRemovedIndexItem = AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m];

                                                                // fghfdg54645ghfg is turned off and
                                                                // jkdfppo3por3kjldfksdf00342jdf00203 is called on
                                                                // the removed item before its file entries are built
                                                                // from its fields below.
                                                                ToRemovedIndexItem.fghfdg54645ghfg = false;
                                                                ToRemovedIndexItem.jkdfppo3por3kjldfksdf00342jdf00203();

                                                                //remove data->RemoveFileNames
                                                                for (int n = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; n >= 0; n--)
                                                                {
                                                                    // Entries already recorded for this ID are dropped
                                                                    // first. The walk goes backwards so that RemoveAt
                                                                    // doesn't shift entries not yet checked, and the
                                                                    // entries added below replace them with fresh
                                                                    // timestamps.
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[n].ID == xBookID)
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(n);
                                                                    }
                                                                }

                                                                // First path: the root mcmnjernj3948dfjisjdkjj3s3d
                                                                // joined with the book's three path parts
                                                                // kyuhj5efdrkj43234df23, jkhjhk54x45342543fdg3nyhj
                                                                // and jkhjg43543s435u6fhrf. Path.Combine throws on a
                                                                // null part and drops earlier parts when a later
                                                                // part is rooted, so each part must be a non-null
                                                                // relative name here.
                                                                string strFolderName;
                                                                strFolderName = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.kyuhj5efdrkj43234df23);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.jkhjhk54x45342543fdg3nyhj);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.jkhjg43543s435u6fhrf);

                                                                // The file name gfhgf5645654fghgf is optional. When
                                                                // it is null, no entry is recorded for this first
                                                                // path, and the remaining entries are still
                                                                // recorded.
                                                                if (ToRemovedIndexItem.gfhgf5645654fghgf != null)
                                                                {
                                                                    strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.gfhgf5645654fghgf);
                                                                    // Every entry is stamped with DateTime.Now.Ticks and
                                                                    // added only when the list holds no equal entry;
                                                                    // whether a different TimeTick makes an entry
                                                                    // unequal depends on how RemoveFileInfo compares.
                                                                    RemoveFileInfo ri = new RemoveFileInfo();
                                                                    ri.filename = strFolderName;
                                                                    ri.ID = xBookID;
                                                                    ri.fileType = RemoveFileInfo.RemoveFileType.File;
                                                                    ri.TimeTick = DateTime.Now.Ticks;
                                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri))
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri);
                                                                    }
                                                                }

                                                                // Second path: the root
                                                                // asdfsajk3jkjisjdfij3jkjskdfs, the same three
                                                                // parts, then the book ID plus ".xml"; an ID b1 ends
                                                                // the path in b1.xml.
                                                                strFolderName = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.kyuhj5efdrkj43234df23);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.jkhjhk54x45342543fdg3nyhj);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.jkhjg43543s435u6fhrf);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.dsf3r3d + ".xml");

                                                                RemoveFileInfo ri2 = new RemoveFileInfo();
                                                                ri2.filename = strFolderName;
                                                                ri2.ID = xBookID;
                                                                ri2.fileType = RemoveFileInfo.RemoveFileType.File;
                                                                ri2.TimeTick = DateTime.Now.Ticks;
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri2))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri2);
                                                                }

                                                                // Third path: the same root and parts ending in the
                                                                // bare ID, recorded as a Directory entry rather than
                                                                // a File entry.
                                                                strFolderName = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.kyuhj5efdrkj43234df23);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.jkhjhk54x45342543fdg3nyhj);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.jkhjg43543s435u6fhrf);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, ToRemovedIndexItem.dsf3r3d);

                                                                RemoveFileInfo ri3 = new RemoveFileInfo();
                                                                ri3.filename = strFolderName;
                                                                ri3.ID = xBookID;
                                                                ri3.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                                ri3.TimeTick = DateTime.Now.Ticks;
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri3))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri3);
                                                                }

                                                                // The two search entries carry only the ID: filename
                                                                // stays null for SearchBook here and for
                                                                // SearchNoteBook below.
                                                                RemoveFileInfo ri4 = new RemoveFileInfo();
                                                                ri4.filename = null;
                                                                ri4.ID = xBookID;
                                                                ri4.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                                                                ri4.TimeTick = DateTime.Now.Ticks;
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri4))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri4);
                                                                }

                                                                //删除前次的搜索缓存文件信息(如果有）
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(xBookID))
                                                                {
                                                                    // The ID also goes into asdfjiskjk3ijsdfs.debddsfe
                                                                    // and into the note searcher's DeletedBookIDs, each
                                                                    // through a guarded add; Redo's paste phase and
                                                                    // Undo's restore take it out of both again.
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(xBookID);
                                                                }

                                                                RemoveFileInfo ri5 = new RemoveFileInfo();
                                                                ri5.filename = null;
                                                                ri5.ID = xBookID;
                                                                ri5.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                                                                ri5.TimeTick = DateTime.Now.Ticks;
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri5))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri5);
                                                                }

                                                                if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(xBookID))
                                                                {
                                                                    SearchControl.MyNoteSearcher.DeletedBookIDs.Add(xBookID);
                                                                }

                                                                // One shared DispatcherTimer with a 5-second
                                                                // interval and skjkksdjfiiiii399dsf8934sdf as its
                                                                // Tick handler. It is created and wired only once,
                                                                // and later passes only re-enable a stopped timer,
                                                                // so the handler is never attached twice. As a
                                                                // DispatcherTimer, it raises Tick on the dispatcher
                                                                // of the thread that created it.
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                                }
                                                                else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                                                {
                                                                    // Re-enables and starts a timer that exists but is
                                                                    // stopped; a timer that is already running is left
                                                                    // alone, so its current countdown is not restarted.
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                                }

                                                                // Swaps the stored entry for the container's own
                                                                // instance. Undo's restore re-adds
                                                                // UndoTobeCutBooks[l] directly without searching, so
                                                                // this is what makes it put back the very object the
                                                                // container held, together with the Position saved
                                                                // below.
                                                                UndoTobeCutBooks[l] = AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m];

                                                                // Then the book's own two methods run, the
                                                                // container's dgf43dfg435324fdgd is given the book
                                                                // ID, and the container's dfgdsfg454fdg454 runs;
                                                                // Undo's restore hands the book back with
                                                                // dsgdf43543fgfd and runs the same dfgdsfg454fdg454.
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].jkdfppo3por3kjldfksdf00342jdf00203();
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].asdfaij32483dsfhuhu2343298s9fj234();
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dgf43dfg435324fdgd(xBookID);
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();

                                                                //为了下一次处理本次被删除的项目
                                                                if (!(Application.Current.MainWindow is mainWindow) || (Application.Current.MainWindow as mainWindow).allControls == null)
                                                                    break;

                                                                //find out the right control
                                                                for (int x = 0; x < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; x++)
                                                                {
                                                                    // Right tab controls are matched by Tag text against
                                                                    // the right control tag; only the first match is
                                                                    // searched for the book's tab item.
                                                                    Tab.Right.RightTabControl pRightTabControl = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[x];
                                                                    if (pRightTabControl != null && pRightTabControl.Tag != null && pRightTabControl.Tag.ToString() == xRightControlTag)
                                                                    {
                                                                        for (int y = 0; y < pRightTabControl.Items.Count; y++)
                                                                        {
                                                                            // Finds the tab item whose Tag text equals the book
                                                                            // ID; items that are not RightTabItem or have a null
                                                                            // Tag are skipped. If none matches, the book's
                                                                            // Position keeps whatever value it already held.
                                                                            if (pRightTabControl.Items[y] is Tab.Right.RightTabItem
                                                                                && (pRightTabControl.Items[y] as Tab.Right.RightTabItem).Tag != null
                                                                                && (pRightTabControl.Items[y] as Tab.Right.RightTabItem).Tag.ToString() == xBookID)
                                                                            {
                                                                                // The index is stored both in PosInt and on the
                                                                                // book; only the copy on the book reaches Undo,
                                                                                // which reads each book's Position.
                                                                                PosInt = y;
                                                                                //save the position
                                                                                UndoTobeCutBooks[l].Position = y;

                                                                                //screen
                                                                                pRightTabControl.IsWorkingOnData = true;
                                                                                // The removal is wrapped in IsWorkingOnData true and
                                                                                // then false, the same wrapping used around every
                                                                                // tab insert and remove in this class.
                                                                                pRightTabControl.Items.RemoveAt(y);
                                                                                pRightTabControl.IsWorkingOnData = false;

                                                                                // Stops at the first matching tab item, so a second
                                                                                // item with the same ID stays in the tab.
                                                                                break;
                                                                            }
                                                                        }
                                                                        // Stops after the first right tab control with the
                                                                        // matching tag, whether or not an item was found in
                                                                        // it.
                                                                        break;
                                                                    }
                                                                }

                                                                // Ends the search for this book once its entry is
                                                                // handled, so a second entry with the same ID stays
                                                                // in the container.
                                                                break;
                                                            }
                                                        }

                                                        // Moves on to the next, earlier cut book.
                                                        continue; //for: multiple items
                                                    }
                                                    // Reached after every cut book has been handled; it
                                                    // ends the container search, so a later container
                                                    // with the same tag is not touched.
                                                    break;
                                                }
                                            }

                                            // Stops after the first matching collection entry.
                                            break;
                                        }
                                    }

                                    // Stops after the first matching collection.
                                    break;
                                }
                            }
                        }
                    }
                }

                // Clears the cut phase's lookups so that nothing found while cutting reaches the
                // paste lookup or the reselect call.
                xCollectionID = null;
                xCollectionDataID = null;
                xRightControlTag = null;
                xBookID = null;
                xPageEntryID = null;
                Pageposition = 0;

                // The paste phase also needs AllControls. When it is null the phase is skipped,
                // though Redo still makes its closing shared call.
                if (Application.Current.MainWindow is mainWindow && AllControls != null && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    // An empty paste list skips both the insert and the reselect. Otherwise the
                    // snapshot view first gets CopySnapshot with the whole book list and then
                    // ReinstallSnapshot with their IDs, in that order, before any library change.
                    if (UndoTobePasteBooks.Count > 0)
                    {
                        //snap shot support
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(UndoTobePasteBooks);
                        }

                        adsdsae21q323 AllLibs = (Application.Current.MainWindow as mainWindow).allLibs;

                        // As in the cut phase, the first paste book alone names the container that
                        // receives every paste book.
                        xCollectionID = UndoTobePasteBooks[0].fgfdgdfgfddf;
                        xCollectionDataID = UndoTobePasteBooks[0].ghjntytyertre;
                        xRightControlTag = UndoTobePasteBooks[0].ghfghfg545;

                        //snap shot support
                        List<string> SnapShotBooks = new List<string>();
                        for (int i = 0; i < UndoTobePasteBooks.Count; i++)
                        {
                            SnapShotBooks.Add(UndoTobePasteBooks[i].dsf3r3d);
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(SnapShotBooks);
                        }

                        // Unlike the cut phase, null keys don't end Redo: the insert loop is
                        // skipped, but the reselect below still runs with whatever the library
                        // reports.
                        if (xCollectionID != null && xCollectionDataID != null && xRightControlTag != null)
                        {
                            for (int i = 0; i < AllLibs.sdfer3wer.Count; i++)
                            {
                                if (AllLibs.sdfer3wer[i].dsfsfsdf == xCollectionID)
                                {
                                    if (!AllLibs.sdfer3wer[i].sdfsdfsd)
                                    {
                                        AllLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                    }

                                    // Records the matched collection as the library's current one
                                    // through sdfsdf32343232sdf32 and dsfaszxcv232dsd; the
                                    // reselect after the loops reads this value back. The cut
                                    // phase sets none of these current-item fields.
                                    AllLibs.sdfsdf32343232sdf32 = xCollectionID;
                                    AllLibs.dsfaszxcv232dsd();

                                    for (int j = 0; j < AllLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                    {
                                        if (AllLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == xCollectionDataID)
                                        {
                                            if (!AllLibs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                            {
                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                            }

                                            // The same is done one level down: the entry's ID goes
                                            // into the collection's y4543dsfs3432dfd, and
                                            // rte4rtertre runs.
                                            AllLibs.sdfer3wer[i].y4543dsfs3432dfd = xCollectionDataID;
                                            AllLibs.sdfer3wer[i].rte4rtertre();

                                            for (int k = 0; k < AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                            {
                                                if (AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == xRightControlTag)
                                                {
                                                    if (!AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf)
                                                    {
                                                        AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                                    }

                                                    // And for the container: the right control tag goes
                                                    // into the entry's adf4ygfgh54fg, and
                                                    // fhfg546hggfh5654gfg runs.
                                                    AllLibs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = xRightControlTag;
                                                    AllLibs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                    // Pasted books are walked from first to last, so
                                                    // when their saved positions ascend, each insert
                                                    // lands at its own index without a later insert
                                                    // shifting an earlier one.
                                                    for (int l = 0; l < UndoTobePasteBooks.Count; l++)
                                                    {
                                                        // The listed object itself is inserted, not one
                                                        // looked up in the container; after an Undo this is
                                                        // the container's own instance, which Undo stored
                                                        // back into the list.
                                                        dfsdfderew TobePaste = UndoTobePasteBooks[l];

                                                        xBookID = TobePaste.dsf3r3d;

                                                        //remove lefttabcontrol item
                                                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                        {
                                                            // Same left-side detach as in the cut phase, done
                                                            // here for the pasted book's ID.
                                                            for (int x = 0; x < AllControls.sfsdrfsdfrerewr.Count; x++)
                                                            {
                                                                if (AllControls.sfsdrfsdfrerewr[x].Tag != null
                                                                    && AllControls.sfsdrfsdfrerewr[x].Tag.ToString() == xBookID)
                                                                {
                                                                    for (int y = 0; y < AllControls.sfsdrfsdfrerewr[x].igosooerweoowg.Count; y++)
                                                                    {
                                                                        AllControls.sfsdrfsdfrerewr[x].igosooerweoowg[y].Tag = null;
                                                                        AllControls.sfsdrfsdfrerewr[x].igosooerweoowg[y].Source = null;
                                                                    }
                                                                    AllControls.sfsdrfsdfrerewr[x].sdfs3432dfgsdfsfd32sfds = false;
                                                                    AllControls.sfsdrfsdfrerewr[x].Tag = null;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        //end

                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(xBookID))
                                                        {
                                                            // The ID leaves the shared set; checking with
                                                            // Contains first means an absent ID is simply
                                                            // skipped.
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Remove(xBookID);
                                                        }

                                                        //remove data->RemoveFileNames
                                                        for (int n = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; n >= 0; n--)
                                                        {
                                                            // File and search entries recorded for this ID,
                                                            // whether by an earlier cut or by an undone paste,
                                                            // are dropped, so a book that is back in a container
                                                            // keeps no entry in that list.
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[n].ID == TobePaste.dsf3r3d)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(n);
                                                            }
                                                        }

                                                        //删除前次的搜索缓存文件信息(如果有）
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(xBookID))
                                                        {
                                                            // Reverses the two search-list adds that were made
                                                            // when the book was removed.
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Remove(xBookID);
                                                        }

                                                        if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(xBookID))
                                                        {
                                                            SearchControl.MyNoteSearcher.DeletedBookIDs.Remove(xBookID);
                                                        }

                                                        // The flag is cleared and
                                                        // asfdsajiu32488dsfjij3i4j238udsfu32423df is called
                                                        // before the book is handed to the container.
                                                        TobePaste.fgfdgdfgfd = false;
                                                        TobePaste.asfdsajiu32488dsfjij3i4j238udsfu32423df();

                                                        //make free ate the memory
                                                        if ((TobePaste.gfhgf5645654fghgf != null && !TobePaste.fgh43486bgrd4)
                                                            || (TobePaste.gfhgf5645654fghgf != null && !TobePaste.fgh5776gf33))
                                                        {
                                                            // Runs when gfhgf5645654fghgf is set and at least
                                                            // one of fgh43486bgrd4 and fgh5776gf33 is false; the
                                                            // two-part test equals gfhgf5645654fghgf != null &&
                                                            // !(fgh43486bgrd4 && fgh5776gf33). Example: with a
                                                            // file name set and the flags true and false, this
                                                            // block runs; with a null file name, it never runs.
                                                            // The steps below drop cached entries and pending
                                                            // Index tasks for this ID, each list under its own
                                                            // lock.
                                                            TobePaste.asdfaij32483dsfhuhu2343298s9fj234();
                                                            // Each shared list is changed only while its own
                                                            // lock object is held, and the locks are taken one
                                                            // after another, never nested, so this block never
                                                            // holds two at once. Each walk goes backwards so
                                                            // that RemoveAt skips no entry.
                                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                {
                                                                    for (int z = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; z >= 0; z--)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[z].dsf3r3d == xBookID)
                                                                        {
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(z);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // Entries in sdfjj3ijijskdfjikji3j4isfjkj343dfd are
                                                            // matched through indexBook.dsf3r3d rather than
                                                            // through an ID on the entry itself.
                                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                                {
                                                                    for (int z = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; z >= 0; z--)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[z].indexBook.dsf3r3d == xBookID)
                                                                        {
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(z);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // Only tasks of type Index whose BookToken and
                                                            // indexBook are non-null and whose ID matches are
                                                            // removed; tasks of other types for the same book
                                                            // stay in TaskList.
                                                            lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                            {
                                                                if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                                {
                                                                    for (int n = mdsiowoeroriee.TaskList.Count - 1; n >= 0; n--)
                                                                    {
                                                                        if (mdsiowoeroriee.TaskList[n].IndexTaskType == IndexTask.TaskType.Index
                                                                            && mdsiowoeroriee.TaskList[n].BookToken != null
                                                                            && mdsiowoeroriee.TaskList[n].BookToken.indexBook != null
                                                                            && mdsiowoeroriee.TaskList[n].BookToken.indexBook.dsf3r3d == xBookID)
                                                                        {
                                                                            mdsiowoeroriee.TaskList.RemoveAt(n);
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            //重置某本书的缓存
                                                            TobePaste.sjdfjk32492398889sdfji3248sdfuiu342();
                                                        }

                                                        // Hands the book to the container through
                                                        // dsgdf43543fgfd, then calls
                                                        // dsfgjoeorewo939jndsf93sdf32 with false on the
                                                        // book; Undo's restore uses the same container call
                                                        // but not this second one.
                                                        AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dsgdf43543fgfd(TobePaste);

                                                        TobePaste.dsfgjoeorewo939jndsf93sdf32(false);

                                                        // Only the first pasted book becomes the container's
                                                        // fdsg435hjghf56fgf, so with [P, Q] the value is P's
                                                        // ID; dfgdsfg454fdg454 still runs after every book.
                                                        if (l == 0)
                                                        {
                                                            AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf = TobePaste.dsf3r3d;
                                                        }
                                                        AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();

                                                        // Inserts the tab item into the first right tab
                                                        // control whose Tag text matches; with no match, the
                                                        // book is in the container but has no tab item.
                                                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                        {
                                                            for (int x = 0; x < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; x++)
                                                            {
                                                                Tab.Right.RightTabControl pRightTabControl = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[x];
                                                                if (pRightTabControl != null && pRightTabControl.Tag != null && pRightTabControl.Tag.ToString() == xRightControlTag)
                                                                {
                                                                    // Clamps the saved Position into 0..Items.Count.
                                                                    // Example with 4 items: Position -2 gives 0,
                                                                    // Position 2 gives 2, and Position 9 gives 4, which
                                                                    // appends at the end.
                                                                    PosInt = Math.Min(Math.Max(0, TobePaste.Position), pRightTabControl.Items.Count);
                                                                    pRightTabControl.IsWorkingOnData = true;
                                                                    pRightTabControl.AddNewItem(TobePaste, PosInt);
                                                                    pRightTabControl.IsWorkingOnData = false;
                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        //address the hightlight
                                                        xPageEntryID = AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf;
                                                        // The highlight target is the container's
                                                        // fdsg435hjghf56fgf, and Pageposition comes from
                                                        // sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg when that
                                                        // member exists. These values are kept unless the
                                                        // library's current chain below supplies its own.
                                                        if (AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf != null)
                                                        {
                                                            Pageposition = AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                        }

                                                        // Moves on to the next pasted book.
                                                        continue; //for: multiple items
                                                    }
                                                    // Ends the container search once the paste list is
                                                    // done.
                                                    break;
                                                }
                                            }

                                            // Stops after the first matching collection entry.
                                            break;
                                        }
                                    }

                                    // Stops after the first matching collection.
                                    break;
                                }
                            }
                        }

                        // The reselect values come from the library's current state, not from the
                        // paste keys: first the collection ID set during the search, then, level
                        // by level while each level is non-null, the current entry's
                        // y4543dsfs3432dfd, its dsfsdfs33qdcgdfds.adf4ygfgh54fg, and the page
                        // values under ghdfg4534fgfdd. A null level leaves the deeper locals at
                        // what the loop set.
                        xCollectionID = AllLibs.sdfsdf32343232sdf32;
                        if (AllLibs.dsfoo32ro32o90s3 != null)
                        {
                            xCollectionDataID = AllLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            if (AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                xRightControlTag = AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                if (AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    xPageEntryID = AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                    if (AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                    {
                                        Pageposition = AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                    }
                                }
                            }
                        }

                        // Passes the five values to dfsdfrwerwe and stores the page ID in
                        // fgdf8567546. Then, when each exists, dsfwsdrfr3432 runs ldfdsaovueronote
                        // and the snapshot view refreshes.
                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(xCollectionID,
                                                                                         xCollectionDataID,
                                                                                         xRightControlTag,
                                                                                         xPageEntryID, Pageposition);

                            (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = xPageEntryID;
                            if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                            }

                            if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                            }

                            // Clearing the search control and calling hdooweoseerc and
                            // HideDigitPopup run under a catch-all, so any exception there is
                            // swallowed and Redo still reaches its closing shared call.
                            try
                            {
                                if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();

                                if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                                }
                            }
                            catch { }

                        }
                    }
                }

                // Runs after both phases whenever a command stack is attached, unless the cut
                // phase returned early.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// Reverses Redo. The cut books go back into their container and tab at their saved
        /// Position, then the pasted books are taken out of theirs and recorded for removal the
        /// same way Redo records cut books. The phases run in the same order as in Redo: the
        /// restore comes first and the removal second.
        /// </summary>
        public override void Undo()
        {
            // With no command stack attached, nothing happens.
            if (_commandStack != null)
            {

                string xCollectionID = null;
                string xCollectionDataID = null;
                string xRightControlTag = null;
                string xBookID = null;
                string xPageEntryID = null;
                int Pageposition = 0;
                // As in Redo, AllControls is read once and used by both phases.
                fdserwezdsfe AllControls = (Application.Current.MainWindow as mainWindow).allControls;

                // The restore phase needs a mainWindow with allControls and allLibs; otherwise it
                // is skipped, and the removal phase makes its own checks.
                if (Application.Current.MainWindow is mainWindow && AllControls != null && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    // The keys come from the first cut book only, so every cut book is put back
                    // into the container those keys name.
                    if (UndoTobeCutBooks.Count > 0)
                    {
                        adsdsae21q323 AllLibs = (Application.Current.MainWindow as mainWindow).allLibs;

                        xCollectionID = UndoTobeCutBooks[0].fgfdgdfgfddf;
                        xCollectionDataID = UndoTobeCutBooks[0].ghjntytyertre;
                        xRightControlTag = UndoTobeCutBooks[0].ghfghfg545;

                        // Null keys skip the restore loop, but unlike Redo's cut phase they don't
                        // end Undo, so the removal phase still runs.
                        if (xCollectionID != null && xCollectionDataID != null && xRightControlTag != null)
                        {
                            //snap shot support
                            List<string> SnapShotBooks = new List<string>();
                            // Snapshots for the restored books are brought back with
                            // ReinstallSnapshot, the counterpart of the RemoveSnapshot calls made
                            // for them earlier; the IDs are not deduplicated.
                            for (int i = 0; i < UndoTobeCutBooks.Count; i++)
                            {
                                SnapShotBooks.Add(UndoTobeCutBooks[i].dsf3r3d);
                            }
                            if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(SnapShotBooks);
                            }

                            // Same three-level search with on-demand calls as in Redo, but the
                            // library's current collection, entry and container are not changed.
                            for (int i = 0; i < AllLibs.sdfer3wer.Count; i++)
                            {
                                if (AllLibs.sdfer3wer[i].dsfsfsdf == xCollectionID)
                                {
                                    if (!AllLibs.sdfer3wer[i].sdfsdfsd)
                                    {
                                        AllLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                    }

                                    for (int j = 0; j < AllLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                    {
                                        if (AllLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == xCollectionDataID)
                                        {
                                            if (!AllLibs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                            {
                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                            }

                                            for (int k = 0; k < AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                            {
                                                if (AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == xRightControlTag)
                                                {
                                                    if (!AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf)
                                                    {
                                                        AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                                    }

                                                    // Walked from the start, the reverse of the order Redo
                                                    // used when it removed the books and recorded their
                                                    // positions.
                                                    for (int l = 0; l < UndoTobeCutBooks.Count; l++)
                                                    {
                                                        //get the book id
                                                        xBookID = UndoTobeCutBooks[l].dsf3r3d;

                                                        // The Position saved by Redo's cut phase, or the
                                                        // value the book already held if Redo never found
                                                        // its tab item.
                                                        int CutPosition = UndoTobeCutBooks[l].Position;

                                                        //remove lefttabcontrol item
                                                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                        {
                                                            // Same left-side detach as in Redo, done for the
                                                            // restored book's ID.
                                                            for (int x = 0; x < AllControls.sfsdrfsdfrerewr.Count; x++)
                                                            {
                                                                if (AllControls.sfsdrfsdfrerewr[x].Tag != null
                                                                    && AllControls.sfsdrfsdfrerewr[x].Tag.ToString() == xBookID)
                                                                {
                                                                    for (int y = 0; y < AllControls.sfsdrfsdfrerewr[x].igosooerweoowg.Count; y++)
                                                                    {
                                                                        AllControls.sfsdrfsdfrerewr[x].igosooerweoowg[y].Tag = null;
                                                                        AllControls.sfsdrfsdfrerewr[x].igosooerweoowg[y].Source = null;
                                                                    }
                                                                    AllControls.sfsdrfsdfrerewr[x].sdfs3432dfgsdfsfd32sfds = false;
                                                                    AllControls.sfsdrfsdfrerewr[x].Tag = null;
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        //end

                                                        dfsdfderew TobePaste = UndoTobeCutBooks[l];

                                                        CutPosition = TobePaste.Position;

                                                        // Reverses the marking done by the constructor and
                                                        // Redo: the ID leaves the shared set, and fgfdgdfgfd
                                                        // goes false.
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(xBookID))
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Remove(xBookID);
                                                        }

                                                        TobePaste.fgfdgdfgfd = false;

                                                        //remove data->RemoveFileNames
                                                        for (int n = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; n >= 0; n--)
                                                        {
                                                            // Drops every file and search entry recorded for
                                                            // this ID, so a book that is back in a container
                                                            // keeps none in that list.
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[n].ID == TobePaste.dsf3r3d)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(n);
                                                            }
                                                        }

                                                        //删除前次的搜索缓存文件信息(如果有）
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(xBookID))
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Remove(xBookID);
                                                        }

                                                        // Takes the ID out of both search lists it was added
                                                        // to when it was removed.
                                                        if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(xBookID))
                                                        {
                                                            SearchControl.MyNoteSearcher.DeletedBookIDs.Remove(xBookID);
                                                        }

                                                        //make free ate the memory
                                                        if (((TobePaste.gfhgf5645654fghgf != null && !TobePaste.fgh43486bgrd4)
                                                            || (TobePaste.gfhgf5645654fghgf != null && !TobePaste.fgh5776gf33))
                                                           )
                                                        {
                                                            // Same condition and cache clearing as in Redo's
                                                            // paste phase. Here
                                                            // asdfaij32483dsfhuhu2343298s9fj234 runs after the
                                                            // three locked removals, just before
                                                            // sjdfjk32492398889sdfji3248sdfuiu342, whereas
                                                            // Redo's paste phase calls it before them.
                                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                {
                                                                    for (int z = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; z >= 0; z--)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[z].dsf3r3d == xBookID)
                                                                        {
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(z);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                                {
                                                                    for (int z = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; z >= 0; z--)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[z].indexBook.dsf3r3d == xBookID)
                                                                        {
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(z);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // Only Index tasks for this book are removed from
                                                            // TaskList, under AddOrRemoveTaskLock.
                                                            lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                            {
                                                                if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                                {
                                                                    for (int n = mdsiowoeroriee.TaskList.Count - 1; n >= 0; n--)
                                                                    {
                                                                        if (mdsiowoeroriee.TaskList[n].IndexTaskType == IndexTask.TaskType.Index
                                                                            && mdsiowoeroriee.TaskList[n].BookToken != null
                                                                            && mdsiowoeroriee.TaskList[n].BookToken.indexBook != null
                                                                            && mdsiowoeroriee.TaskList[n].BookToken.indexBook.dsf3r3d == xBookID)
                                                                        {
                                                                            mdsiowoeroriee.TaskList.RemoveAt(n);
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            //重置某本书的缓存
                                                            TobePaste.asdfaij32483dsfhuhu2343298s9fj234();
                                                            TobePaste.sjdfjk32492398889sdfji3248sdfuiu342();
                                                        }

                                                        // Hands the stored object back to the container with
                                                        // dsgdf43543fgfd. When Redo found the book, its cut
                                                        // phase stored the container's own instance in the
                                                        // list, so this is the same object that was removed.
                                                        AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dsgdf43543fgfd(TobePaste);
                                                        // Then asfdsajiu32488dsfjij3i4j238udsfu32423df runs
                                                        // on the book and dfgdsfg454fdg454 runs on the
                                                        // container, in that order.
                                                        TobePaste.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                        AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();


                                                        // Re-inserts the tab item into the first right tab
                                                        // control whose Tag text matches the right control
                                                        // tag.
                                                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                        {
                                                            for (int x = 0; x < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; x++)
                                                            {
                                                                Tab.Right.RightTabControl pRightTabControl = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[x];
                                                                if (pRightTabControl != null && pRightTabControl.Tag != null && pRightTabControl.Tag.ToString() == xRightControlTag)
                                                                {
                                                                    // Same clamp as in Redo's paste phase, written the
                                                                    // other way round; both give a value in
                                                                    // 0..Items.Count. Example with 2 items: CutPosition
                                                                    // 3 gives 2, which appends.
                                                                    CutPosition = Math.Max(0, Math.Min(CutPosition, pRightTabControl.Items.Count));
                                                                    pRightTabControl.IsWorkingOnData = true;
                                                                    pRightTabControl.AddNewItem(TobePaste, CutPosition);
                                                                    pRightTabControl.IsWorkingOnData = false;

                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        // Moves on to the next cut book, going from first to
                                                        // last.
                                                        continue; //for: multiple items
                                                    }
                                                    // Ends the container search once every cut book has
                                                    // been restored.
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }

                // Clears the restore phase's lookups before the paste removal.
                xCollectionID = null;
                xCollectionDataID = null;
                xRightControlTag = null;
                xBookID = null;
                xPageEntryID = null;
                Pageposition = 0;

                // The removal phase needs only a mainWindow with allLibs at this point;
                // AllControls is checked below together with the keys.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null)
                {
                    // An empty paste list skips both the removal and the reselect.
                    if (UndoTobePasteBooks.Count > 0)
                    {
                        adsdsae21q323 AllLibs = (Application.Current.MainWindow as mainWindow).allLibs;

                        xCollectionID = UndoTobePasteBooks[0].fgfdgdfgfddf;
                        xCollectionDataID = UndoTobePasteBooks[0].ghjntytyertre;
                        xRightControlTag = UndoTobePasteBooks[0].ghfghfg545;

                        // A missing key or missing AllControls ends Undo at once, skipping the
                        // reselect and the closing shared call, as in Redo's cut phase.
                        if (xCollectionID == null || xCollectionDataID == null || xRightControlTag == null || AllControls == null)
                            return;

                        //snap shot support
                        List<string> SnapShotBooks = new List<string>();
                        // Snapshots of the pasted books are dropped with RemoveSnapshot, the
                        // counterpart of the snapshot calls made in Redo's paste phase.
                        for (int i = 0; i < UndoTobePasteBooks.Count; i++)
                        {
                            SnapShotBooks.Add(UndoTobePasteBooks[i].dsf3r3d);
                        }

                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(SnapShotBooks);
                        }

                        if (xCollectionID != null && xCollectionDataID != null && xRightControlTag != null)
                        {
                            for (int i = 0; i < AllLibs.sdfer3wer.Count; i++)
                            {
                                if (AllLibs.sdfer3wer[i].dsfsfsdf == xCollectionID)
                                {
                                    if (!AllLibs.sdfer3wer[i].sdfsdfsd)
                                    {
                                        AllLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                    }

                                    // Sets the library's current collection, entry and container
                                    // exactly as Redo's paste phase does, so the reselect below
                                    // reads this collection ID.
                                    AllLibs.sdfsdf32343232sdf32 = xCollectionID;
                                    AllLibs.dsfaszxcv232dsd();

                                    for (int j = 0; j < AllLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                    {
                                        if (AllLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == xCollectionDataID)
                                        {
                                            if (!AllLibs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                            {
                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                            }

                                            AllLibs.sdfer3wer[i].y4543dsfs3432dfd = xCollectionDataID;
                                            AllLibs.sdfer3wer[i].rte4rtertre();

                                            for (int k = 0; k < AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                            {
                                                if (AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == xRightControlTag)
                                                {
                                                    if (!AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgsdgdfgf)
                                                    {
                                                        AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgshgddfgd();
                                                    }

                                                    AllLibs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = xRightControlTag;
                                                    AllLibs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                    // Each pasted book is searched for by ID in the
                                                    // container, first to last; no index is saved on the
                                                    // book here, so the order affects only PosInt.
                                                    for (int l = 0; l < UndoTobePasteBooks.Count; l++)
                                                    {
                                                        //get the book id
                                                        xBookID = UndoTobePasteBooks[l].dsf3r3d;

                                                        // A pasted book that is not found in the container
                                                        // is skipped.
                                                        for (int m = 0; m < AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd.Count; m++)
                                                        {
                                                            if (AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dsf3r3d == xBookID)
                                                            {
                                                                //remove lefttabcontrol item
                                                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                                {
                                                                    // Same left-side detach as in Redo.
                                                                    for (int x = 0; x < AllControls.sfsdrfsdfrerewr.Count; x++)
                                                                    {
                                                                        if (AllControls.sfsdrfsdfrerewr[x].Tag != null
                                                                            && AllControls.sfsdrfsdfrerewr[x].Tag.ToString() == xBookID)
                                                                        {
                                                                            for (int y = 0; y < AllControls.sfsdrfsdfrerewr[x].igosooerweoowg.Count; y++)
                                                                            {
                                                                                AllControls.sfsdrfsdfrerewr[x].igosooerweoowg[y].Tag = null;
                                                                                AllControls.sfsdrfsdfrerewr[x].igosooerweoowg[y].Source = null;
                                                                            }
                                                                            AllControls.sfsdrfsdfrerewr[x].sdfs3432dfgsdfsfd32sfds = false;
                                                                            AllControls.sfsdrfsdfrerewr[x].Tag = null;
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                                //end

                                                                dfsdfderew TobePaste = AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m];
                                                                // Works on the container's own instance: the flag
                                                                // goes true, then
                                                                // sadfji39o249290jiksdjfju9sduij3i2j4ijdisf and
                                                                // jkdfppo3por3kjldfksdf00342jdf00203 run, as the
                                                                // constructor does for cut books.
                                                                TobePaste.fgfdgdfgfd = true;
                                                                TobePaste.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf(); // - for ui making
                                                                TobePaste.jkdfppo3por3kjldfksdf00342jdf00203();

                                                                // Guarded add of the ID to the shared set, matching
                                                                // Redo's cut phase.
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(xBookID))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Add(xBookID);
                                                                }

                                                                //remove data->RemoveFileNames
                                                                for (int n = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; n >= 0; n--)
                                                                {
                                                                    // Old entries for this ID are cleared before the
                                                                    // fresh ones below are recorded.
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[n].ID == TobePaste.dsf3r3d)
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(n);
                                                                    }
                                                                }

                                                                // Unlike the two restore paths, cache entries and
                                                                // Index tasks for this book are removed
                                                                // unconditionally here, without the file-name and
                                                                // flag test.
                                                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                                {
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                    {
                                                                        for (int z = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; z >= 0; z--)
                                                                        {
                                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[z].dsf3r3d == xBookID)
                                                                            {
                                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(z);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                                {
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                                    {
                                                                        for (int z = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; z >= 0; z--)
                                                                        {
                                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[z].indexBook.dsf3r3d == xBookID)
                                                                            {
                                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(z);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                                {
                                                                    if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                                    {
                                                                        for (int n = mdsiowoeroriee.TaskList.Count - 1; n >= 0; n--)
                                                                        {
                                                                            if (mdsiowoeroriee.TaskList[n].IndexTaskType == IndexTask.TaskType.Index
                                                                                && mdsiowoeroriee.TaskList[n].BookToken != null
                                                                                && mdsiowoeroriee.TaskList[n].BookToken.indexBook != null
                                                                                && mdsiowoeroriee.TaskList[n].BookToken.indexBook.dsf3r3d == xBookID)
                                                                            {
                                                                                mdsiowoeroriee.TaskList.RemoveAt(n);
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                // Same paths as in Redo's cut phase: the root
                                                                // mcmnjernj3948dfjisjdkjj3s3d plus the three path
                                                                // parts, then the optional file name.
                                                                string strFolderName;
                                                                strFolderName = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.kyuhj5efdrkj43234df23);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.jkhjhk54x45342543fdg3nyhj);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.jkhjg43543s435u6fhrf);

                                                                if (TobePaste.gfhgf5645654fghgf != null)
                                                                {
                                                                    strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.gfhgf5645654fghgf);

                                                                    RemoveFileInfo ri = new RemoveFileInfo();
                                                                    ri.filename = strFolderName;
                                                                    ri.ID = xBookID;
                                                                    // Recorded with type Book, whereas Redo's cut phase
                                                                    // records the same path with type File.
                                                                    ri.fileType = RemoveFileInfo.RemoveFileType.Book;
                                                                    ri.TimeTick = DateTime.Now.Ticks;
                                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri))
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri);
                                                                    }
                                                                }

                                                                // Then the .xml file and the directory named by the
                                                                // ID under asdfsajk3jkjisjdfij3jkjskdfs are recorded
                                                                // as File and Directory entries.
                                                                strFolderName = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.kyuhj5efdrkj43234df23);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.jkhjhk54x45342543fdg3nyhj);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.jkhjg43543s435u6fhrf);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.dsf3r3d + ".xml");

                                                                RemoveFileInfo ri2 = new RemoveFileInfo();
                                                                ri2.filename = strFolderName;
                                                                ri2.ID = xBookID;
                                                                ri2.fileType = RemoveFileInfo.RemoveFileType.File;
                                                                ri2.TimeTick = DateTime.Now.Ticks;
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri2))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri2);
                                                                }

                                                                strFolderName = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.kyuhj5efdrkj43234df23);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.jkhjhk54x45342543fdg3nyhj);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.jkhjg43543s435u6fhrf);
                                                                strFolderName = System.IO.Path.Combine(strFolderName, TobePaste.dsf3r3d);

                                                                RemoveFileInfo ri3 = new RemoveFileInfo();
                                                                ri3.filename = strFolderName;
                                                                ri3.ID = xBookID;
                                                                ri3.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                                ri3.TimeTick = DateTime.Now.Ticks;
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri3))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri3);
                                                                }

                                                                // Two search entries with a null filename, plus the
                                                                // ID added to debddsfe and DeletedBookIDs, as in
                                                                // Redo's cut phase.
                                                                RemoveFileInfo ri4 = new RemoveFileInfo();
                                                                ri4.filename = null;
                                                                ri4.ID = xBookID;
                                                                ri4.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                                                                ri4.TimeTick = DateTime.Now.Ticks;
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri4))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri4);
                                                                }

                                                                //删除前次的搜索缓存文件信息(如果有）
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(xBookID))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(xBookID);
                                                                }

                                                                RemoveFileInfo ri5 = new RemoveFileInfo();
                                                                ri5.filename = null;
                                                                ri5.ID = xBookID;
                                                                ri5.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                                                                ri5.TimeTick = DateTime.Now.Ticks;
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ri5))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ri5);
                                                                }

                                                                if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(xBookID))
                                                                {
                                                                    SearchControl.MyNoteSearcher.DeletedBookIDs.Add(xBookID);
                                                                }

                                                                // Same shared 5-second timer logic as in Redo: the
                                                                // timer is created and wired once, and re-enabled
                                                                // and started if it is stopped.
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                                }
                                                                else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                                }

                                                                // Stores the container's instance back into the
                                                                // paste list, so a later Redo inserts this very
                                                                // object; TobePaste already names that object here.
                                                                UndoTobePasteBooks[l] = TobePaste;

                                                                //RemoveOneIndexFromAllThumbnailsIndexInfo
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].fghfdg54645ghfg = false;
                                                                // Resets fghfdg54645ghfg, sets the two numeric
                                                                // fields dfgdf4534dfg7456bv43534dfg345re and
                                                                // dfgt457645dfgd43 to 0, and clears
                                                                // dfgredg43534gfh453634534, before the container's
                                                                // dgf43dfg435324fdgd is given the ID. Redo's cut
                                                                // phase resets only fghfdg54645ghfg.
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dfgdf4534dfg7456bv43534dfg345re = 0;
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dfgt457645dfgd43 = 0;
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdf34dsfsd[m].dfgredg43534gfh453634534.Clear();
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dgf43dfg435324fdgd(xBookID);
                                                                AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfgdsfg454fdg454();

                                                                //find out the right control
                                                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                                {
                                                                    // Removes the book's tab item from the first right
                                                                    // tab control with the matching tag. The index goes
                                                                    // into PosInt only, not into Position, so a later
                                                                    // Redo pastes at the Position the book already
                                                                    // carries.
                                                                    for (int x = 0; x < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; x++)
                                                                    {
                                                                        Tab.Right.RightTabControl pRightTabControl = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[x];
                                                                        if (pRightTabControl != null && pRightTabControl.Tag != null && pRightTabControl.Tag.ToString() == xRightControlTag)
                                                                        {
                                                                            for (int y = 0; y < pRightTabControl.Items.Count; y++)
                                                                            {
                                                                                if (pRightTabControl.Items[y] is Tab.Right.RightTabItem
                                                                                    && (pRightTabControl.Items[y] as Tab.Right.RightTabItem).Tag != null
                                                                                    && (pRightTabControl.Items[y] as Tab.Right.RightTabItem).Tag.ToString() == xBookID)
                                                                                {
                                                                                    PosInt = y;
                                                                                    pRightTabControl.IsWorkingOnData = true;
                                                                                    pRightTabControl.Items.RemoveAt(y);
                                                                                    pRightTabControl.IsWorkingOnData = false;
                                                                                    break;
                                                                                }
                                                                            }
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                                //address the hightlight
                                                                xPageEntryID = AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdsg435hjghf56fgf;
                                                                // The highlight target is taken from the container
                                                                // after each removal; it is kept unless the
                                                                // library's current chain below supplies its own.
                                                                if (AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf != null)
                                                                {
                                                                    Pageposition = AllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                                }

                                                                // Stops at the first entry with this ID.
                                                                break;
                                                            }
                                                        }

                                                        // Moves on to the next pasted book.
                                                        continue; //for: multiple items
                                                    }
                                                    // Ends the container search once every pasted book
                                                    // has been handled.
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }

                        // The reselect values are read back from the library's current state
                        // exactly as at the end of Redo.
                        xCollectionID = AllLibs.sdfsdf32343232sdf32;
                        if (AllLibs.dsfoo32ro32o90s3 != null)
                        {
                            xCollectionDataID = AllLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                            if (AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                            {
                                xRightControlTag = AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                                if (AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                                {
                                    xPageEntryID = AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                    if (AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                    {
                                        Pageposition = AllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                    }
                                }
                            }
                        }

                        // Same reselect, search clearing and refresh as in Redo; exceptions raised
                        // while clearing the search are swallowed.
                        if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(xCollectionID,
                                                                                         xCollectionDataID,
                                                                                         xRightControlTag,
                                                                                         xPageEntryID, Pageposition);
                            (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = xPageEntryID;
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
                                    (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();

                                if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                    (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                                }
                            }
                            catch { }
                        }
                    }
                }

                // Closing shared call, reached unless an early return above ended Undo.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
