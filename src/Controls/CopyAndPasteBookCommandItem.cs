/*
 * Undoes and redoes the paste of one or more books into a single folder of the main window's
 * library tree. Undo walks allLibs down the library, shelf and folder IDs taken from the first
 * IDList entry. For each pasted book ID it detaches viewers and tab items, clears queued work,
 * queues removal records, and keeps the book object in RedoBooks. Redo takes those stashed objects
 * back, withdraws what Undo queued, and hands each book back to the folder and its tab at PosInt.
 * Both then re-read the current selection from allLibs and refresh the window, so Redo only
 * restores books an earlier Undo stashed.
 */
namespace SyleVia.Controls
{
    using SyleVia.BookData;
    using SyleVia.Tab.Right;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;

    /// <summary>
    /// Stack entry for a book paste; its command labels come from the RedoPasteFile and
    /// UndoPasteFile resource strings, and all of its work touches shared static lists and the main
    /// window rather than state passed in.
    /// </summary>
    public class CopyAndPasteBookCommandItem : FileCommandItem
    {
        /// <summary>
        /// One inner list per pasted book, read by index as [0] library ID, [1] shelf ID, [2]
        /// folder ID, [3] book ID; every inner list needs at least four elements. Only the first
        /// entry's three path IDs are used, so every book is looked up in that one folder. An empty
        /// outer list makes both Undo and Redo skip everything but the final static call.
        /// </summary>
        private List<List<string>> IDList;
        /// <summary>
        /// Tab position written by Undo each time it removes a book's tab item and read by Redo
        /// when re-adding. With several books it holds the index of the last one removed, and it
        /// stays 0 if no tab item ever matched.
        /// </summary>
        public int PosInt;
        /// <summary>
        /// Book objects captured by Undo so Redo can restore the same instances; Undo drops any
        /// older entry with the same dsf3r3d before adding, so it holds at most one object per book
        /// ID.
        /// </summary>
        private List<dfsdfderew> RedoBooks = new List<dfsdfderew>();

        /// <summary>
        /// The list reference is stored as given, not copied, so later changes the caller makes to
        /// lst are seen by Undo and Redo.
        /// </summary>
        public CopyAndPasteBookCommandItem(FileCommandStack commandStack, List<List<string>> lst) : base(commandStack)
        {
            this.IDList = lst;
            this.RedoHint = Resources.Languages.Strings.RedoPasteFile;
            this.UndoHint = Resources.Languages.Strings.UndoPasteFile;
        }

        /// <summary>
        /// Returns false for every newitem, so this paste is never combined with another command
        /// and undoes as one separate step.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Reverses the paste: for each book ID in IDList found in the target folder, it clears
        /// viewers, queues removal records, purges pending work under three locks, stashes the book
        /// in RedoBooks and removes its tab item. Then it refreshes the selection and the window.
        /// </summary>
        public override void Undo()
        {
            // With no command stack nothing runs at all, not even the closing static call at the
            // end of the method.
            if (this._commandStack != null)
            {
                string libraryId = null;
                string shelfId = null;
                string folderId = null;
                string bookId = null;
                string currentBookId = null;
                int currentPage = 0;
                // If the main window is not a mainWindow, allLibs is null or IDList is empty, the
                // body is skipped but the closing static call still runs.
                if (((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allLibs != null)) && (this.IDList.Count > 0))
                {
                    adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // The target path comes from the first entry only; entries after it contribute
                    // just their book ID at index 3.
                    libraryId = this.IDList[0][0];
                    shelfId = this.IDList[0][1];
                    folderId = this.IDList[0][2];
                    // Collects each distinct book ID in IDList order for RemoveSnapshot. An ID is
                    // added before the folder is searched, so it is passed along even if the book
                    // is not found there.
                    List<string> snapshotList = new List<string>();
                    fdserwezdsfe controls = (Application.Current.MainWindow as mainWindow).allControls;
                    // Unlike the other guard, this returns from the method, so the closing static
                    // call is skipped when a path ID or allControls is null.
                    if (((libraryId == null) || (shelfId == null)) || ((folderId == null) || (controls == null)))
                    {
                        return;
                    }
                    if (((libraryId != null) && (shelfId != null)) && (folderId != null))
                    {
                        // Linear search of allLibs.sdfer3wer for the entry whose dsfsfsdf equals
                        // libraryId; the break at the end of the match stops at the first hit. If
                        // none matches, no book is touched, but the snapshot removal and the
                        // refresh below still run.
                        int libraryIndex = 0;
                        while (libraryIndex < allLibs.sdfer3wer.Count)
                        {
                            if (allLibs.sdfer3wer[libraryIndex].dsfsfsdf == libraryId)
                            {
                                int shelfIndex;
                                int folderIndex;
                                // When the library's sdfsdfsd flag is false, kjfgh34fgdhhgf is
                                // called before its sdf34e23fds list is searched. The shelf and
                                // folder levels below repeat this order with their own flag and
                                // method.
                                if (!allLibs.sdfer3wer[libraryIndex].sdfsdfsd)
                                {
                                    allLibs.sdfer3wer[libraryIndex].kjfgh34fgdhhgf();
                                }
                                // Records libraryId on allLibs and calls dsfaszxcv232dsd; the
                                // value written here is read back as libraryId for the final
                                // refresh, so the pasted library ends up current.
                                allLibs.sdfsdf32343232sdf32 = libraryId;
                                allLibs.dsfaszxcv232dsd();
                                // Finds the shelf whose adfs234dfsdfd equals shelfId; only the
                                // first match is used.
                                for (shelfIndex = 0; shelfIndex < allLibs.sdfer3wer[libraryIndex].sdf34e23fds.Count; shelfIndex++)
                                {
                                    if (allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].adfs234dfsdfd == shelfId)
                                    {
                                        if (!allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].hb4523dsdfds)
                                        {
                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].fghfgh443rfgrnuy56tgh();
                                        }
                                        // Stores the shelf ID on the library and calls
                                        // rte4rtertre, the same record-then-call step as at the
                                        // library level.
                                        allLibs.sdfer3wer[libraryIndex].y4543dsfs3432dfd = shelfId;
                                        allLibs.sdfer3wer[libraryIndex].rte4rtertre();
                                        // Finds the folder whose fdgs4dfgdfg equals folderId; all
                                        // books are then looked up in this one folder.
                                        for (folderIndex = 0; folderIndex < allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433.Count; folderIndex++)
                                        {
                                            if (allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].fdgs4dfgdfg == folderId)
                                            {
                                                if (!allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].dfgsdgdfgf)
                                                {
                                                    allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].dfgshgddfgd();
                                                }
                                                // Records the folder ID on the shelf's adf4ygfgh54fg
                                                // and calls fhfg546hggfh5654gfg before any book in
                                                // it is processed.
                                                allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].adf4ygfgh54fg = folderId;
                                                allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].fhfg546hggfh5654gfg();
                                                // Handles every IDList entry in order, reading only
                                                // its book ID.
                                                for (int i = 0; i < this.IDList.Count; i++)
                                                {
                                                    bookId = this.IDList[i][3];
                                                    // The Contains check keeps duplicate IDs in IDList
                                                    // from adding the same ID to the snapshot list
                                                    // twice.
                                                    if (!snapshotList.Contains(bookId))
                                                    {
                                                        snapshotList.Add(bookId);
                                                    }
                                                    // Linear search of the folder's sdf34dsfsd by
                                                    // dsf3r3d; the first match is processed and the loop
                                                    // breaks. An ID with no match is silently skipped.
                                                    int bookIndex = 0;
                                                    while (bookIndex < allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdf34dsfsd.Count)
                                                    {
                                                        if (allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdf34dsfsd[bookIndex].dsf3r3d == bookId)
                                                        {
                                                            int viewerIndex;
                                                            dfsdfderew book;
                                                            // Detaches the first viewer in sfsdrfsdfrerewr whose
                                                            // Tag string equals the book ID. Each image in
                                                            // igosooerweoowg gets its Tag and Source cleared,
                                                            // the viewer's flag is set false and its Tag nulled,
                                                            // so it no longer matches this ID.
                                                            if (((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null)) && (controls != null))
                                                            {
                                                                for (viewerIndex = 0; viewerIndex < controls.sfsdrfsdfrerewr.Count; viewerIndex++)
                                                                {
                                                                    if ((controls.sfsdrfsdfrerewr[viewerIndex].Tag != null) && (controls.sfsdrfsdfrerewr[viewerIndex].Tag.ToString() == bookId))
                                                                    {
                                                                        int imageIndex;
                                                                        for (imageIndex = 0; imageIndex < controls.sfsdrfsdfrerewr[viewerIndex].igosooerweoowg.Count; imageIndex++)
                                                                        {
                                                                            controls.sfsdrfsdfrerewr[viewerIndex].igosooerweoowg[imageIndex].Tag = null;
                                                                            controls.sfsdrfsdfrerewr[viewerIndex].igosooerweoowg[imageIndex].Source = null;
                                                                        }
                                                                        controls.sfsdrfsdfrerewr[viewerIndex].sdfs3432dfgsdfsfd32sfds = false;
                                                                        controls.sfsdrfsdfrerewr[viewerIndex].Tag = null;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            // Sets fgfdgdfgfd to true and calls two methods on
                                                            // the book; Redo sets the same flag back to false.
                                                            book = allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdf34dsfsd[bookIndex];
                                                            book.fgfdgdfgfd = true;
                                                            book.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                                                            book.jkdfppo3por3kjldfksdf00342jdf00203();
                                                            // Adds the ID to asdfjiskjk3ijsdfs.debddsfe once;
                                                            // Redo removes it again.
                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(bookId))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(bookId);
                                                            }
                                                            // Drops every record in sdfajkj324993osoo3s carrying
                                                            // this book's ID before the fresh ones are queued
                                                            // below. The loop runs backwards so RemoveAt does
                                                            // not shift entries that are still to be checked.
                                                            for (viewerIndex = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; viewerIndex >= 0; viewerIndex--)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[viewerIndex].ID == book.dsf3r3d)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(viewerIndex);
                                                                }
                                                            }
                                                            // Each of the three purges takes its own lock
                                                            // through Monitor.Enter with a lockTaken flag, and
                                                            // the finally releases only a lock that was really
                                                            // taken. An exception during the scan therefore
                                                            // neither leaves the lock held nor releases one
                                                            // never acquired.
                                                            object positionUpdateLock = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud;
                                                            bool lockTaken = false;
                                                            try
                                                            {
                                                                Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                // Removes every entry in
                                                                // sdfasjij3i4jijsdikfjij34wsdfd whose dsf3r3d is
                                                                // this book ID, scanning backwards under the lock.
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                {
                                                                    for (int n = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; n >= 0; n--)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[n].dsf3r3d == bookId)
                                                                        {
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(n);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            finally
                                                            {
                                                                if (lockTaken)
                                                                {
                                                                    Monitor.Exit(positionUpdateLock);
                                                                }
                                                            }
                                                            // Same pattern with the second lock, but entries of
                                                            // sdfjj3ijijskdfjikji3j4isfjkj343dfd are compared
                                                            // through their indexBook.
                                                            positionUpdateLock = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd;
                                                            lockTaken = false;
                                                            try
                                                            {
                                                                Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                                {
                                                                    for (int n = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; n >= 0; n--)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[n].indexBook.dsf3r3d == bookId)
                                                                        {
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(n);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            finally
                                                            {
                                                                if (lockTaken)
                                                                {
                                                                    Monitor.Exit(positionUpdateLock);
                                                                }
                                                            }
                                                            // Under AddOrRemoveTaskLock, removes only tasks of
                                                            // type IndexTask.TaskType.Index whose
                                                            // BookToken.indexBook has this ID; tasks of other
                                                            // types, or with a null token or book, are kept.
                                                            positionUpdateLock = mdsiowoeroriee.AddOrRemoveTaskLock;
                                                            lockTaken = false;
                                                            try
                                                            {
                                                                Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                if ((mdsiowoeroriee.TaskList != null) && (mdsiowoeroriee.TaskList.Count > 0))
                                                                {
                                                                    for (int n = mdsiowoeroriee.TaskList.Count - 1; n >= 0; n--)
                                                                    {
                                                                        if (((mdsiowoeroriee.TaskList[n].IndexTaskType == IndexTask.TaskType.Index) && (mdsiowoeroriee.TaskList[n].BookToken != null)) && ((mdsiowoeroriee.TaskList[n].BookToken.indexBook != null) && (mdsiowoeroriee.TaskList[n].BookToken.indexBook.dsf3r3d == bookId)))
                                                                        {
                                                                            mdsiowoeroriee.TaskList.RemoveAt(n);
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            finally
                                                            {
                                                                if (lockTaken)
                                                                {
                                                                    Monitor.Exit(positionUpdateLock);
                                                                }
                                                            }
                                                            // Builds the Book-type removal path from root
                                                            // mcmnjernj3948dfjisjdkjj3s3d plus four book fields.
                                                            // Path.Combine throws on a null segment, and a
                                                            // rooted later segment discards everything before
                                                            // it.
                                                            string path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                            path = Path.Combine(path, book.kyuhj5efdrkj43234df23);
                                                            path = Path.Combine(path, book.jkhjhk54x45342543fdg3nyhj);
                                                            path = Path.Combine(path, book.jkhjg43543s435u6fhrf);
                                                            path = Path.Combine(path, book.gfhgf5645654fghgf);
                                                            // Each record carries path, book ID, kind and a
                                                            // DateTime.Now.Ticks stamp in 100-nanosecond units
                                                            // of local time. Whether the Contains guard ever
                                                            // matches depends on how RemoveFileInfo defines
                                                            // equality.
                                                            RemoveFileInfo bookFileInfo = new RemoveFileInfo();
                                                            bookFileInfo.filename = path;
                                                            bookFileInfo.ID = bookId;
                                                            bookFileInfo.fileType = RemoveFileInfo.RemoveFileType.Book;
                                                            bookFileInfo.TimeTick = DateTime.Now.Ticks;
                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(bookFileInfo))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(bookFileInfo);
                                                            }
                                                            // The File record uses root
                                                            // asdfsajk3jkjisjdfij3jkjskdfs, the first three book
                                                            // segments and the ID plus ".xml"; for a book ID
                                                            // "b1" the last segment is "b1.xml".
                                                            path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                            path = Path.Combine(path, book.kyuhj5efdrkj43234df23);
                                                            path = Path.Combine(path, book.jkhjhk54x45342543fdg3nyhj);
                                                            path = Path.Combine(path, book.jkhjg43543s435u6fhrf);
                                                            path = Path.Combine(path, book.dsf3r3d + ".xml");
                                                            RemoveFileInfo xmlFileInfo = new RemoveFileInfo();
                                                            xmlFileInfo.filename = path;
                                                            xmlFileInfo.ID = bookId;
                                                            xmlFileInfo.fileType = RemoveFileInfo.RemoveFileType.File;
                                                            xmlFileInfo.TimeTick = DateTime.Now.Ticks;
                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(xmlFileInfo))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(xmlFileInfo);
                                                            }
                                                            // The Directory record uses the same root and
                                                            // segments but ends in the bare ID, so it names a
                                                            // sibling of the .xml path above, e.g. "b1" beside
                                                            // "b1.xml".
                                                            path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                            path = Path.Combine(path, book.kyuhj5efdrkj43234df23);
                                                            path = Path.Combine(path, book.jkhjhk54x45342543fdg3nyhj);
                                                            path = Path.Combine(path, book.jkhjg43543s435u6fhrf);
                                                            path = Path.Combine(path, book.dsf3r3d);
                                                            RemoveFileInfo directoryInfo = new RemoveFileInfo();
                                                            directoryInfo.filename = path;
                                                            directoryInfo.ID = bookId;
                                                            directoryInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                            directoryInfo.TimeTick = DateTime.Now.Ticks;
                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(directoryInfo))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(directoryInfo);
                                                            }
                                                            // SearchBook records need no path and are keyed only
                                                            // by the book ID.
                                                            RemoveFileInfo searchBookInfo = new RemoveFileInfo();
                                                            searchBookInfo.filename = null;
                                                            searchBookInfo.ID = bookId;
                                                            searchBookInfo.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                                                            searchBookInfo.TimeTick = DateTime.Now.Ticks;
                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchBookInfo))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchBookInfo);
                                                            }
                                                            // The ID was already put into debddsfe earlier in
                                                            // this pass, so this guarded add leaves the
                                                            // collection unchanged here.
                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(bookId))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(bookId);
                                                            }
                                                            // SearchNoteBook record plus an entry in
                                                            // MyNoteSearcher.DeletedBookIDs; Redo removes both
                                                            // the record and the ID.
                                                            RemoveFileInfo searchNoteInfo = new RemoveFileInfo();
                                                            searchNoteInfo.filename = null;
                                                            searchNoteInfo.ID = bookId;
                                                            searchNoteInfo.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                                                            searchNoteInfo.TimeTick = DateTime.Now.Ticks;
                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(searchNoteInfo))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(searchNoteInfo);
                                                            }
                                                            if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(bookId))
                                                            {
                                                                SearchControl.MyNoteSearcher.DeletedBookIDs.Add(bookId);
                                                            }
                                                            // Ensures the shared 5-second DispatcherTimer is
                                                            // running: it is created and started once with
                                                            // handler skjkksdjfiiiii399dsf8934sdf, or re-enabled
                                                            // if it exists but is stopped. Its ticks run on the
                                                            // dispatcher thread, and Redo never stops it.
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5.0);
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                            }
                                                            else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                            }
                                                            // Drops any earlier stashed object for this ID so
                                                            // that the add below keeps exactly one entry per
                                                            // book.
                                                            for (int n = this.RedoBooks.Count - 1; n >= 0; n--)
                                                            {
                                                                if (this.RedoBooks[n].dsf3r3d == bookId)
                                                                {
                                                                    this.RedoBooks.RemoveAt(n);
                                                                }
                                                            }
                                                            // Clears fghfdg54645ghfg, zeroes two counters and
                                                            // empties a list on the book; Redo applies the same
                                                            // resets when it re-imports.
                                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdf34dsfsd[bookIndex].fghfdg54645ghfg = false;
                                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdf34dsfsd[bookIndex].dfgdf4534dfg7456bv43534dfg345re = 0;
                                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdf34dsfsd[bookIndex].dfgt457645dfgd43 = 0;
                                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdf34dsfsd[bookIndex].dfgredg43534gfh453634534.Clear();
                                                            if (!this.RedoBooks.Contains(allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdf34dsfsd[bookIndex]))
                                                            {
                                                                this.RedoBooks.Add(allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdf34dsfsd[bookIndex]);
                                                            }
                                                            // Passes the ID to the folder's dgf43dfg435324fdgd
                                                            // and then calls dfgdsfg454fdg454; Redo uses
                                                            // dsgdf43543fgfd with the book object followed by
                                                            // the same second call.
                                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].dgf43dfg435324fdgd(bookId);
                                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].dfgdsfg454fdg454();
                                                            // Searches the first RightTabControl tagged with
                                                            // folderId for a RightTabItem tagged with this book
                                                            // ID, saves its index in PosInt and removes it. With
                                                            // items [a, b, c], removing b sets PosInt to 1. The
                                                            // outer break stops after that control even if no
                                                            // item matched.
                                                            if ((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null))
                                                            {
                                                                for (int tabIndex = 0; tabIndex < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; tabIndex++)
                                                                {
                                                                    RightTabControl control = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[tabIndex];
                                                                    if ((control != null) && ((control.Tag != null) && (control.Tag.ToString() == folderId)))
                                                                    {
                                                                        for (int itemIndex = 0; itemIndex < control.Items.Count; itemIndex++)
                                                                        {
                                                                            if (((control.Items[itemIndex] is RightTabItem) && ((control.Items[itemIndex] as RightTabItem).Tag != null)) && ((control.Items[itemIndex] as RightTabItem).Tag.ToString() == bookId))
                                                                            {
                                                                                this.PosInt = itemIndex;
                                                                                control.Items.RemoveAt(itemIndex);
                                                                                break;
                                                                            }
                                                                        }
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            // Keeps the folder's fdsg435hjghf56fgf and page
                                                            // number as a fallback; they survive only if the
                                                            // lookup through dsfoo32ro32o90s3 after the loops
                                                            // finds no book holder.
                                                            currentBookId = allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].fdsg435hjghf56fgf;
                                                            if (allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdfgfds54fggdfgdfg454fgf != null)
                                                            {
                                                                currentPage = allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                            }
                                                            // Stops the folder scan for this ID and moves on to
                                                            // the next IDList entry.
                                                            break;
                                                        }
                                                        bookIndex++;
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                                // Each level handles only its first matching entry, then leaves
                                // its scan.
                                break;
                            }
                            libraryIndex++;
                        }
                    }
                    // Every collected ID is passed, including IDs whose book was not found in the
                    // folder.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(snapshotList);
                    }
                    // Re-reads the selection from allLibs after the changes. libraryId is always
                    // replaced, while shelfId, folderId, currentBookId and currentPage are
                    // replaced only as far as the dsfoo32ro32o90s3 chain is non-null; otherwise
                    // the IDList values and folder fallbacks stay.
                    libraryId = allLibs.sdfsdf32343232sdf32;
                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        shelfId = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            folderId = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                currentBookId = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    currentPage = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }
                    // Pushes the selection to allControls.dfsdfrwerwe, stores the book ID in
                    // fgdf8567546, then calls ldfdsaovueronote and refreshes the snapshot items.
                    if ((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null))
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(libraryId, shelfId, folderId, currentBookId, currentPage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = currentBookId;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }
                        // Any exception from clearing search or from the two calls on
                        // dsfwsdrfr3432 is swallowed, so the method still reaches its closing
                        // static call.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            if (((Application.Current.MainWindow as mainWindow).allControls != null) && ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null))
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Runs whenever the command stack is set, including when the first guard failed,
                // but not after the early return for null path IDs.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// Re-applies the paste using the book objects Undo stashed: it withdraws Undo's queued
        /// removals and deleted-ID marks, re-imports books whose flags call for it, and hands each
        /// book back to the folder and its tab. It then refreshes the selection the same way Undo
        /// does.
        /// </summary>
        public override void Redo()
        {
            // With no command stack nothing runs, not even the closing static call.
            if (this._commandStack != null)
            {
                string libraryId = null;
                string shelfId = null;
                string folderId = null;
                string bookId = null;
                string currentBookId = null;
                int currentPage = 0;
                // allControls is captured once and also serves as part of the guard below.
                fdserwezdsfe controls = (Application.Current.MainWindow as mainWindow).allControls;
                if (((Application.Current.MainWindow is mainWindow) && (controls != null)) && (((Application.Current.MainWindow as mainWindow).allLibs != null) && (this.IDList.Count > 0)))
                {
                    // CopySnapshot receives the whole RedoBooks list before any book is matched,
                    // so it includes every stashed book.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(this.RedoBooks);
                    }
                    adsdsae21q323 allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    libraryId = this.IDList[0][0];
                    shelfId = this.IDList[0][1];
                    folderId = this.IDList[0][2];
                    // Unlike Undo there is no early return here; a null path ID only skips the
                    // search, and the refresh still runs.
                    if (((libraryId != null) && (shelfId != null)) && (folderId != null))
                    {
                        // Same library, shelf and folder descent as Undo, with the same
                        // flag-then-call steps and current-ID writes.
                        int libraryIndex = 0;
                        while (libraryIndex < allLibs.sdfer3wer.Count)
                        {
                            if (allLibs.sdfer3wer[libraryIndex].dsfsfsdf == libraryId)
                            {
                                int shelfIndex;
                                int folderIndex;
                                if (!allLibs.sdfer3wer[libraryIndex].sdfsdfsd)
                                {
                                    allLibs.sdfer3wer[libraryIndex].kjfgh34fgdhhgf();
                                }
                                allLibs.sdfsdf32343232sdf32 = libraryId;
                                allLibs.dsfaszxcv232dsd();
                                for (shelfIndex = 0; shelfIndex < allLibs.sdfer3wer[libraryIndex].sdf34e23fds.Count; shelfIndex++)
                                {
                                    if (allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].adfs234dfsdfd == shelfId)
                                    {
                                        if (!allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].hb4523dsdfds)
                                        {
                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].fghfgh443rfgrnuy56tgh();
                                        }
                                        allLibs.sdfer3wer[libraryIndex].y4543dsfs3432dfd = shelfId;
                                        allLibs.sdfer3wer[libraryIndex].rte4rtertre();
                                        for (folderIndex = 0; folderIndex < allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433.Count; folderIndex++)
                                        {
                                            if (allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].fdgs4dfgdfg == folderId)
                                            {
                                                if (!allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].dfgsdgdfgf)
                                                {
                                                    allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].dfgshgddfgd();
                                                }
                                                allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].adf4ygfgh54fg = folderId;
                                                allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].fhfg546hggfh5654gfg();
                                                // For each IDList book ID, RedoBooks is scanned from
                                                // the end and only the first match found is
                                                // restored. An ID that Undo never stashed is
                                                // skipped.
                                                for (int j = 0; j < this.IDList.Count; j++)
                                                {
                                                    bookId = this.IDList[j][3];
                                                    for (int i = this.RedoBooks.Count - 1; i >= 0; i--)
                                                    {
                                                        if (this.RedoBooks[i].dsf3r3d == bookId)
                                                        {
                                                            int removalIndex;
                                                            dfsdfderew book;
                                                            // Viewer detach identical to Undo's, so no viewer
                                                            // still carries this book's ID while it is re-added.
                                                            if (((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null)) && (controls != null))
                                                            {
                                                                for (int f = 0; f < controls.sfsdrfsdfrerewr.Count; f++)
                                                                {
                                                                    if ((controls.sfsdrfsdfrerewr[f].Tag != null) && (controls.sfsdrfsdfrerewr[f].Tag.ToString() == bookId))
                                                                    {
                                                                        int imageIndex;
                                                                        for (imageIndex = 0; imageIndex < controls.sfsdrfsdfrerewr[f].igosooerweoowg.Count; imageIndex++)
                                                                        {
                                                                            controls.sfsdrfsdfrerewr[f].igosooerweoowg[imageIndex].Tag = null;
                                                                            controls.sfsdrfsdfrerewr[f].igosooerweoowg[imageIndex].Source = null;
                                                                        }
                                                                        controls.sfsdrfsdfrerewr[f].sdfs3432dfgsdfsfd32sfds = false;
                                                                        controls.sfsdrfsdfrerewr[f].Tag = null;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            // The restored object stays in RedoBooks; a later
                                                            // Undo removes that entry by ID before stashing it
                                                            // again.
                                                            book = this.RedoBooks[i];
                                                            // Reverses Undo's add to debddsfe; the same guarded
                                                            // removal is repeated after the record purge below.
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(bookId))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Remove(bookId);
                                                            }
                                                            // Withdraws the four records Undo queued for this
                                                            // ID, along with any other record carrying the same
                                                            // ID.
                                                            for (removalIndex = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; removalIndex >= 0; removalIndex--)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[removalIndex].ID == book.dsf3r3d)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(removalIndex);
                                                                }
                                                            }
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(bookId))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Remove(bookId);
                                                            }
                                                            if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(bookId))
                                                            {
                                                                SearchControl.MyNoteSearcher.DeletedBookIDs.Remove(bookId);
                                                            }
                                                            // Clears the flag Undo set and calls
                                                            // asfdsajiu32488dsfjij3i4j238udsfu32423df, which is
                                                            // called again after the book is handed back to the
                                                            // folder.
                                                            book.fgfdgdfgfd = false;
                                                            book.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                            // True when gfhgf5645654fghgf is non-null and at
                                                            // least one of fgh43486bgrd4 and fgh5776gf33 is
                                                            // false. With both true the resets, purges and
                                                            // import are skipped. The same field is the last
                                                            // segment of Undo's Book-type removal path.
                                                            if (((book.gfhgf5645654fghgf != null) && !book.fgh43486bgrd4) || ((book.gfhgf5645654fghgf != null) && !book.fgh5776gf33))
                                                            {
                                                                book.fghfdg54645ghfg = false;
                                                                book.dfgdf4534dfg7456bv43534dfg345re = 0;
                                                                book.dfgt457645dfgd43 = 0;
                                                                book.dfgredg43534gfh453634534.Clear();
                                                                // Same three lock-guarded purges as in Undo, so no
                                                                // stale queued work for this ID remains when the
                                                                // import is requested.
                                                                object positionUpdateLock = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud;
                                                                bool lockTaken = false;
                                                                try
                                                                {
                                                                    Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                    {
                                                                        for (int n = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; n >= 0; n--)
                                                                        {
                                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[n].dsf3r3d == bookId)
                                                                            {
                                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(n);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                finally
                                                                {
                                                                    if (lockTaken)
                                                                    {
                                                                        Monitor.Exit(positionUpdateLock);
                                                                    }
                                                                }
                                                                positionUpdateLock = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd;
                                                                lockTaken = false;
                                                                try
                                                                {
                                                                    Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                                    {
                                                                        for (int n = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; n >= 0; n--)
                                                                        {
                                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[n].indexBook.dsf3r3d == bookId)
                                                                            {
                                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(n);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                finally
                                                                {
                                                                    if (lockTaken)
                                                                    {
                                                                        Monitor.Exit(positionUpdateLock);
                                                                    }
                                                                }
                                                                positionUpdateLock = mdsiowoeroriee.AddOrRemoveTaskLock;
                                                                lockTaken = false;
                                                                try
                                                                {
                                                                    Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                    if ((mdsiowoeroriee.TaskList != null) && (mdsiowoeroriee.TaskList.Count > 0))
                                                                    {
                                                                        for (int n = mdsiowoeroriee.TaskList.Count - 1; n >= 0; n--)
                                                                        {
                                                                            if (((mdsiowoeroriee.TaskList[n].IndexTaskType == IndexTask.TaskType.Index) && (mdsiowoeroriee.TaskList[n].BookToken != null)) && ((mdsiowoeroriee.TaskList[n].BookToken.indexBook != null) && (mdsiowoeroriee.TaskList[n].BookToken.indexBook.dsf3r3d == bookId)))
                                                                            {
                                                                                mdsiowoeroriee.TaskList.RemoveAt(n);
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                finally
                                                                {
                                                                    if (lockTaken)
                                                                    {
                                                                        Monitor.Exit(positionUpdateLock);
                                                                    }
                                                                }
                                                                // The nested collection initializer calls Add on the
                                                                // BookList that ImportFileArg already holds; it does
                                                                // not create a new list.
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new ImportFileArg { BookList = { book } });
                                                            }
                                                            // Hands the stashed book object back to the folder,
                                                            // the counterpart of Undo's call by ID.
                                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].dsgdf43543fgfd(book);
                                                            book.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                            // i is the index in RedoBooks, not in IDList, so the
                                                            // folder's current book is set only when the
                                                            // restored book sits at RedoBooks[0]. With RedoBooks
                                                            // [x, y], only x becomes current.
                                                            if (i == 0)
                                                            {
                                                                allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].fdsg435hjghf56fgf = book.dsf3r3d;
                                                            }
                                                            allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].dfgdsfg454fdg454();
                                                            // Adds the book to the first RightTabControl tagged
                                                            // with folderId at PosInt; every restored book uses
                                                            // that same saved index.
                                                            if ((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null))
                                                            {
                                                                int tabIndex;
                                                                for (tabIndex = 0; tabIndex < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; tabIndex++)
                                                                {
                                                                    RightTabControl control = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[tabIndex];
                                                                    if ((control != null) && ((control.Tag != null) && (control.Tag.ToString() == folderId)))
                                                                    {
                                                                        control.AddNewItem(book, this.PosInt);
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            // Folder fallback for the selection, replaced below
                                                            // when the dsfoo32ro32o90s3 chain holds a book
                                                            // holder.
                                                            currentBookId = allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].fdsg435hjghf56fgf;
                                                            if (allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdfgfds54fggdfgdfg454fgf != null)
                                                            {
                                                                currentPage = allLibs.sdfer3wer[libraryIndex].sdf34e23fds[shelfIndex].dfgdf43dfg433[folderIndex].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                            }
                                                            // Stops the RedoBooks scan so only one stashed
                                                            // object is restored per IDList entry.
                                                            break;
                                                        }
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                            libraryIndex++;
                        }
                    }
                    // Same selection re-read as in Undo: libraryId always comes from allLibs, the
                    // rest only as far as the chain is non-null.
                    libraryId = allLibs.sdfsdf32343232sdf32;
                    if (allLibs.dsfoo32ro32o90s3 != null)
                    {
                        shelfId = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            folderId = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                currentBookId = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    currentPage = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }
                    // Same refresh sequence as in Undo, with search clearing and popup hiding
                    // wrapped so failures are ignored.
                    if ((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null))
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(libraryId, shelfId, folderId, currentBookId, currentPage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = currentBookId;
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
                            if (((Application.Current.MainWindow as mainWindow).allControls != null) && ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null))
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Runs whenever the command stack is set, whether or not any book was restored.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
