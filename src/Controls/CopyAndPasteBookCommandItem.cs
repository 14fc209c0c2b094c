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
    /// Undoable command for a paste of books: Undo marks each pasted book deleted and queues its
    /// files and search entries for removal, Redo brings the same BookItem objects back into their
    /// folder.
    /// </summary>
    public class CopyAndPasteBookCommandItem : FileCommandItem
    {
        /// <summary>
        /// One entry per pasted book. Index 0 is the library id, 1 the shelf id, 2 the folder id
        /// and 3 the book id; only the first entry's library, shelf and folder are used, so every
        /// book is expected to sit in that one folder.
        /// </summary>
        private List<List<string>> IDList;
        /// <summary>
        /// Tab position of the last book removed by Undo; Redo reinserts every book at this single
        /// position.
        /// </summary>
        public int PosInt;
        /// <summary>
        /// Books taken out by Undo, kept so Redo can put the same objects back. It is filled only
        /// by Undo, so Redo before any Undo finds nothing to restore.
        /// </summary>
        private List<BookItem> RedoBooks = new List<BookItem>();

        public CopyAndPasteBookCommandItem(FileCommandStack commandStack, List<List<string>> lst) : base(commandStack)
        {
            this.IDList = lst;
            this.RedoHint = Resources.Languages.Strings.RedoPasteFile;
            this.UndoHint = Resources.Languages.Strings.UndoPasteFile;
        }

        /// <summary>
        /// A paste is never folded into a neighbouring command; each paste stays a separate undo
        /// step.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Removes the pasted books again. Nothing happens without a command stack, and nothing but
        /// the final save happens when the main window or its libraries are missing or the id list
        /// is empty.
        /// </summary>
        public override void Undo()
        {
            if (this._commandStack != null)
            {
                string libraryId = null;
                string shelfId = null;
                string folderId = null;
                string bookId = null;
                string currentBookId = null;
                int currentPage = 0;
                // An empty id list would make the [0] lookups below throw, so the count is tested
                // before them.
                if (((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allLibs != null)) && (this.IDList.Count > 0))
                {
                    LibraryCollection allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    libraryId = this.IDList[0][0];
                    shelfId = this.IDList[0][1];
                    folderId = this.IDList[0][2];
                    // Ids of the books handled here, without duplicates, passed at the end to
                    // RemoveSnapshot in one call.
                    List<string> snapshotList = new List<string>();
                    ControlRegistry controls = (Application.Current.MainWindow as mainWindow).allControls;
                    // A null library, shelf or folder id or a missing control registry leaves Undo
                    // at once, without the search clear and without the SaveChanges call at the
                    // end.
                    if (((libraryId == null) || (shelfId == null)) || ((folderId == null) || (controls == null)))
                    {
                        return;
                    }
                    if (((libraryId != null) && (shelfId != null)) && (folderId != null))
                    {
                        int libraryIndex = 0;
                        // The library, shelf and folder are each found by id and loaded on demand.
                        // Each becomes the current one, so the tree view reload later opens on the
                        // folder the books are taken from.
                        while (libraryIndex < allLibs.Libraries.Count)
                        {
                            if (allLibs.Libraries[libraryIndex].Id == libraryId)
                            {
                                int shelfIndex;
                                int folderIndex;
                                if (!allLibs.Libraries[libraryIndex].IsLoaded)
                                {
                                    allLibs.Libraries[libraryIndex].Load();
                                }
                                allLibs.CurrentLibraryId = libraryId;
                                allLibs.UpdateCurrentLibrary();
                                for (shelfIndex = 0; shelfIndex < allLibs.Libraries[libraryIndex].Shelves.Count; shelfIndex++)
                                {
                                    if (allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Id == shelfId)
                                    {
                                        if (!allLibs.Libraries[libraryIndex].Shelves[shelfIndex].IsLoaded)
                                        {
                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Load();
                                        }
                                        allLibs.Libraries[libraryIndex].CurrentShelfId = shelfId;
                                        allLibs.Libraries[libraryIndex].UpdateCurrentShelf();
                                        for (folderIndex = 0; folderIndex < allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders.Count; folderIndex++)
                                        {
                                            if (allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Id == folderId)
                                            {
                                                if (!allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].IsLoaded)
                                                {
                                                    allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Load();
                                                }
                                                allLibs.Libraries[libraryIndex].Shelves[shelfIndex].CurrentFolderId = folderId;
                                                allLibs.Libraries[libraryIndex].Shelves[shelfIndex].UpdateCurrentFolder();
                                                // Every id is added to snapshotList even when no
                                                // book with that id is still in the folder.
                                                for (int i = 0; i < this.IDList.Count; i++)
                                                {
                                                    bookId = this.IDList[i][3];
                                                    if (!snapshotList.Contains(bookId))
                                                    {
                                                        snapshotList.Add(bookId);
                                                    }
                                                    int bookIndex = 0;
                                                    // Only the first book with a matching id is handled;
                                                    // the break at the end of the match leaves this
                                                    // loop.
                                                    while (bookIndex < allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Books.Count)
                                                    {
                                                        if (allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Books[bookIndex].Id == bookId)
                                                        {
                                                            int viewerIndex;
                                                            BookItem book;
                                                            // An open viewer that shows this book loses its page
                                                            // images and tag, so it no longer points at a book
                                                            // that is about to be removed.
                                                            if (((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null)) && (controls != null))
                                                            {
                                                                for (viewerIndex = 0; viewerIndex < controls.BookViewers.Count; viewerIndex++)
                                                                {
                                                                    if ((controls.BookViewers[viewerIndex].Tag != null) && (controls.BookViewers[viewerIndex].Tag.ToString() == bookId))
                                                                    {
                                                                        int imageIndex;
                                                                        for (imageIndex = 0; imageIndex < controls.BookViewers[viewerIndex].PageImages.Count; imageIndex++)
                                                                        {
                                                                            controls.BookViewers[viewerIndex].PageImages[imageIndex].Tag = null;
                                                                            controls.BookViewers[viewerIndex].PageImages[imageIndex].Source = null;
                                                                        }
                                                                        controls.BookViewers[viewerIndex].IsLoaded = false;
                                                                        controls.BookViewers[viewerIndex].Tag = null;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            book = allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Books[bookIndex];
                                                            // The deleted state is set on the object and written
                                                            // to its record before any file is queued for
                                                            // removal.
                                                            book.IsDeleted = true;
                                                            book.MarkDeleted();
                                                            book.SaveRecord();
                                                            if (!FileManager.DeletedBookIds.Contains(bookId))
                                                            {
                                                                FileManager.DeletedBookIds.Add(bookId);
                                                            }
                                                            // Older removal entries for this book are dropped
                                                            // first, so only the four entries built below remain
                                                            // for it.
                                                            for (viewerIndex = FileManager.PendingRemovals.Count - 1; viewerIndex >= 0; viewerIndex--)
                                                            {
                                                                if (FileManager.PendingRemovals[viewerIndex].ID == book.Id)
                                                                {
                                                                    FileManager.PendingRemovals.RemoveAt(viewerIndex);
                                                                }
                                                            }
                                                            // The thumbnail queue, index queue and index task
                                                            // list are each guarded by their own lock. Each lock
                                                            // is taken by itself, inside a try/finally with the
                                                            // lockTaken flag, so Monitor.Exit runs only when
                                                            // Enter really got the lock.
                                                            object positionUpdateLock = FileManager.ThumbnailQueueLock;
                                                            bool lockTaken = false;
                                                            try
                                                            {
                                                                Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                if (FileManager.ThumbnailQueue.Count > 0)
                                                                {
                                                                    // These lists are walked backwards, so a RemoveAt
                                                                    // does not shift entries that are still to be
                                                                    // checked.
                                                                    for (int n = FileManager.ThumbnailQueue.Count - 1; n >= 0; n--)
                                                                    {
                                                                        if (FileManager.ThumbnailQueue[n].Id == bookId)
                                                                        {
                                                                            FileManager.ThumbnailQueue.RemoveAt(n);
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
                                                            positionUpdateLock = FileManager.IndexQueueLock;
                                                            lockTaken = false;
                                                            try
                                                            {
                                                                Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                if (FileManager.IndexQueue.Count > 0)
                                                                {
                                                                    for (int n = FileManager.IndexQueue.Count - 1; n >= 0; n--)
                                                                    {
                                                                        if (FileManager.IndexQueue[n].indexBook.Id == bookId)
                                                                        {
                                                                            FileManager.IndexQueue.RemoveAt(n);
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
                                                            positionUpdateLock = IndexTaskManager.AddOrRemoveTaskLock;
                                                            lockTaken = false;
                                                            try
                                                            {
                                                                Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                // Only Index tasks whose token refers to this book
                                                                // are taken out; tasks of any other type stay in the
                                                                // list.
                                                                if ((IndexTaskManager.TaskList != null) && (IndexTaskManager.TaskList.Count > 0))
                                                                {
                                                                    for (int n = IndexTaskManager.TaskList.Count - 1; n >= 0; n--)
                                                                    {
                                                                        if (((IndexTaskManager.TaskList[n].IndexTaskType == IndexTask.TaskType.Index) && (IndexTaskManager.TaskList[n].BookToken != null)) && ((IndexTaskManager.TaskList[n].BookToken.indexBook != null) && (IndexTaskManager.TaskList[n].BookToken.indexBook.Id == bookId)))
                                                                        {
                                                                            IndexTaskManager.TaskList.RemoveAt(n);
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
                                                            // Path of the book file: book root, then the
                                                            // library, shelf and category folders, then the file
                                                            // name.
                                                            string path = FileManager.BookRootPath;
                                                            path = Path.Combine(path, book.LibraryFolder);
                                                            path = Path.Combine(path, book.ShelfFolder);
                                                            path = Path.Combine(path, book.CategoryFolder);
                                                            path = Path.Combine(path, book.FileName);
                                                            RemoveFileInfo bookFileInfo = new RemoveFileInfo();
                                                            bookFileInfo.filename = path;
                                                            bookFileInfo.ID = bookId;
                                                            bookFileInfo.fileType = RemoveFileInfo.RemoveFileType.Book;
                                                            bookFileInfo.TimeTick = DateTime.Now.Ticks;
                                                            // Contains tests List equality, and each
                                                            // RemoveFileInfo here is a new object with a fresh
                                                            // tick, so in practice this check does not stop the
                                                            // Add.
                                                            if (!FileManager.PendingRemovals.Contains(bookFileInfo))
                                                            {
                                                                FileManager.PendingRemovals.Add(bookFileInfo);
                                                            }
                                                            // Data root holds a per-book record named after the
                                                            // book id with an .xml extension, next to a
                                                            // directory with the plain id; both are queued.
                                                            path = FileManager.DataRootPath;
                                                            path = Path.Combine(path, book.LibraryFolder);
                                                            path = Path.Combine(path, book.ShelfFolder);
                                                            path = Path.Combine(path, book.CategoryFolder);
                                                            path = Path.Combine(path, book.Id + ".xml");
                                                            RemoveFileInfo xmlFileInfo = new RemoveFileInfo();
                                                            xmlFileInfo.filename = path;
                                                            xmlFileInfo.ID = bookId;
                                                            xmlFileInfo.fileType = RemoveFileInfo.RemoveFileType.File;
                                                            xmlFileInfo.TimeTick = DateTime.Now.Ticks;
                                                            if (!FileManager.PendingRemovals.Contains(xmlFileInfo))
                                                            {
                                                                FileManager.PendingRemovals.Add(xmlFileInfo);
                                                            }
                                                            path = FileManager.DataRootPath;
                                                            path = Path.Combine(path, book.LibraryFolder);
                                                            path = Path.Combine(path, book.ShelfFolder);
                                                            path = Path.Combine(path, book.CategoryFolder);
                                                            path = Path.Combine(path, book.Id);
                                                            RemoveFileInfo directoryInfo = new RemoveFileInfo();
                                                            directoryInfo.filename = path;
                                                            directoryInfo.ID = bookId;
                                                            directoryInfo.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                            directoryInfo.TimeTick = DateTime.Now.Ticks;
                                                            if (!FileManager.PendingRemovals.Contains(directoryInfo))
                                                            {
                                                                FileManager.PendingRemovals.Add(directoryInfo);
                                                            }
                                                            // The two search entries carry no path; they name
                                                            // only the book so that its entries in the book
                                                            // index and in the note index get removed.
                                                            RemoveFileInfo searchBookInfo = new RemoveFileInfo();
                                                            searchBookInfo.filename = null;
                                                            searchBookInfo.ID = bookId;
                                                            searchBookInfo.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                                                            searchBookInfo.TimeTick = DateTime.Now.Ticks;
                                                            if (!FileManager.PendingRemovals.Contains(searchBookInfo))
                                                            {
                                                                FileManager.PendingRemovals.Add(searchBookInfo);
                                                            }
                                                            // Listing the id in the searchers' deleted sets
                                                            // keeps this book out of results until its index
                                                            // entries are really gone.
                                                            if (!FileManager.MyBookSearcher.DeletedBookIDs.Contains(bookId))
                                                            {
                                                                FileManager.MyBookSearcher.DeletedBookIDs.Add(bookId);
                                                            }
                                                            RemoveFileInfo searchNoteInfo = new RemoveFileInfo();
                                                            searchNoteInfo.filename = null;
                                                            searchNoteInfo.ID = bookId;
                                                            searchNoteInfo.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                                                            searchNoteInfo.TimeTick = DateTime.Now.Ticks;
                                                            if (!FileManager.PendingRemovals.Contains(searchNoteInfo))
                                                            {
                                                                FileManager.PendingRemovals.Add(searchNoteInfo);
                                                            }
                                                            if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(bookId))
                                                            {
                                                                SearchControl.MyNoteSearcher.DeletedBookIDs.Add(bookId);
                                                            }
                                                            // A single five-second DispatcherTimer works off
                                                            // PendingRemovals. It is created on first use and
                                                            // otherwise restarted if it was stopped, so removals
                                                            // happen later on the UI thread, not here.
                                                            if (FileManager.RemoveTimer == null)
                                                            {
                                                                FileManager.RemoveTimer = new DispatcherTimer();
                                                                FileManager.RemoveTimer.Interval = TimeSpan.FromSeconds(5.0);
                                                                FileManager.RemoveTimer.Tick += new EventHandler(FileManager.RemoveTimer_Tick);
                                                                FileManager.RemoveTimer.Start();
                                                            }
                                                            else if (!FileManager.RemoveTimer.IsEnabled)
                                                            {
                                                                FileManager.RemoveTimer.IsEnabled = true;
                                                                FileManager.RemoveTimer.Start();
                                                            }
                                                            // An older copy with the same id is dropped, so
                                                            // RedoBooks holds at most one object per book id.
                                                            for (int n = this.RedoBooks.Count - 1; n >= 0; n--)
                                                            {
                                                                if (this.RedoBooks[n].Id == bookId)
                                                                {
                                                                    this.RedoBooks.RemoveAt(n);
                                                                }
                                                            }
                                                            // Index progress is reset, so Redo sees the book as
                                                            // not indexed and its check can queue it for
                                                            // indexing again.
                                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Books[bookIndex].IsIndexed = false;
                                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Books[bookIndex].IndexedPageCount = 0;
                                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Books[bookIndex].IndexProgress = 0;
                                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Books[bookIndex].IndexedPages.Clear();
                                                            if (!this.RedoBooks.Contains(allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Books[bookIndex]))
                                                            {
                                                                this.RedoBooks.Add(allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Books[bookIndex]);
                                                            }
                                                            // The book leaves the folder only after it is stored
                                                            // in RedoBooks, so the object stays reachable for
                                                            // Redo.
                                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].RemoveBook(bookId);
                                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].UpdateCount();
                                                            if ((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null))
                                                            {
                                                                for (int tabIndex = 0; tabIndex < (Application.Current.MainWindow as mainWindow).allControls.RightTabControls.Count; tabIndex++)
                                                                {
                                                                    RightTabControl control = (Application.Current.MainWindow as mainWindow).allControls.RightTabControls[tabIndex];
                                                                    // The tab list whose tag is this folder's id loses
                                                                    // the book's item. Its index is kept in PosInt so
                                                                    // that Redo can reinsert at that place.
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
                                                                        // Only the first tab list showing this folder is
                                                                        // touched.
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            currentBookId = allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].CurrentBookId;
                                                            if (allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].CurrentBook != null)
                                                            {
                                                                currentPage = allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].CurrentBook.CurrentPage;
                                                            }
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
                                break;
                            }
                            libraryIndex++;
                        }
                    }
                    // Snapshots of every book listed in the id list are removed in one call.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(snapshotList);
                    }
                    // The ids for the tree view reload are taken again from the current selection,
                    // which the loops above may have changed.
                    libraryId = allLibs.CurrentLibraryId;
                    if (allLibs.CurrentLibrary != null)
                    {
                        shelfId = allLibs.CurrentLibrary.CurrentShelfId;
                        if (allLibs.CurrentLibrary.CurrentShelf != null)
                        {
                            folderId = allLibs.CurrentLibrary.CurrentShelf.CurrentFolderId;
                            if (allLibs.CurrentLibrary.CurrentShelf.CurrentFolder != null)
                            {
                                currentBookId = allLibs.CurrentLibrary.CurrentShelf.CurrentFolder.CurrentBookId;
                                if (allLibs.CurrentLibrary.CurrentShelf.CurrentFolder.CurrentBook != null)
                                {
                                    currentPage = allLibs.CurrentLibrary.CurrentShelf.CurrentFolder.CurrentBook.CurrentPage;
                                }
                            }
                        }
                    }
                    if ((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null))
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.ReloadTreeView(libraryId, shelfId, folderId, currentBookId, currentPage);
                        (Application.Current.MainWindow as mainWindow).allControls.CurrentBookId = currentBookId;
                        if ((Application.Current.MainWindow as mainWindow).allControls.NoteView != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.NoteView.ReloadNotes();
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }
                        // Clearing search results, highlights and the digit popup is best effort;
                        // an exception here is swallowed so the final save still runs.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            if (((Application.Current.MainWindow as mainWindow).allControls != null) && ((Application.Current.MainWindow as mainWindow).allControls.NoteView != null))
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.NoteView.ClearHighlights();
                                (Application.Current.MainWindow as mainWindow).allControls.NoteView.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Runs even when the main window checks above fail, as long as a command stack
                // exists.
                FileManager.SaveChanges();
            }
        }

        /// <summary>
        /// Puts back the books Undo removed, in the same folder, and queues them for indexing again
        /// when an index is missing.
        /// </summary>
        public override void Redo()
        {
            if (this._commandStack != null)
            {
                string libraryId = null;
                string shelfId = null;
                string folderId = null;
                string bookId = null;
                string currentBookId = null;
                int currentPage = 0;
                // The window is cast before the type check, so a main window of another type makes
                // this read throw instead of skipping.
                ControlRegistry controls = (Application.Current.MainWindow as mainWindow).allControls;
                if (((Application.Current.MainWindow is mainWindow) && (controls != null)) && (((Application.Current.MainWindow as mainWindow).allLibs != null) && (this.IDList.Count > 0)))
                {
                    // Snapshots are copied back for all stored books before the folder lookup
                    // below, so this happens even when that lookup finds nothing.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(this.RedoBooks);
                    }
                    LibraryCollection allLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    libraryId = this.IDList[0][0];
                    shelfId = this.IDList[0][1];
                    folderId = this.IDList[0][2];
                    if (((libraryId != null) && (shelfId != null)) && (folderId != null))
                    {
                        int libraryIndex = 0;
                        while (libraryIndex < allLibs.Libraries.Count)
                        {
                            if (allLibs.Libraries[libraryIndex].Id == libraryId)
                            {
                                int shelfIndex;
                                int folderIndex;
                                if (!allLibs.Libraries[libraryIndex].IsLoaded)
                                {
                                    allLibs.Libraries[libraryIndex].Load();
                                }
                                allLibs.CurrentLibraryId = libraryId;
                                allLibs.UpdateCurrentLibrary();
                                for (shelfIndex = 0; shelfIndex < allLibs.Libraries[libraryIndex].Shelves.Count; shelfIndex++)
                                {
                                    if (allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Id == shelfId)
                                    {
                                        if (!allLibs.Libraries[libraryIndex].Shelves[shelfIndex].IsLoaded)
                                        {
                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Load();
                                        }
                                        allLibs.Libraries[libraryIndex].CurrentShelfId = shelfId;
                                        allLibs.Libraries[libraryIndex].UpdateCurrentShelf();
                                        for (folderIndex = 0; folderIndex < allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders.Count; folderIndex++)
                                        {
                                            if (allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Id == folderId)
                                            {
                                                if (!allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].IsLoaded)
                                                {
                                                    allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].Load();
                                                }
                                                allLibs.Libraries[libraryIndex].Shelves[shelfIndex].CurrentFolderId = folderId;
                                                allLibs.Libraries[libraryIndex].Shelves[shelfIndex].UpdateCurrentFolder();
                                                for (int j = 0; j < this.IDList.Count; j++)
                                                {
                                                    bookId = this.IDList[j][3];
                                                    // Only the first stored book with this id is
                                                    // restored; the break at the end of the match leaves
                                                    // this loop.
                                                    for (int i = this.RedoBooks.Count - 1; i >= 0; i--)
                                                    {
                                                        if (this.RedoBooks[i].Id == bookId)
                                                        {
                                                            int removalIndex;
                                                            BookItem book;
                                                            // As in Undo, any viewer still showing this id drops
                                                            // its pages and tag, so it loads the book again.
                                                            if (((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null)) && (controls != null))
                                                            {
                                                                for (int f = 0; f < controls.BookViewers.Count; f++)
                                                                {
                                                                    if ((controls.BookViewers[f].Tag != null) && (controls.BookViewers[f].Tag.ToString() == bookId))
                                                                    {
                                                                        int imageIndex;
                                                                        for (imageIndex = 0; imageIndex < controls.BookViewers[f].PageImages.Count; imageIndex++)
                                                                        {
                                                                            controls.BookViewers[f].PageImages[imageIndex].Tag = null;
                                                                            controls.BookViewers[f].PageImages[imageIndex].Source = null;
                                                                        }
                                                                        controls.BookViewers[f].IsLoaded = false;
                                                                        controls.BookViewers[f].Tag = null;
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            book = this.RedoBooks[i];
                                                            // The deleted markers and every pending removal for
                                                            // the book are taken away before the file timer can
                                                            // act on them.
                                                            if (FileManager.DeletedBookIds.Contains(bookId))
                                                            {
                                                                FileManager.DeletedBookIds.Remove(bookId);
                                                            }
                                                            for (removalIndex = FileManager.PendingRemovals.Count - 1; removalIndex >= 0; removalIndex--)
                                                            {
                                                                if (FileManager.PendingRemovals[removalIndex].ID == book.Id)
                                                                {
                                                                    FileManager.PendingRemovals.RemoveAt(removalIndex);
                                                                }
                                                            }
                                                            if (FileManager.MyBookSearcher.DeletedBookIDs.Contains(bookId))
                                                            {
                                                                FileManager.MyBookSearcher.DeletedBookIDs.Remove(bookId);
                                                            }
                                                            if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(bookId))
                                                            {
                                                                SearchControl.MyNoteSearcher.DeletedBookIDs.Remove(bookId);
                                                            }
                                                            book.IsDeleted = false;
                                                            book.ResetDeleted();
                                                            // Indexing starts again only for a book with a file
                                                            // name whose text index or note index is missing.
                                                            if (((book.FileName != null) && !book.HasTextIndex) || ((book.FileName != null) && !book.HasNoteIndex))
                                                            {
                                                                book.IsIndexed = false;
                                                                book.IndexedPageCount = 0;
                                                                book.IndexProgress = 0;
                                                                book.IndexedPages.Clear();
                                                                // Old queue and task entries for the book are taken
                                                                // out under their locks, so ImportFiles does not
                                                                // leave a second set of them.
                                                                object positionUpdateLock = FileManager.ThumbnailQueueLock;
                                                                bool lockTaken = false;
                                                                try
                                                                {
                                                                    Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                    if (FileManager.ThumbnailQueue.Count > 0)
                                                                    {
                                                                        for (int n = FileManager.ThumbnailQueue.Count - 1; n >= 0; n--)
                                                                        {
                                                                            if (FileManager.ThumbnailQueue[n].Id == bookId)
                                                                            {
                                                                                FileManager.ThumbnailQueue.RemoveAt(n);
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
                                                                positionUpdateLock = FileManager.IndexQueueLock;
                                                                lockTaken = false;
                                                                try
                                                                {
                                                                    Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                    if (FileManager.IndexQueue.Count > 0)
                                                                    {
                                                                        for (int n = FileManager.IndexQueue.Count - 1; n >= 0; n--)
                                                                        {
                                                                            if (FileManager.IndexQueue[n].indexBook.Id == bookId)
                                                                            {
                                                                                FileManager.IndexQueue.RemoveAt(n);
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
                                                                positionUpdateLock = IndexTaskManager.AddOrRemoveTaskLock;
                                                                lockTaken = false;
                                                                try
                                                                {
                                                                    Monitor.Enter(positionUpdateLock, ref lockTaken);
                                                                    if ((IndexTaskManager.TaskList != null) && (IndexTaskManager.TaskList.Count > 0))
                                                                    {
                                                                        for (int n = IndexTaskManager.TaskList.Count - 1; n >= 0; n--)
                                                                        {
                                                                            if (((IndexTaskManager.TaskList[n].IndexTaskType == IndexTask.TaskType.Index) && (IndexTaskManager.TaskList[n].BookToken != null)) && ((IndexTaskManager.TaskList[n].BookToken.indexBook != null) && (IndexTaskManager.TaskList[n].BookToken.indexBook.Id == bookId)))
                                                                            {
                                                                                IndexTaskManager.TaskList.RemoveAt(n);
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
                                                                // The book goes back through ImportFiles alone, so
                                                                // its index is rebuilt.
                                                                FileManager.ImportFiles(new ImportFileArg { BookList = { book } });
                                                            }
                                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].InsertBook(book);
                                                            book.UpdateRecord(false);
                                                            // i is the book's position in RedoBooks, not in the
                                                            // id list, so only the book stored first becomes the
                                                            // folder's current book.
                                                            if (i == 0)
                                                            {
                                                                allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].CurrentBookId = book.Id;
                                                            }
                                                            allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].UpdateCount();
                                                            if ((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null))
                                                            {
                                                                int tabIndex;
                                                                for (tabIndex = 0; tabIndex < (Application.Current.MainWindow as mainWindow).allControls.RightTabControls.Count; tabIndex++)
                                                                {
                                                                    RightTabControl control = (Application.Current.MainWindow as mainWindow).allControls.RightTabControls[tabIndex];
                                                                    if ((control != null) && ((control.Tag != null) && (control.Tag.ToString() == folderId)))
                                                                    {
                                                                        // Every book is inserted at PosInt, the index of the
                                                                        // last item Undo removed.
                                                                        control.AddNewItem(book, this.PosInt);
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            currentBookId = allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].CurrentBookId;
                                                            if (allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].CurrentBook != null)
                                                            {
                                                                currentPage = allLibs.Libraries[libraryIndex].Shelves[shelfIndex].Folders[folderIndex].CurrentBook.CurrentPage;
                                                            }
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
                    // As in Undo, the reload reads the current selection after the loops above
                    // have moved it to this folder.
                    libraryId = allLibs.CurrentLibraryId;
                    if (allLibs.CurrentLibrary != null)
                    {
                        shelfId = allLibs.CurrentLibrary.CurrentShelfId;
                        if (allLibs.CurrentLibrary.CurrentShelf != null)
                        {
                            folderId = allLibs.CurrentLibrary.CurrentShelf.CurrentFolderId;
                            if (allLibs.CurrentLibrary.CurrentShelf.CurrentFolder != null)
                            {
                                currentBookId = allLibs.CurrentLibrary.CurrentShelf.CurrentFolder.CurrentBookId;
                                if (allLibs.CurrentLibrary.CurrentShelf.CurrentFolder.CurrentBook != null)
                                {
                                    currentPage = allLibs.CurrentLibrary.CurrentShelf.CurrentFolder.CurrentBook.CurrentPage;
                                }
                            }
                        }
                    }
                    if ((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null))
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.ReloadTreeView(libraryId, shelfId, folderId, currentBookId, currentPage);
                        (Application.Current.MainWindow as mainWindow).allControls.CurrentBookId = currentBookId;
                        if ((Application.Current.MainWindow as mainWindow).allControls.NoteView != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.NoteView.ReloadNotes();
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
                            if (((Application.Current.MainWindow as mainWindow).allControls != null) && ((Application.Current.MainWindow as mainWindow).allControls.NoteView != null))
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.NoteView.ClearHighlights();
                                (Application.Current.MainWindow as mainWindow).allControls.NoteView.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Like Undo, this saves even when the window checks above failed.
                FileManager.SaveChanges();
            }
        }
    }
}
