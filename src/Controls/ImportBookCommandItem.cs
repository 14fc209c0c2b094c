using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using SyleVia.Tab.Right;

namespace SyleVia.Controls
{
    /// <summary>
    /// Undo entry for a document import. Undo hides the imported books, purges their indexing work
    /// and queues their files for deletion. Redo restores the same book objects and re-queues
    /// indexing when it is incomplete.
    /// </summary>
    public class ImportBookCommandItem : FileCommandItem
    {
        /// <summary>
        /// Each inner list holds library ID, note ID, tab ID and book ID, in that order.
        /// </summary>
        public ImportBookCommandItem(FileCommandStack commandStack, List<List<string>> lst)
            : base(commandStack)
        {
            this.IDList = lst;
            this.RedoHint = SyleVia.Resources.Languages.Strings.RedoFileImport;
            this.UndoHint = SyleVia.Resources.Languages.Strings.UndoFileImport;
        }

        private List<List<string>> IDList;

        /// <summary>
        /// Tab item index of the removed book, recorded by Undo and used by Redo to reinsert the
        /// item.
        /// </summary>
        public int PosInt = 0;

        /// <summary>
        /// Book objects removed by Undo and held so Redo can put back the same instances.
        /// </summary>
        List<BookData.Book> RedoBooks = new List<BookData.Book>();

        /// <summary>
        /// Import entries never merge, so each import is undone as its own step.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }

        public override void Undo()
        {
            if (this._commandStack != null)
            {
                string LibID = null;
                string NoteID = null;
                string TabID = null;
                string BookID = null;
                string CurrentBookCenterID = null;
                int CurrentCurrentPage = 0;

                // All books in IDList are taken to share the library, note and tab given in the
                // first entry. Each entry's fourth element is the book ID.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && IDList.Count > 0)
                {
                    BookData.LibraryCollection myLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    LibID = IDList[0][0];
                    NoteID = IDList[0][1];
                    TabID = IDList[0][2];

                    ControlRegistry myControl = (Application.Current.MainWindow as mainWindow).allControls;
                    // Returning here skips SaveRemoveList, which has nothing new to persist at
                    // this point.
                    if (LibID == null || NoteID == null || TabID == null || myControl == null)
                    {
                        return;
                    }

                    if (LibID != null && NoteID != null && TabID != null)
                    {
                        // Each level is loaded on demand and made current before the next level is
                        // searched, so the UI ends up showing the tab that held the imported
                        // books.
                        for (int j = 0; j < myLibs.Libraries.Count; j++)
                        {
                            if (myLibs.Libraries[j].ID == LibID)
                            {
                                if (myLibs.Libraries[j].IsLoaded == false)
                                {
                                    myLibs.Libraries[j].Load();
                                }

                                myLibs.CurrentLibraryID = LibID;
                                myLibs.UpdateCurrentLibrary();

                                for (int k = 0; k < myLibs.Libraries[j].Notes.Count; k++)
                                {
                                    if (myLibs.Libraries[j].Notes[k].ID == NoteID)
                                    {
                                        if (myLibs.Libraries[j].Notes[k].IsLoaded == false)
                                        {
                                            myLibs.Libraries[j].Notes[k].Load();
                                        }

                                        myLibs.Libraries[j].CurrentNoteID = NoteID;
                                        myLibs.Libraries[j].UpdateCurrentNote();

                                        for (int L = 0; L < myLibs.Libraries[j].Notes[k].Tabs.Count; L++)
                                        {
                                            if (myLibs.Libraries[j].Notes[k].Tabs[L].ID == TabID)
                                            {
                                                if (myLibs.Libraries[j].Notes[k].Tabs[L].IsLoaded == false)
                                                {
                                                    myLibs.Libraries[j].Notes[k].Tabs[L].Load();
                                                }

                                                myLibs.Libraries[j].Notes[k].CurrentTabID = TabID;
                                                myLibs.Libraries[j].Notes[k].UpdateCurrentTab();

                                                for (int p = 0; p < IDList.Count; p++)
                                                {
                                                    BookID = IDList[p][3];

                                                    for (int M = 0; M < myLibs.Libraries[j].Notes[k].Tabs[L].Books.Count; M++)
                                                    {
                                                        if (myLibs.Libraries[j].Notes[k].Tabs[L].Books[M].ID == BookID)
                                                        {
                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                // Releasing page images and clearing the view's tag
                                                                // stops an open view from keeping the book's images
                                                                // or matching this ID later.
                                                                for (int N = 0; N < myControl.BookViews.Count; N++)
                                                                {
                                                                    if (myControl.BookViews[N].Tag != null && myControl.BookViews[N].Tag.ToString() == BookID)
                                                                    {
                                                                        for (int O = 0; O < myControl.BookViews[N].PageImages.Count; O++)
                                                                        {
                                                                            myControl.BookViews[N].PageImages[O].Tag = null;
                                                                            myControl.BookViews[N].PageImages[O].Source = null;
                                                                        }

                                                                        myControl.BookViews[N].IsLoaded = false;
                                                                        myControl.BookViews[N].Tag = null;
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            BookData.Book myBook = myLibs.Libraries[j].Notes[k].Tabs[L].Books[M];
                                                            // The deleted flag is set and saved before resources
                                                            // are released, so the stored state marks the book
                                                            // deleted even if later steps fail.
                                                            myBook.IsDeleted = true;

                                                            myBook.SaveDeletedState();
                                                            myBook.ReleaseResources();

                                                            if (MainIndexManager.DeletedBookIDs.Contains(BookID) == false)
                                                            {
                                                                MainIndexManager.DeletedBookIDs.Add(BookID);
                                                            }

                                                            // Clear any earlier removal entries for this book
                                                            // first, so the entries added below are the only
                                                            // ones queued for it and carry fresh time ticks.
                                                            for (int l = MainIndexManager.RemoveFileList.Count - 1; l >= 0; l--)
                                                            {
                                                                if (MainIndexManager.RemoveFileList[l].ID == myBook.ID)
                                                                {
                                                                    MainIndexManager.RemoveFileList.RemoveAt(l);
                                                                }
                                                            }

                                                            // Each shared queue is edited only under the lock
                                                            // that guards it, because indexing work reads these
                                                            // lists. Every loop walks backward so RemoveAt does
                                                            // not skip the next element.
                                                            lock (MainIndexManager.PendingBooksLock)
                                                            {
                                                                if (MainIndexManager.PendingBooks.Count > 0)
                                                                {
                                                                    for (int l = MainIndexManager.PendingBooks.Count - 1; l >= 0; l--)
                                                                    {
                                                                        if (MainIndexManager.PendingBooks[l].ID == BookID)
                                                                        {
                                                                            MainIndexManager.PendingBooks.RemoveAt(l);
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            lock (MainIndexManager.PendingTokensLock)
                                                            {
                                                                if (MainIndexManager.PendingTokens.Count > 0)
                                                                {
                                                                    for (int l = MainIndexManager.PendingTokens.Count - 1; l >= 0; l--)
                                                                    {
                                                                        if (MainIndexManager.PendingTokens[l].indexBook.ID == BookID)
                                                                        {
                                                                            MainIndexManager.PendingTokens.RemoveAt(l);
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // Only Index tasks for this book are removed. Other
                                                            // task types for the same book are left in the list.
                                                            lock (IndexManager.AddOrRemoveTaskLock)
                                                            {
                                                                if (IndexManager.TaskList != null && IndexManager.TaskList.Count > 0)
                                                                {
                                                                    for (int l = IndexManager.TaskList.Count - 1; l >= 0; l--)
                                                                    {
                                                                        if (IndexManager.TaskList[l].IndexTaskType == IndexTask.TaskType.Index && IndexManager.TaskList[l].BookToken != null && IndexManager.TaskList[l].BookToken.indexBook != null && IndexManager.TaskList[l].BookToken.indexBook.ID == BookID)
                                                                        {
                                                                            IndexManager.TaskList.RemoveAt(l);
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // Queues the imported file itself, at
                                                            // BookRoot/Library/Note/Tab/FileName, for deletion
                                                            // by the removal timer.
                                                            string filepath = MainIndexManager.BookRootPath;
                                                            filepath = Path.Combine(filepath, myBook.LibraryFolder);
                                                            filepath = Path.Combine(filepath, myBook.NoteFolder);
                                                            filepath = Path.Combine(filepath, myBook.TabFolder);
                                                            filepath = Path.Combine(filepath, myBook.FileName);
                                                            RemoveFileInfo ItemFile = new RemoveFileInfo();
                                                            ItemFile.filename = filepath;
                                                            ItemFile.ID = BookID;
                                                            ItemFile.fileType = RemoveFileInfo.RemoveFileType.Book;
                                                            ItemFile.TimeTick = DateTime.Now.Ticks;
                                                            if (MainIndexManager.RemoveFileList.Contains(ItemFile) == false)
                                                            {
                                                                MainIndexManager.RemoveFileList.Add(ItemFile);
                                                            }

                                                            // Queues the per-book search XML, named by book ID
                                                            // and not file name, under the same library, note
                                                            // and tab folders in the search root.
                                                            filepath = MainIndexManager.SearchRootPath;
                                                            filepath = Path.Combine(filepath, myBook.LibraryFolder);
                                                            filepath = Path.Combine(filepath, myBook.NoteFolder);
                                                            filepath = Path.Combine(filepath, myBook.TabFolder);
                                                            filepath = Path.Combine(filepath, myBook.ID + ".xml");
                                                            RemoveFileInfo ItemSearchFile = new RemoveFileInfo();
                                                            ItemSearchFile.filename = filepath;
                                                            ItemSearchFile.ID = BookID;
                                                            ItemSearchFile.fileType = RemoveFileInfo.RemoveFileType.File;
                                                            ItemSearchFile.TimeTick = DateTime.Now.Ticks;
                                                            if (MainIndexManager.RemoveFileList.Contains(ItemSearchFile) == false)
                                                            {
                                                                MainIndexManager.RemoveFileList.Add(ItemSearchFile);
                                                            }

                                                            // Queues the book's search directory, which has the
                                                            // same path as the XML without the extension.
                                                            filepath = MainIndexManager.SearchRootPath;
                                                            filepath = Path.Combine(filepath, myBook.LibraryFolder);
                                                            filepath = Path.Combine(filepath, myBook.NoteFolder);
                                                            filepath = Path.Combine(filepath, myBook.TabFolder);
                                                            filepath = Path.Combine(filepath, myBook.ID);
                                                            RemoveFileInfo ItemSearchFileDir = new RemoveFileInfo();
                                                            ItemSearchFileDir.filename = filepath;
                                                            ItemSearchFileDir.ID = BookID;
                                                            ItemSearchFileDir.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                            ItemSearchFileDir.TimeTick = DateTime.Now.Ticks;
                                                            if (MainIndexManager.RemoveFileList.Contains(ItemSearchFileDir) == false)
                                                            {
                                                                MainIndexManager.RemoveFileList.Add(ItemSearchFileDir);
                                                            }

                                                            // Entries with a null filename stand for removal
                                                            // from the book search index, not from disk. They
                                                            // are matched by ID alone.
                                                            RemoveFileInfo ItemSearch = new RemoveFileInfo();
                                                            ItemSearch.filename = null;
                                                            ItemSearch.ID = BookID;
                                                            ItemSearch.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                                                            ItemSearch.TimeTick = DateTime.Now.Ticks;
                                                            if (MainIndexManager.RemoveFileList.Contains(ItemSearch) == false)
                                                            {
                                                                MainIndexManager.RemoveFileList.Add(ItemSearch);
                                                            }
                                                            // Adding the ID to the searcher's deleted set hides
                                                            // the book from results right away, before the
                                                            // queued index removal runs.
                                                            if (MainIndexManager.BookSearcher.DeletedBookIDs.Contains(BookID) == false)
                                                            {
                                                                MainIndexManager.BookSearcher.DeletedBookIDs.Add(BookID);
                                                            }

                                                            RemoveFileInfo ItemNoteSearch = new RemoveFileInfo();
                                                            ItemNoteSearch.filename = null;
                                                            ItemNoteSearch.ID = BookID;
                                                            ItemNoteSearch.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                                                            ItemNoteSearch.TimeTick = DateTime.Now.Ticks;
                                                            if (MainIndexManager.RemoveFileList.Contains(ItemNoteSearch) == false)
                                                            {
                                                                MainIndexManager.RemoveFileList.Add(ItemNoteSearch);
                                                            }
                                                            if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(BookID) == false)
                                                            {
                                                                SearchControl.MyNoteSearcher.DeletedBookIDs.Add(BookID);
                                                            }

                                                            // The timer is created once and reused. Each Undo
                                                            // only makes sure it is running, so queued removals
                                                            // are processed in 5-second ticks.
                                                            if (MainIndexManager.RemoveTimer == null)
                                                            {
                                                                MainIndexManager.RemoveTimer = new System.Windows.Threading.DispatcherTimer();
                                                                MainIndexManager.RemoveTimer.Interval = TimeSpan.FromSeconds(5);
                                                                MainIndexManager.RemoveTimer.Tick += new EventHandler(MainIndexManager.RemoveTimer_Tick);
                                                                MainIndexManager.RemoveTimer.Start();
                                                            }
                                                            else if (MainIndexManager.RemoveTimer.IsEnabled == false)
                                                            {
                                                                MainIndexManager.RemoveTimer.IsEnabled = true;
                                                                MainIndexManager.RemoveTimer.Start();
                                                            }

                                                            // Drop any older snapshot of this book before adding
                                                            // the live instance, so Redo restores the object
                                                            // that was just removed rather than a stale copy.
                                                            for (int l = RedoBooks.Count - 1; l >= 0; l--)
                                                            {
                                                                if (RedoBooks[l].ID == BookID)
                                                                {
                                                                    RedoBooks.RemoveAt(l);
                                                                }
                                                            }

                                                            // Indexing state is reset before the book is kept
                                                            // for Redo. A restored book then starts indexing
                                                            // from page zero instead of resuming from progress
                                                            // that was thrown away.
                                                            myLibs.Libraries[j].Notes[k].Tabs[L].Books[M].IsIndexing = false;
                                                            myLibs.Libraries[j].Notes[k].Tabs[L].Books[M].IndexedPageCount = 0;
                                                            myLibs.Libraries[j].Notes[k].Tabs[L].Books[M].IndexProgress = 0;
                                                            myLibs.Libraries[j].Notes[k].Tabs[L].Books[M].IndexedPages.Clear();
                                                            if (RedoBooks.Contains(myLibs.Libraries[j].Notes[k].Tabs[L].Books[M]) == false)
                                                            {
                                                                RedoBooks.Add(myLibs.Libraries[j].Notes[k].Tabs[L].Books[M]);
                                                            }

                                                            // The book leaves the tab's model only after every
                                                            // queue and index entry has been cleared. Redo later
                                                            // finds the book through RedoBooks, not through the
                                                            // tab.
                                                            myLibs.Libraries[j].Notes[k].Tabs[L].RemoveBook(BookID);
                                                            myLibs.Libraries[j].Notes[k].Tabs[L].Save();

                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                for (int n = 0; n < (Application.Current.MainWindow as mainWindow).allControls.RightTabControls.Count; n++)
                                                                {
                                                                    RightTabControl ThisTabControl = (Application.Current.MainWindow as mainWindow).allControls.RightTabControls[n];
                                                                    if (ThisTabControl != null && ThisTabControl.Tag != null && ThisTabControl.Tag.ToString() == TabID)
                                                                    {
                                                                        for (int l = 0; l < ThisTabControl.Items.Count; l++)
                                                                        {
                                                                            if (ThisTabControl.Items[l] is RightTabItem && (ThisTabControl.Items[l] as RightTabItem).Tag != null && (ThisTabControl.Items[l] as RightTabItem).Tag.ToString() == BookID)
                                                                            {
                                                                                // Only one position is kept. When several books are
                                                                                // undone, this holds the index of the last one
                                                                                // removed, and Redo inserts every book at that
                                                                                // index.
                                                                                this.PosInt = l;
                                                                                ThisTabControl.Items.RemoveAt(l);
                                                                                break;
                                                                            }
                                                                        }

                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            // Records the tab's current book and page after the
                                                            // removal, for use when the display is refreshed.
                                                            CurrentBookCenterID = myLibs.Libraries[j].Notes[k].Tabs[L].CurrentBookID;
                                                            if (myLibs.Libraries[j].Notes[k].Tabs[L].CurrentBook != null)
                                                            {
                                                                CurrentCurrentPage = myLibs.Libraries[j].Notes[k].Tabs[L].CurrentBook.CurrentPage;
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
                        }
                    }

                    // The location is read back from the collection's current state, which the
                    // loops above set. If no library matched, the previous current location is
                    // shown.
                    LibID = myLibs.CurrentLibraryID;
                    if (myLibs.CurrentLibrary != null)
                    {
                        NoteID = myLibs.CurrentLibrary.CurrentNoteID;
                        if (myLibs.CurrentLibrary.CurrentNote != null)
                        {
                            TabID = myLibs.CurrentLibrary.CurrentNote.CurrentTabID;
                            if (myLibs.CurrentLibrary.CurrentNote.CurrentTab != null)
                            {
                                CurrentBookCenterID = myLibs.CurrentLibrary.CurrentNote.CurrentTab.CurrentBookID;
                                if (myLibs.CurrentLibrary.CurrentNote.CurrentTab.CurrentBook != null)
                                {
                                    CurrentCurrentPage = myLibs.CurrentLibrary.CurrentNote.CurrentTab.CurrentBook.CurrentPage;
                                }
                            }
                        }
                    }
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.ShowLocation(LibID, NoteID, TabID, CurrentBookCenterID, CurrentCurrentPage);
                        (Application.Current.MainWindow as mainWindow).allControls.CurrentBookID = CurrentBookCenterID;
                        if ((Application.Current.MainWindow as mainWindow).allControls.NotePanel != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.NotePanel.RefreshNotes();
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // Clearing search results and hiding search popups is best effort. Any
                        // exception is swallowed so it cannot interrupt the undo.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.NotePanel != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.NotePanel.HideSearch();
                                (Application.Current.MainWindow as mainWindow).allControls.NotePanel.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // The removal list is persisted on every call, even when nothing matched, so
                // queued deletions survive a restart.
                MainIndexManager.SaveRemoveList();
            }
        }

        public override void Redo()
        {
            if (this._commandStack != null)
            {
                string LibID = null;
                string NoteID = null;
                string TabID = null;
                string BookID = null;
                string CurrentBookCenterID = null;
                int CurrentCurrentPage = 0;

                // Redo reads the registry before checking the window type. Undo does that check
                // first.
                ControlRegistry myControl = (Application.Current.MainWindow as mainWindow).allControls;
                if (Application.Current.MainWindow is mainWindow && myControl != null && (Application.Current.MainWindow as mainWindow).allLibs != null && IDList.Count > 0)
                {
                    BookData.LibraryCollection myLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    LibID = IDList[0][0];
                    NoteID = IDList[0][1];
                    TabID = IDList[0][2];

                    if (LibID != null && NoteID != null && TabID != null)
                    {
                        for (int j = 0; j < myLibs.Libraries.Count; j++)
                        {
                            if (myLibs.Libraries[j].ID == LibID)
                            {
                                if (myLibs.Libraries[j].IsLoaded == false)
                                {
                                    myLibs.Libraries[j].Load();
                                }

                                myLibs.CurrentLibraryID = LibID;
                                myLibs.UpdateCurrentLibrary();

                                for (int k = 0; k < myLibs.Libraries[j].Notes.Count; k++)
                                {
                                    if (myLibs.Libraries[j].Notes[k].ID == NoteID)
                                    {
                                        if (myLibs.Libraries[j].Notes[k].IsLoaded == false)
                                        {
                                            myLibs.Libraries[j].Notes[k].Load();
                                        }

                                        myLibs.Libraries[j].CurrentNoteID = NoteID;
                                        myLibs.Libraries[j].UpdateCurrentNote();

                                        for (int L = 0; L < myLibs.Libraries[j].Notes[k].Tabs.Count; L++)
                                        {
                                            if (myLibs.Libraries[j].Notes[k].Tabs[L].ID == TabID)
                                            {
                                                if (myLibs.Libraries[j].Notes[k].Tabs[L].IsLoaded == false)
                                                {
                                                    myLibs.Libraries[j].Notes[k].Tabs[L].Load();
                                                }

                                                myLibs.Libraries[j].Notes[k].CurrentTabID = TabID;
                                                myLibs.Libraries[j].Notes[k].UpdateCurrentTab();

                                                for (int p = 0; p < IDList.Count; p++)
                                                {
                                                    BookID = IDList[p][3];

                                                    // Redo looks books up in RedoBooks, not in the tab,
                                                    // because Undo has already removed them from the
                                                    // tab's model.
                                                    for (int M = 0; M < RedoBooks.Count; M++)
                                                    {
                                                        if (RedoBooks[M].ID == BookID)
                                                        {
                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                for (int N = 0; N < myControl.BookViews.Count; N++)
                                                                {
                                                                    if (myControl.BookViews[N].Tag != null && myControl.BookViews[N].Tag.ToString() == BookID)
                                                                    {
                                                                        for (int O = 0; O < myControl.BookViews[N].PageImages.Count; O++)
                                                                        {
                                                                            myControl.BookViews[N].PageImages[O].Tag = null;
                                                                            myControl.BookViews[N].PageImages[O].Source = null;
                                                                        }

                                                                        myControl.BookViews[N].IsLoaded = false;
                                                                        myControl.BookViews[N].Tag = null;
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            BookData.Book ExistBook = RedoBooks[M];
                                                            // Reverses Undo's bookkeeping in the same places:
                                                            // the global deleted set, the removal queue and both
                                                            // searchers' deleted sets. All four must be cleared,
                                                            // or the book stays hidden or its files get deleted.
                                                            if (MainIndexManager.DeletedBookIDs.Contains(BookID) == true)
                                                            {
                                                                MainIndexManager.DeletedBookIDs.Remove(BookID);
                                                            }

                                                            // Removing every queued entry for this ID cancels
                                                            // the pending deletion of the book file, its search
                                                            // XML, its search directory and both search-index
                                                            // entries before the timer can process them.
                                                            for (int l = MainIndexManager.RemoveFileList.Count - 1; l >= 0; l--)
                                                            {
                                                                if (MainIndexManager.RemoveFileList[l].ID == ExistBook.ID)
                                                                {
                                                                    MainIndexManager.RemoveFileList.RemoveAt(l);
                                                                }
                                                            }
                                                            if (true == MainIndexManager.BookSearcher.DeletedBookIDs.Contains(BookID))
                                                            {
                                                                MainIndexManager.BookSearcher.DeletedBookIDs.Remove(BookID);
                                                            }
                                                            if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(BookID) == true)
                                                            {
                                                                SearchControl.MyNoteSearcher.DeletedBookIDs.Remove(BookID);
                                                            }

                                                            ExistBook.IsDeleted = false;
                                                            ExistBook.SaveRestoredState();
                                                            // Re-indexing is queued only for a book that has a
                                                            // file and is missing either the search index or the
                                                            // note index. A fully indexed book is restored
                                                            // without work.
                                                            if ((ExistBook.FileName != null && ExistBook.IsSearchIndexed == false) || (ExistBook.FileName != null && ExistBook.IsNoteIndexed == false))
                                                            {
                                                                ExistBook.IsIndexing = false;
                                                                ExistBook.IndexedPageCount = 0;
                                                                ExistBook.IndexProgress = 0;
                                                                ExistBook.IndexedPages.Clear();

                                                                // Stale pending books, tokens and index tasks are
                                                                // purged under their own locks before queuing again,
                                                                // so ImportBooks does not index this book twice.
                                                                lock (MainIndexManager.PendingBooksLock)
                                                                {
                                                                    if (MainIndexManager.PendingBooks.Count > 0)
                                                                    {
                                                                        for (int l = MainIndexManager.PendingBooks.Count - 1; l >= 0; l--)
                                                                        {
                                                                            if (MainIndexManager.PendingBooks[l].ID == BookID)
                                                                            {
                                                                                MainIndexManager.PendingBooks.RemoveAt(l);
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                lock (MainIndexManager.PendingTokensLock)
                                                                {
                                                                    if (MainIndexManager.PendingTokens.Count > 0)
                                                                    {
                                                                        for (int l = MainIndexManager.PendingTokens.Count - 1; l >= 0; l--)
                                                                        {
                                                                            if (MainIndexManager.PendingTokens[l].indexBook.ID == BookID)
                                                                            {
                                                                                MainIndexManager.PendingTokens.RemoveAt(l);
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                lock (IndexManager.AddOrRemoveTaskLock)
                                                                {
                                                                    if (IndexManager.TaskList != null && IndexManager.TaskList.Count > 0)
                                                                    {
                                                                        for (int l = IndexManager.TaskList.Count - 1; l >= 0; l--)
                                                                        {
                                                                            if (IndexManager.TaskList[l].IndexTaskType == IndexTask.TaskType.Index && IndexManager.TaskList[l].BookToken != null && IndexManager.TaskList[l].BookToken.indexBook != null && IndexManager.TaskList[l].BookToken.indexBook.ID == BookID)
                                                                            {
                                                                                IndexManager.TaskList.RemoveAt(l);
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                // ImportBooks receives a single-book argument per
                                                                // restored book, so each book is queued on its own.
                                                                MainIndexManager.ImportBooks(new Tab.Right.ImportFileArg() { BookList = { ExistBook } });
                                                            }

                                                            // The book is added back to the tab before Save, so
                                                            // the saved tab lists it again.
                                                            myLibs.Libraries[j].Notes[k].Tabs[L].AddBook(ExistBook);

                                                            if (M == 0)
                                                            {
                                                                myLibs.Libraries[j].Notes[k].Tabs[L].CurrentBookID = ExistBook.ID;
                                                            }
                                                            myLibs.Libraries[j].Notes[k].Tabs[L].Save();

                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                for (int l = 0; l < (Application.Current.MainWindow as mainWindow).allControls.RightTabControls.Count; l++)
                                                                {
                                                                    RightTabControl ThisTabControl = (Application.Current.MainWindow as mainWindow).allControls.RightTabControls[l];
                                                                    if (ThisTabControl != null && ThisTabControl.Tag != null && ThisTabControl.Tag.ToString() == TabID)
                                                                    {
                                                                        // The UI item is reinserted at the position recorded
                                                                        // by Undo, so the tab strip shows the books in their
                                                                        // earlier order.
                                                                        ThisTabControl.AddNewItem(ExistBook, this.PosInt);
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            CurrentBookCenterID = myLibs.Libraries[j].Notes[k].Tabs[L].CurrentBookID;
                                                            if (myLibs.Libraries[j].Notes[k].Tabs[L].CurrentBook != null)
                                                            {
                                                                CurrentCurrentPage = myLibs.Libraries[j].Notes[k].Tabs[L].CurrentBook.CurrentPage;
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
                        }
                    }

                    LibID = myLibs.CurrentLibraryID;
                    if (myLibs.CurrentLibrary != null)
                    {
                        NoteID = myLibs.CurrentLibrary.CurrentNoteID;
                        if (myLibs.CurrentLibrary.CurrentNote != null)
                        {
                            TabID = myLibs.CurrentLibrary.CurrentNote.CurrentTabID;
                            if (myLibs.CurrentLibrary.CurrentNote.CurrentTab != null)
                            {
                                CurrentBookCenterID = myLibs.CurrentLibrary.CurrentNote.CurrentTab.CurrentBookID;
                                if (myLibs.CurrentLibrary.CurrentNote.CurrentTab.CurrentBook != null)
                                {
                                    CurrentCurrentPage = myLibs.CurrentLibrary.CurrentNote.CurrentTab.CurrentBook.CurrentPage;
                                }
                            }
                        }
                    }
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.ShowLocation(LibID, NoteID, TabID, CurrentBookCenterID, CurrentCurrentPage);
                        (Application.Current.MainWindow as mainWindow).allControls.CurrentBookID = CurrentBookCenterID;
                        if ((Application.Current.MainWindow as mainWindow).allControls.NotePanel != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.NotePanel.RefreshNotes();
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
                            if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.NotePanel != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.NotePanel.HideSearch();
                                (Application.Current.MainWindow as mainWindow).allControls.NotePanel.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Persists the removal list after the queued entries have been withdrawn, so a
                // restart does not delete restored files.
                MainIndexManager.SaveRemoveList();
            }
        }
    }
}
