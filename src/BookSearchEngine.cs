/*
 * Keeps one shared on-disk full-text index of book pages and answers searches with sentence-level
 * snippets and hit offsets. Callers queue index and delete work through the public methods;
 * AddOrGetTask puts it in a static list, and a two-second DispatcherTimer tick dequeues one task
 * at a time, Index tasks first, and runs it through RunTask. Indexing extracts page text from PDF
 * files into one Lucene document per non-blank page plus a book-level document, commits, refreshes
 * the shared reader and searcher, and rebuilds the spell checker from the Text field. Index
 * operations and searches share IndexBookLock and the IsTaken, IsWorkingOnIndexing and
 * IsWorkingOnSearch flags, so a busy index makes deletes and indexing requeue themselves and makes
 * Search return null. The writer, reader, searcher, task list and timer are static and so shared
 * by every instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.IO;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Search.VectorHighlight;
using Lucene.Net.Store;

namespace SyleVia
{
    /// <summary>
    /// Disposing closes the shared writer only when one is open; because the writer is static,
    /// disposing any instance closes it for all of them.
    /// </summary>
    public class mdsiowoeroriee : IDisposable
    {
        /// <summary>
        /// Queries longer than this are cut before cleaning; a 1500-character query keeps only its
        /// first 1000 characters.
        /// </summary>
        private const int MaxQueryLength = 1000;

        /// <summary>
        /// Set once by Dispose(bool), so a second Dispose, or the finalizer after Dispose, does
        /// nothing.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Built lazily by the MySpellChecker getter and replaced by RebuildSpellChecker after each
        /// indexing run.
        /// </summary>
        private SpellChecker.Net.Search.Spell.SpellChecker mySpellChecker;
        /// <summary>
        /// True while the timer tick or ProcessPendingDeleteTasks is running a task; a tick that
        /// finds it set returns at once.
        /// </summary>
        public bool IsWorkingOnTask;
        /// <summary>
        /// Counts ticks that pass the early checks; once it exceeds three while the queue is empty,
        /// the timer stops and it goes back to 0.
        /// </summary>
        private int counter;
        /// <summary>
        /// Set by Search together with IsTaken and kept until EndSearch; while set, deletes requeue
        /// and IndexBookPages gives its range back to the queue.
        /// </summary>
        public bool IsWorkingOnSearch;
        /// <summary>
        /// Set by IndexBookPages; while set, Search returns null and deletes requeue. Cleared by
        /// EndIndexing.
        /// </summary>
        public bool IsWorkingOnIndexing;
        /// <summary>
        /// Claims the index for one operation at a time; Search, IndexBookPages and both delete
        /// methods test and set it under IndexBookLock and clear it when they finish.
        /// </summary>
        private bool IsTaken;

        /// <summary>
        /// BookIDs already deleted from the index; IsMarkedDeleted and the final filter in Search
        /// compare against it. Filled by single-book and multi-book deletes.
        /// </summary>
        public List<string> debddsfe = new List<string>();
        /// <summary>
        /// SubCatID values deleted through DeleteBySubCatID; compared with a book's ghfghfg545 and
        /// a hit's SubCatID.
        /// </summary>
        public List<string> dsferwer = new List<string>();
        /// <summary>
        /// TopCatID values deleted through DeleteByTopCatID; compared with a book's ghjntytyertre
        /// and a hit's TopCatID.
        /// </summary>
        public List<string> sdfsdferwe = new List<string>();
        /// <summary>
        /// LibID values deleted through DeleteByLibID; compared with a book's fgfdgdfgfddf and a
        /// hit's LibID.
        /// </summary>
        public List<string> sdfsdfjoewoowoow = new List<string>();
        /// <summary>
        /// Serializes the claim checks of IndexBookPages, Search, dsferwerweserwe and
        /// DeleteBooksFromIndex. IndexBookPages holds it through the whole extraction, while Search
        /// releases it once the query has run.
        /// </summary>
        private object IndexBookLock = new object();
        /// <summary>
        /// Caps both the number of hits requested from Lucene and the number of documents turned
        /// into results.
        /// </summary>
        private int maxSearchResults = 1000;

        /// <summary>
        /// One writer shared by every instance; opened lazily by OpenIndexWriter and set to null by
        /// Close and Dispose.
        /// </summary>
        public static IndexWriter MyIndexWriter = null;
        /// <summary>
        /// Cached searcher over MyIndexReader; OpenSearcher reuses it, and RefreshSearcher or a
        /// failure replaces it.
        /// </summary>
        public static IndexSearcher MyIndexSearcher = null;
        /// <summary>
        /// Near-real-time reader taken from the writer; replaced after each commit so new pages and
        /// deletes become searchable.
        /// </summary>
        public static IndexReader MyIndexReader = null;
        /// <summary>
        /// Held only around writer creation in OpenIndexWriter.
        /// </summary>
        public static object myLock = new object();
        /// <summary>
        /// Items are added and removed only through AddOrGetTask, under AddOrRemoveTaskLock.
        /// </summary>
        public static List<IndexTask> TaskList = new List<IndexTask>();
        public static object AddOrRemoveTaskLock = new object();
        /// <summary>
        /// Created by the first StartIndexTimer with a two-second interval. Stopped after idle
        /// ticks and switched back on by AddOrGetTask and StartIndexTimer.
        /// </summary>
        public static DispatcherTimer IndexTimer = null;

        /// <summary>
        /// The explicit path and the finalizer path do the same work: close the static writer,
        /// which merges and commits it. Errors from Close are ignored and the reference is set to
        /// null anyway, so the next OpenIndexWriter builds a new writer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (MyIndexWriter != null)
                {
                    try
                    {
                        Close();
                    }
                    catch
                    {
                    }
                    MyIndexWriter = null;
                }
                disposed = true;
            }
        }

        /// <summary>
        /// Runs only when Dispose was never called; since the disposing flag is not read, it closes
        /// the shared writer just as Dispose does.
        /// </summary>
        ~mdsiowoeroriee()
        {
            Dispose(false);
        }

        /// <summary>
        /// Finalization is suppressed once the shared writer has been closed here.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The "Search" folder under the application data folder; each read also creates it if it
        /// is missing.
        /// </summary>
        public string SearchIndexFolder
        {
            get { return GetDataFolder("Search"); }
        }

        /// <summary>
        /// The "SpellChecker" folder next to the search folder, created on read when absent.
        /// </summary>
        public string SpellCheckerFolder
        {
            get { return GetDataFolder("SpellChecker"); }
        }

        /// <summary>
        /// Builds LocalApplicationData, then the folder named by
        /// jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3, then name, and
        /// makes sure the directory exists before returning the path.
        /// </summary>
        private static string GetDataFolder(string name)
        {
            string folder = System.IO.Path.Combine(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3), name);
            DirectoryInfo info = new DirectoryInfo(folder);
            // DirectoryInfo.Create also makes missing parent folders, so the first call creates
            // both levels.
            if (!info.Exists)
            {
                info.Create();
            }
            return folder;
        }

        /// <summary>
        /// Lazy getter: returns the cached checker, or builds one in SpellCheckerFolder from every
        /// term of the Text field, using MyIndexReader or a reader from OpenReader. Any failure, or
        /// no reader, returns null without caching, so the next call tries again.
        /// </summary>
        private SpellChecker.Net.Search.Spell.SpellChecker MySpellChecker
        {
            get
            {
                if (mySpellChecker != null)
                {
                    return mySpellChecker;
                }
                try
                {
                    FSDirectory directory = FSDirectory.Open(SpellCheckerFolder);
                    if (directory != null)
                    {
                        SpellChecker.Net.Search.Spell.SpellChecker checker = new SpellChecker.Net.Search.Spell.SpellChecker(directory);
                        // A reader opened here is stored in MyIndexReader, so OpenSearcher can
                        // reuse it.
                        IndexReader reader = MyIndexReader;
                        if (reader == null)
                        {
                            reader = OpenReader();
                        }
                        if (reader == null)
                        {
                            return null;
                        }
                        MyIndexReader = reader;
                        checker.IndexDictionary(new SpellChecker.Net.Search.Spell.LuceneDictionary(reader, "Text"));
                        mySpellChecker = checker;
                        return mySpellChecker;
                    }
                }
                catch
                {
                }
                return null;
            }
            set
            {
                mySpellChecker = value;
            }
        }

        /// <summary>
        /// Opens the writer if needed and takes a near-real-time reader from it with deletes
        /// applied, so uncommitted adds and deletes are visible. If that throws it opens the
        /// committed index on disk instead. Returns null when no writer can be opened.
        /// </summary>
        private IndexReader OpenReader()
        {
            IndexReader reader = null;
            if (MyIndexWriter == null)
            {
                OpenIndexWriter();
            }
            if (MyIndexWriter != null)
            {
                try
                {
                    reader = MyIndexWriter.GetReader(true);
                }
                catch
                {
                    reader = IndexReader.Open(FSDirectory.Open(SearchIndexFolder));
                }
            }
            return reader;
        }

        /// <summary>
        /// Returns the cached searcher when there is one. Otherwise, with a writer and a reader
        /// open it wraps that reader; with either missing it opens the writer and takes a new
        /// near-real-time reader. Both failure paths reopen the committed index from disk and
        /// replace the shared reader and searcher. Null means neither route produced a searcher.
        /// </summary>
        private IndexSearcher OpenSearcher()
        {
            IndexSearcher searcher = MyIndexSearcher;
            if (searcher != null)
            {
                return searcher;
            }
            // Reached only without a cached searcher; the existing shared reader is reused rather
            // than a fresh one taken.
            if (MyIndexWriter != null && MyIndexReader != null)
            {
                try
                {
                    searcher = new IndexSearcher(MyIndexReader);
                    MyIndexSearcher = searcher;
                }
                catch
                {
                    MyIndexReader = IndexReader.Open(FSDirectory.Open(SearchIndexFolder));
                    if (MyIndexReader != null)
                    {
                        MyIndexSearcher = new IndexSearcher(MyIndexReader);
                    }
                    searcher = MyIndexSearcher;
                }
                return searcher;
            }
            // Reached when the writer or the reader is missing; any reader left over is replaced
            // by a fresh one from the writer.
            OpenIndexWriter();
            if (MyIndexWriter != null)
            {
                try
                {
                    MyIndexReader = MyIndexWriter.GetReader(true);
                    if (MyIndexReader != null)
                    {
                        searcher = new IndexSearcher(MyIndexReader);
                    }
                    MyIndexSearcher = searcher;
                }
                catch
                {
                    MyIndexReader = IndexReader.Open(FSDirectory.Open(SearchIndexFolder));
                    if (MyIndexReader != null)
                    {
                        MyIndexSearcher = new IndexSearcher(MyIndexReader);
                    }
                    searcher = MyIndexSearcher;
                }
            }
            return searcher;
        }

        /// <summary>
        /// Takes a fresh near-real-time reader from the writer after a commit and builds a new
        /// searcher on it, so the next Search sees the change. Any failure leaves the previous
        /// reader and searcher in place.
        /// </summary>
        private void RefreshSearcher()
        {
            OpenIndexWriter();
            try
            {
                if (MyIndexWriter != null)
                {
                    MyIndexReader = MyIndexWriter.GetReader(true);
                    if (MyIndexReader != null)
                    {
                        MyIndexSearcher = new IndexSearcher(MyIndexReader);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The only entry point to TaskList. With IsGetTask it removes and returns the first Index
        /// task, or the head of the list when there is none, so indexing runs before deletes; an
        /// empty list gives null. Otherwise it appends task unless List.Contains already finds it,
        /// and returns null. Either way a stopped timer is started again. Any exception gives null.
        /// </summary>
        public static IndexTask AddOrGetTask(bool IsGetTask, IndexTask task)
        {
            try
            {
                lock (AddOrRemoveTaskLock)
                {
                    IndexTask result = null;
                    if (IsGetTask)
                    {
                        if (TaskList != null && TaskList.Count > 0)
                        {
                            // Example: the queue [DeleteSingleBook A, Index B, Index C] returns
                            // Index B and leaves [DeleteSingleBook A, Index C].
                            int index = TaskList.FindIndex(t => t.IndexTaskType == IndexTask.TaskType.Index);
                            if (index < 0)
                            {
                                index = 0;
                            }
                            result = TaskList[index];
                            TaskList.RemoveAt(index);
                        }
                    }
                    else
                    {
                        if (TaskList == null)
                        {
                            TaskList = new List<IndexTask>();
                        }
                        if (!TaskList.Contains(task))
                        {
                            TaskList.Add(task);
                        }
                    }
                    // Also runs on a get, so a dequeue re-enables a timer that was stopped,
                    // including one stopped by ProcessPendingDeleteTasks.
                    if (IndexTimer != null && !IndexTimer.IsEnabled)
                    {
                        IndexTimer.IsEnabled = true;
                        IndexTimer.Start();
                    }
                    return result;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Creates the shared timer on first use and wires this instance's IndexTimer_Tick; later
        /// calls, from any instance, only re-enable it, so ticks always go to the instance that
        /// created it.
        /// </summary>
        private void StartIndexTimer()
        {
            if (IndexTimer == null)
            {
                IndexTimer = new DispatcherTimer();
                IndexTimer.Interval = TimeSpan.FromSeconds(2d);
                IndexTimer.Tick += IndexTimer_Tick;
                IndexTimer.Start();
            }
            else if (!IndexTimer.IsEnabled)
            {
                IndexTimer.IsEnabled = true;
                IndexTimer.Start();
            }
        }

        /// <summary>
        /// Adds a delete record to the shared pending-delete list unless List.Contains finds it
        /// there; the delete methods remove the matching record once the index delete is committed.
        /// </summary>
        private static void AddDeleteTaskInfo(SearchEngineDeleteTaskInfo info)
        {
            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asfdujh3u8dusfji3j4dsfs.Contains(info))
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asfdujh3u8dusfji3j4dsfs.Add(info);
            }
        }

        /// <summary>
        /// Maps a queued delete type to its record type; DeleteByTopCatID gives DeleteTopCat. Any
        /// other type, including Index and DeleteMultiBooks, gives None.
        /// </summary>
        private static SearchEngineDeleteTaskInfo.TaskType GetDeleteInfoType(IndexTask.TaskType tp)
        {
            if (tp == IndexTask.TaskType.DeleteSingleBook)
            {
                return SearchEngineDeleteTaskInfo.TaskType.DeleteBook;
            }
            if (tp == IndexTask.TaskType.DeleteByLibID)
            {
                return SearchEngineDeleteTaskInfo.TaskType.DeleteLib;
            }
            if (tp == IndexTask.TaskType.DeleteByTopCatID)
            {
                return SearchEngineDeleteTaskInfo.TaskType.DeleteTopCat;
            }
            if (tp == IndexTask.TaskType.DeleteBySubCatID)
            {
                return SearchEngineDeleteTaskInfo.TaskType.DeleteSubCat;
            }
            return SearchEngineDeleteTaskInfo.TaskType.None;
        }

        /// <summary>
        /// True when any level of the book is in its deleted list: fgfdgdfgfddf in the LibID list,
        /// ghjntytyertre in the TopCatID list, ghfghfg545 in the SubCatID list, or dsf3r3d in the
        /// BookID list.
        /// </summary>
        private bool IsMarkedDeleted(SyleVia.BookData.dfsdfderew book)
        {
            return sdfsdfjoewoowoow.Contains(book.fgfdgdfgfddf)
                || sdfsdferwe.Contains(book.ghjntytyertre)
                || dsferwer.Contains(book.ghfghfg545)
                || debddsfe.Contains(book.dsf3r3d);
        }

        /// <summary>
        /// Queues one DeleteMultiBooks task for all the IDs, records the pending delete, starts the
        /// timer, and asks the note searcher, when present, to delete those books' notes. The index
        /// itself is changed on a later tick. A null or empty list does nothing.
        /// </summary>
        public void DeleteBooks(List<string> BookIDs)
        {
            if (BookIDs == null || BookIDs.Count == 0)
            {
                return;
            }
            IndexTask task = new IndexTask();
            task.IndexTaskType = IndexTask.TaskType.DeleteMultiBooks;
            if (task.DeleteSearchIDs == null)
            {
                task.DeleteSearchIDs = new List<string>();
            }
            // The IDs are copied into the task's own list, so later changes to the caller's list
            // don't change the task.
            task.DeleteSearchIDs.AddRange(BookIDs);
            SearchEngineDeleteTaskInfo info = new SearchEngineDeleteTaskInfo();
            if (info.IDs == null)
            {
                info.IDs = new List<string>();
            }
            info.IDs.AddRange(BookIDs);
            info.taskType = SearchEngineDeleteTaskInfo.TaskType.DeleteMultiBook;
            AddDeleteTaskInfo(info);
            AddOrGetTask(false, task);
            StartIndexTimer();
            if (SyleVia.Controls.SearchControl.MyNoteSearcher != null)
            {
                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(BookIDs, IndexTask.TaskType.DeleteNoteByBookID);
            }
        }

        /// <summary>
        /// Queues the delete of one book, library, top category or subcategory by ID and records it
        /// as pending. For any other tp the task keeps the type a new IndexTask has and gets no ID,
        /// and no record is added. Only DeleteSingleBook also deletes the book's notes. A null id
        /// does nothing.
        /// </summary>
        public void erwerweserwe(string id, IndexTask.TaskType tp)
        {
            if (id == null)
            {
                return;
            }
            IndexTask task = new IndexTask();
            SearchEngineDeleteTaskInfo info = new SearchEngineDeleteTaskInfo();
            if (tp == IndexTask.TaskType.DeleteSingleBook || tp == IndexTask.TaskType.DeleteByLibID || tp == IndexTask.TaskType.DeleteByTopCatID || tp == IndexTask.TaskType.DeleteBySubCatID)
            {
                task.IndexTaskType = tp;
                // DeleteSingleBook carries its ID in TobeDeletedSingleBookID and the other three
                // share TobeDeletedID; RunTask reads the matching field.
                if (tp == IndexTask.TaskType.DeleteSingleBook)
                {
                    task.TobeDeletedSingleBookID = id;
                }
                else
                {
                    task.TobeDeletedID = id;
                }
                info.ID = id;
                info.taskType = GetDeleteInfoType(tp);
                AddDeleteTaskInfo(info);
            }
            AddOrGetTask(false, task);
            StartIndexTimer();
            if (tp == IndexTask.TaskType.DeleteSingleBook && SyleVia.Controls.SearchControl.MyNoteSearcher != null)
            {
                List<string> bookIDs = new List<string>();
                bookIDs.Add(id);
                SyleVia.Controls.SearchControl.MyNoteSearcher.DeleteNotesByID(bookIDs, IndexTask.TaskType.DeleteNoteByBookID);
            }
        }

        /// <summary>
        /// Queues the book and page range in the token for IndexBookPages unless the book is
        /// already marked deleted; a null token is ignored.
        /// </summary>
        public void exxerwesed(IndexBookToken bkt)
        {
            if (bkt == null)
            {
                return;
            }
            if (bkt.indexBook != null && IsMarkedDeleted(bkt.indexBook))
            {
                return;
            }
            IndexTask task = new IndexTask();
            task.IndexTaskType = IndexTask.TaskType.Index;
            task.BookToken = bkt;
            AddOrGetTask(false, task);
            StartIndexTimer();
        }

        /// <summary>
        /// Runs at most one queued task per tick. It returns early while the import window is open,
        /// while either of two shared flags is set, while the main window's IsSkipTimer or the
        /// license window flag is set, or while a task is running. After more than three idle ticks
        /// it stops the timer. It also waits until 1.5 s have passed since
        /// mainWindow.CurrentMouseKeyMoveTick, then runs the task under a shared lock.
        /// </summary>
        private void IndexTimer_Tick(object sender, EventArgs e)
        {
            if (mainWindow.IsImportFileWindowOpen || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfs3432dsf34sfsdfsdfd || jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjio3i4jkdsfjs)
            {
                return;
            }
            mainWindow window = Application.Current.MainWindow as mainWindow;
            if (window != null && window.IsSkipTimer)
            {
                return;
            }
            if (SyleVia.Controls.ValidateLicenseWindow.IsValidWindowOpen)
            {
                return;
            }
            if (IsWorkingOnTask)
            {
                return;
            }
            // Starting from 0 with an empty queue, ticks one to three return at the next check and
            // the fourth stops the timer, about eight seconds later. The count is not reset when
            // tasks run, so earlier ticks count toward the limit.
            counter++;
            if (TaskList.Count == 0 && counter > 3)
            {
                counter = 0;
                IndexTimer.Stop();
                IndexTimer.IsEnabled = false;
                return;
            }
            if (TaskList.Count == 0)
            {
                return;
            }
            long now = DateTime.Now.Ticks;
            // A negative stored tick skips this wait. Example: 1.0 s after the stored tick the
            // tick returns; at 2.0 s the stored tick becomes now and the task runs. Math.Abs makes
            // a stored tick in the future count by its distance too.
            if (mainWindow.CurrentMouseKeyMoveTick >= 0L)
            {
                if (TimeSpan.FromTicks(Math.Abs(now - mainWindow.CurrentMouseKeyMoveTick)).TotalSeconds >= 1.5)
                {
                    mainWindow.CurrentMouseKeyMoveTick = now;
                }
                else
                {
                    return;
                }
            }
            // Set before the dequeue; every exit below clears it again.
            IsWorkingOnTask = true;
            IndexTask task = AddOrGetTask(true, null);
            // This flag can turn on between the checks above and this point. The task just
            // dequeued is then put back, and the next tick may run again.
            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfs3432dsf34sfsdfsdfd)
            {
                if (task != null)
                {
                    AddOrGetTask(false, task);
                }
                IsWorkingOnTask = false;
                return;
            }
            // Held while the task runs, so other code locking the same object waits for the task
            // to finish.
            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdkjo34sdfse)
            {
                try
                {
                    // A task that throws is queued again. Busy indexing or delete calls put their
                    // task back on the queue themselves.
                    RunTask(task, true);
                }
                catch
                {
                    if (task != null)
                    {
                        AddOrGetTask(false, task);
                    }
                }
                IsWorkingOnTask = false;
            }
        }

        /// <summary>
        /// Runs a task by its type. With includeIndexing false an Index task is dropped without
        /// running. A task missing its ID or token does nothing and is not requeued.
        /// </summary>
        private void RunTask(IndexTask task, bool includeIndexing)
        {
            if (task == null)
            {
                return;
            }
            if (task.IndexTaskType == IndexTask.TaskType.Index)
            {
                if (includeIndexing && task.BookToken != null)
                {
                    IndexBookPages(task.BookToken);
                }
            }
            else if (task.IndexTaskType == IndexTask.TaskType.DeleteMultiBooks)
            {
                if (task.DeleteSearchIDs != null)
                {
                    DeleteBooksFromIndex(task.DeleteSearchIDs);
                }
            }
            else if (task.IndexTaskType == IndexTask.TaskType.DeleteSingleBook)
            {
                if (task.TobeDeletedSingleBookID != null)
                {
                    dsferwerweserwe(task.TobeDeletedSingleBookID, task.IndexTaskType);
                }
            }
            else if (task.IndexTaskType == IndexTask.TaskType.DeleteByLibID || task.IndexTaskType == IndexTask.TaskType.DeleteByTopCatID || task.IndexTaskType == IndexTask.TaskType.DeleteBySubCatID)
            {
                if (task.TobeDeletedID != null)
                {
                    dsferwerweserwe(task.TobeDeletedID, task.IndexTaskType);
                }
            }
        }

        /// <summary>
        /// Stops the timer and drains the queue on the calling thread. Each round dequeues one task
        /// and runs it without indexing, so Index tasks, which are dequeued first, are removed and
        /// never run. A task that throws goes back on the queue until its NumberOfTry exceeds 3.
        /// Rounds are capped, so deletes that keep requeueing while the index is busy cannot loop
        /// forever.
        /// </summary>
        public void ProcessPendingDeleteTasks()
        {
            if (IndexTimer != null)
            {
                IndexTimer.Stop();
                IndexTimer.IsEnabled = false;
            }
            // Example: five queued tasks give a cap of 25 rounds; a delete that requeues itself
            // each round ends the loop after round 25 and stays queued.
            int maxRounds = TaskList.Count + 20;
            int rounds = 0;
            while (TaskList.Count > 0)
            {
                rounds++;
                if (rounds > maxRounds)
                {
                    break;
                }
                IsWorkingOnTask = true;
                IndexTask task = AddOrGetTask(true, null);
                try
                {
                    if (task != null)
                    {
                        task.NumberOfTry++;
                        RunTask(task, false);
                    }
                }
                catch
                {
                    // NumberOfTry is raised before each run, so a failing task runs at most four
                    // times here: tries one to three requeue it and the fourth drops it.
                    if (task != null && task.NumberOfTry <= 3)
                    {
                        AddOrGetTask(false, task);
                    }
                }
                IsWorkingOnTask = false;
            }
        }

        /// <summary>
        /// Deletes every index document whose given field matches the id, records the id as
        /// deleted, removes one matching pending-delete record, and commits. If indexing or search
        /// holds the index, nothing is deleted and the call goes back on the queue. Failures are
        /// swallowed. IsTaken is cleared either way.
        /// </summary>
        public void dsferwerweserwe(string id, IndexTask.TaskType tp)
        {
            // Taken before the ID check, so even a blank ID waits for an indexing run that holds
            // the lock.
            lock (IndexBookLock)
            {
                if (string.IsNullOrWhiteSpace(id))
                {
                    return;
                }
                // The requeued task is a new object, not the one that was dequeued.
                if (IsTaken || IsWorkingOnIndexing || IsWorkingOnSearch)
                {
                    IndexTask task = new IndexTask { IndexTaskType = tp };
                    if (tp == IndexTask.TaskType.DeleteSingleBook)
                    {
                        task.TobeDeletedSingleBookID = id;
                    }
                    else
                    {
                        task.TobeDeletedID = id;
                    }
                    AddOrGetTask(false, task);
                    return;
                }
                IsTaken = true;
                try
                {
                    OpenIndexWriter();
                    if (MyIndexWriter != null)
                    {
                        string fieldName = null;
                        List<string> deletedIDs = null;
                        // Each type maps to one field and one deleted-ID list. Example:
                        // DeleteByTopCatID with id "7" deletes every page and book document whose
                        // TopCatID term is "7" and adds "7" to sdfsdferwe.
                        if (tp == IndexTask.TaskType.DeleteSingleBook)
                        {
                            fieldName = "BookID";
                            deletedIDs = debddsfe;
                        }
                        else if (tp == IndexTask.TaskType.DeleteByLibID)
                        {
                            fieldName = "LibID";
                            deletedIDs = sdfsdfjoewoowoow;
                        }
                        else if (tp == IndexTask.TaskType.DeleteByTopCatID)
                        {
                            fieldName = "TopCatID";
                            deletedIDs = sdfsdferwe;
                        }
                        else if (tp == IndexTask.TaskType.DeleteBySubCatID)
                        {
                            fieldName = "SubCatID";
                            deletedIDs = dsferwer;
                        }
                        // Any other tp leaves fieldName null; nothing is deleted, but the record
                        // search and the commit still run.
                        if (fieldName != null)
                        {
                            // The match is exact because the ID fields are indexed NOT_ANALYZED.
                            MyIndexWriter.DeleteDocuments(new Term(fieldName, id));
                            if (!deletedIDs.Contains(id))
                            {
                                deletedIDs.Add(id);
                            }
                        }
                        SearchEngineDeleteTaskInfo.TaskType infoType = GetDeleteInfoType(tp);
                        var pendingInfos = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asfdujh3u8dusfji3j4dsfs;
                        // Only the first record with this type and ID is removed.
                        for (int i = 0; i < pendingInfos.Count; i++)
                        {
                            if (pendingInfos[i].taskType == infoType && pendingInfos[i].ID == id)
                            {
                                pendingInfos.RemoveAt(i);
                                break;
                            }
                        }
                        // Commit and then refresh, so the next OpenSearcher returns a searcher
                        // that no longer sees the deleted documents.
                        MyIndexWriter.Commit();
                        RefreshSearcher();
                    }
                }
                catch
                {
                }
                // Runs after success and after a swallowed failure alike.
                IsTaken = false;
            }
        }

        /// <summary>
        /// Deletes every document of each listed book by its BookID term, adds the IDs to debddsfe,
        /// removes the pending multi-book record naming the same IDs, then commits and refreshes
        /// the searcher. A null or empty list does nothing; errors are swallowed and IsTaken is
        /// cleared.
        /// </summary>
        public void DeleteBooksFromIndex(List<string> BookIDs)
        {
            lock (IndexBookLock)
            {
                if (BookIDs == null || BookIDs.Count == 0)
                {
                    return;
                }
                // A busy index puts the delete back on the queue.
                if (IsTaken || IsWorkingOnIndexing || IsWorkingOnSearch)
                {
                    // The requeued task holds the same list object, not a copy.
                    AddOrGetTask(false, new IndexTask { IndexTaskType = IndexTask.TaskType.DeleteMultiBooks, DeleteSearchIDs = BookIDs });
                    return;
                }
                IsTaken = true;
                try
                {
                    OpenIndexWriter();
                    if (MyIndexWriter != null)
                    {
                        foreach (string bookID in BookIDs)
                        {
                            MyIndexWriter.DeleteDocuments(new Term("BookID", bookID));
                            if (!debddsfe.Contains(bookID))
                            {
                                debddsfe.Add(bookID);
                            }
                        }
                        var pendingInfos = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asfdujh3u8dusfji3j4dsfs;
                        for (int i = 0; i < pendingInfos.Count; i++)
                        {
                            // A record matches when it has the same count and contains every ID of
                            // BookIDs, in any order. Example: record [A, B] matches the call [B,
                            // A]; record [A, B, C] does not match [A, B].
                            if (pendingInfos[i].taskType == SearchEngineDeleteTaskInfo.TaskType.DeleteMultiBook && pendingInfos[i].IDs != null && pendingInfos[i].IDs.Count == BookIDs.Count)
                            {
                                bool sameBooks = true;
                                for (int j = 0; j < BookIDs.Count; j++)
                                {
                                    if (!pendingInfos[i].IDs.Contains(BookIDs[j]))
                                    {
                                        sameBooks = false;
                                        break;
                                    }
                                }
                                if (sameBooks)
                                {
                                    pendingInfos.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                        MyIndexWriter.Commit();
                        RefreshSearcher();
                    }
                }
                catch
                {
                }
                IsTaken = false;
            }
        }

        /// <summary>
        /// Releases the index claim taken by IndexBookPages; every exit after the claim calls it.
        /// </summary>
        private void EndIndexing()
        {
            IsTaken = false;
            IsWorkingOnIndexing = false;
        }

        /// <summary>
        /// Search's release; Search can call it several times on one path, once per document among
        /// them, and each call clears both flags.
        /// </summary>
        private void EndSearch()
        {
            IsTaken = false;
            IsWorkingOnSearch = false;
        }

        /// <summary>
        /// True when some document has the book query's term and a PageNum term equal to the page
        /// number as a decimal string. The book-level document has no PageNum, so it never counts.
        /// Asking for two hits is enough to tell none from at least one.
        /// </summary>
        private static bool IsPageIndexed(IndexSearcher searcher, Query bookQuery, int page)
        {
            BooleanQuery query = new BooleanQuery();
            query.Add(bookQuery, Occur.MUST);
            query.Add(new TermQuery(new Term("PageNum", page.ToString())), Occur.MUST);
            TopDocs hits = searcher.Search(query, 2);
            return hits != null && hits.ScoreDocs.Length != 0;
        }

        /// <summary>
        /// True when every page from 1 through book.dfg435dfg345dfg43 is in book.dfg435dfg34fdg34.
        /// Example: a count of 3 with [1, 3] gives false and with [3, 1, 2] gives true. A count of
        /// 0 or less gives true.
        /// </summary>
        private static bool AllPagesIndexed(SyleVia.BookData.dfsdfderew book)
        {
            for (int page = 1; page <= book.dfg435dfg345dfg43; page++)
            {
                if (!book.dfg435dfg34fdg34.Contains(page))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets fgh5776gf33, clears fghfdg54645ghfg and calls
        /// asfdsajiu32488dsfjij3i4j238udsfu32423df on the book; IndexBookPages returns early for
        /// any book with fgh5776gf33 set.
        /// </summary>
        private static void MarkBookIndexed(SyleVia.BookData.dfsdfderew book)
        {
            book.fgh5776gf33 = true;
            book.fghfdg54645ghfg = false;
            book.asfdsajiu32488dsfjij3i4j238udsfu32423df();
        }

        /// <summary>
        /// Overwrites the value of a field already in doc; a null value leaves the field's current
        /// value. Every field must have been added beforehand, as IndexBookPages adds them empty.
        /// </summary>
        private static void SetFieldValue(Document doc, string name, string value)
        {
            if (value != null)
            {
                ((Field)doc.GetField(name)).SetStringValue(value);
            }
        }

        /// <summary>
        /// Indexes pages startNum..endNum of one book, plus a book-level document carrying the
        /// title and author. Pages found in the index or extracted now are recorded in the book's
        /// page list. Once every page 1..count is recorded, the book is marked indexed. Queues the
        /// range again when another operation holds the index. Gives up silently when the book is
        /// marked deleted, when required book data is missing, or when the book is already indexed.
        /// </summary>
        public void IndexBookPages(IndexBookToken bkt)
        {
            // Checked before the lock, so a deleted book's range doesn't wait for a running
            // operation.
            if (bkt != null && bkt.indexBook != null && IsMarkedDeleted(bkt.indexBook))
            {
                return;
            }
            lock (IndexBookLock)
            {
                if (bkt == null || bkt.indexBook == null)
                {
                    return;
                }
                // A range skipped because the index is busy goes back on the queue and stays
                // listed as pending.
                if (IsTaken)
                {
                    AddOrGetTask(false, new IndexTask { IndexTaskType = IndexTask.TaskType.Index, BookToken = bkt });
                    return;
                }
                // From here on every exit goes through EndIndexing, which clears IsTaken again.
                IsTaken = true;
                // Search keeps IsWorkingOnSearch set after leaving IndexBookLock, until EndSearch;
                // a range that finds it set goes back on the queue instead of waiting.
                if (IsWorkingOnSearch)
                {
                    EndIndexing();
                    AddOrGetTask(false, new IndexTask { IndexTaskType = IndexTask.TaskType.Index, BookToken = bkt });
                    return;
                }
                IsWorkingOnIndexing = true;
                // The matching pending-range record is removed once this call holds the index.
                var pendingPages = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfasjiji3jijsdf99384kjsfds;
                for (int i = 0; i < pendingPages.Count; i++)
                {
                    // Matches on book ID and the exact start and end page; only the first matching
                    // record is removed.
                    if (pendingPages[i].sdfs3432ddfsdfsdfdsdsfs == bkt.indexBook.dsf3r3d && pendingPages[i].sfdsdfsdfsdfd == bkt.startNum && pendingPages[i].dsfsdr345464rgfgdf == bkt.endNum)
                    {
                        pendingPages.RemoveAt(i);
                        break;
                    }
                }
                try
                {
                    SyleVia.BookData.dfsdfderew book = bkt.indexBook;
                    if (book == null)
                    {
                        EndIndexing();
                        return;
                    }
                    // Any of these four book members null, dgf43543fdgfdf set, or
                    // sdfuh8u38294832jdsfijf8932949jdfijij328udf2 clear ends the call without
                    // indexing or requeueing the range.
                    if (book.kyuhj5efdrkj43234df23 == null || book.jkhjhk54x45342543fdg3nyhj == null || book.jkhjg43543s435u6fhrf == null || book.gfhgf5645654fghgf == null || book.dgf43543fdgfdf || !book.sdfuh8u38294832jdsfijf8932949jdfijij328udf2)
                    {
                        EndIndexing();
                        return;
                    }
                    if (book.fgh5776gf33)
                    {
                        EndIndexing();
                        return;
                    }
                    mainWindow window = Application.Current.MainWindow as mainWindow;
                    if (window != null && window.allLibs != null)
                    {
                        // The token's book is also checked against the book window.allLibs returns
                        // for the same library, category, subcategory and book IDs; a missing or
                        // already indexed one ends the call. Without a main window or library list
                        // this check is skipped.
                        SyleVia.BookData.dfsdfderew currentBook = window.allLibs.sdf3ri23oosdfo2o(book.fgfdgdfgfddf, book.ghjntytyertre, book.ghfghfg545, book.dsf3r3d);
                        if (currentBook == null || currentBook.fgh5776gf33)
                        {
                            EndIndexing();
                            return;
                        }
                    }
                    // Extraction runs only when pdf.Unlocked() returns 1 below; otherwise nothing
                    // is added, but the spell checker rebuild and the library release still run.
                    DebenuPDFLibraryDLL1114.PDFLibrary pdf = new DebenuPDFLibraryDLL1114.PDFLibrary(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sadfj3ij9w9sd9jk399dmk3);
                    pdf.UnlockKey(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajhj399sdfjkj3jijdifji3);
                    OpenIndexWriter();
                    bool added = false;

                    // One document of each kind is built once and its fields overwritten for each
                    // use; AddDocument runs before the next overwrite, so each added document
                    // carries its own values.
                    Document bookDoc = new Document();
                    bookDoc.Add(new Field("LibID", "", Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.NO));
                    bookDoc.Add(new Field("TopCatID", "", Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.NO));
                    bookDoc.Add(new Field("SubCatID", "", Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.NO));
                    bookDoc.Add(new Field("BookID", "", Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.NO));
                    // Book-level title, name and author are analyzed with term vectors, so they
                    // match by word; the page documents below store title and name as single
                    // untokenized terms.
                    bookDoc.Add(new Field("BookTitle", "", Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.YES));
                    bookDoc.Add(new Field("BookName", "", Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.YES));
                    bookDoc.Add(new Field("Author", "", Field.Store.YES, Field.Index.ANALYZED, Field.TermVector.YES));

                    Document pageDoc = new Document();
                    pageDoc.Add(new Field("LibID", "", Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.NO));
                    pageDoc.Add(new Field("TopCatID", "", Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.NO));
                    pageDoc.Add(new Field("SubCatID", "", Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.NO));
                    pageDoc.Add(new Field("BookID", "", Field.Store.YES, Field.Index.NOT_ANALYZED, Field.TermVector.NO));
                    pageDoc.Add(new Field("BookTitle", "", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
                    pageDoc.Add(new Field("BookName", "", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
                    // Text is indexed for search with positions and offsets for FieldTermStack but
                    // not stored; RawText stores the same text unindexed so Search can cut
                    // snippets by offset.
                    pageDoc.Add(new Field("Text", "", Field.Store.NO, Field.Index.ANALYZED, Field.TermVector.WITH_POSITIONS_OFFSETS));
                    pageDoc.Add(new Field("RawText", "", Field.Store.YES, Field.Index.NO));
                    // PageNum is matched as an exact string by IsPageIndexed and Search;
                    // PageNumInt stores the same number as an integer.
                    pageDoc.Add(new Field("PageNum", "", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
                    Int32Field pageNumField = new Int32Field("PageNumInt", 0, Field.Store.YES);
                    pageDoc.Add(pageNumField);

                    // Held on a member of the book for the load, the index check and the
                    // extraction of every page.
                    lock (book.dfgdf45435dfgg43)
                    {
                        book.jkdfppo3por3kjldfksdf00342jdf00203();
                        string filePath = book.fgh5654gfhfgh45;
                        if (pdf.Unlocked() == 1)
                        {
                            IndexSearcher searcher = OpenSearcher();
                            // The BookID term also matches the book-level document; IsPageIndexed
                            // adds a PageNum term to rule it out.
                            Query bookQuery = new TermQuery(new Term("BookID", book.dsf3r3d));
                            bool alreadyIndexed = false;
                            if (searcher != null)
                            {
                                // Only the first and last page of the range are probed; when
                                // neither is found the range is treated as new and every page is
                                // extracted.
                                alreadyIndexed = IsPageIndexed(searcher, bookQuery, bkt.startNum) || IsPageIndexed(searcher, bookQuery, bkt.endNum);
                                if (alreadyIndexed)
                                {
                                    int indexedCount = 0;
                                    for (int page = bkt.startNum; page <= bkt.endNum; page++)
                                    {
                                        if (IsPageIndexed(searcher, bookQuery, page))
                                        {
                                            if (!book.dfg435dfg34fdg34.Contains(page))
                                            {
                                                book.dfg435dfg34fdg34.Add(page);
                                            }
                                            indexedCount++;
                                        }
                                    }
                                    // Example: range 11..20 with all ten pages found gives 10 = 20
                                    // - 11 + 1, so dfgt457645dfgd43 grows by 10 and the call ends
                                    // without loading the PDF; a partial match falls through and
                                    // extracts the rest.
                                    if (indexedCount == bkt.endNum - bkt.startNum + 1)
                                    {
                                        book.dfgt457645dfgd43 += indexedCount;
                                        EndIndexing();
                                        // The book is marked indexed only when the last page is
                                        // recorded and AllPagesIndexed confirms every page from 1
                                        // to the count.
                                        if (book.dfg435dfg34fdg34.Count >= book.dfg435dfg345dfg43 || book.dfgt457645dfgd43 >= book.dfg435dfg345dfg43)
                                        {
                                            if (book.dfg435dfg34fdg34.Contains(book.dfg435dfg345dfg43) && AllPagesIndexed(book))
                                            {
                                                MarkBookIndexed(book);
                                            }
                                        }
                                        return;
                                    }
                                }
                            }
                            // A documentID of 0 skips the whole block: nothing is added, no page
                            // is recorded and no counter changes.
                            int documentID = pdf.LoadFromFile(filePath, book.dfg345dfgdf);
                            if (documentID != 0)
                            {
                                pdf.SelectDocument(documentID);
                                string author = pdf.GetInformation(1);
                                string title = pdf.GetInformation(2);
                                // The book-level document is added only when both values are
                                // non-blank; page documents below are added either way.
                                if (author != null && title != null && !string.IsNullOrEmpty(author.Trim()) && !string.IsNullOrEmpty(title.Trim()))
                                {
                                    SetFieldValue(bookDoc, "LibID", book.fgfdgdfgfddf);
                                    SetFieldValue(bookDoc, "TopCatID", book.ghjntytyertre);
                                    SetFieldValue(bookDoc, "SubCatID", book.ghfghfg545);
                                    SetFieldValue(bookDoc, "BookID", book.dsf3r3d);
                                    SetFieldValue(bookDoc, "BookName", book.sdfsdfe);
                                    ((Field)bookDoc.GetField("BookTitle")).SetStringValue(title);
                                    ((Field)bookDoc.GetField("Author")).SetStringValue(author);
                                    if (MyIndexWriter == null)
                                    {
                                        OpenIndexWriter();
                                    }
                                    if (MyIndexWriter != null)
                                    {
                                        added = true;
                                        MyIndexWriter.AddDocument(bookDoc);
                                    }
                                }
                                int processedCount = 0;
                                for (int page = bkt.startNum; page <= bkt.endNum; page++)
                                {
                                    // Pages already in the index are recorded and counted but not
                                    // extracted again, so a partly indexed range adds no duplicate
                                    // page documents.
                                    if (alreadyIndexed && IsPageIndexed(searcher, bookQuery, page))
                                    {
                                        if (!book.dfg435dfg34fdg34.Contains(page))
                                        {
                                            book.dfg435dfg34fdg34.Add(page);
                                        }
                                        processedCount++;
                                        continue;
                                    }
                                    pdf.SetOrigin(1);
                                    pdf.SetTextExtractionArea(0d, 0d, 0d, 0d);
                                    // A page whose text is blank is still recorded and counted but
                                    // adds no document, so IsPageIndexed reports it missing on a
                                    // later run.
                                    string pageText = pdf.ExtractFilePageText(book.fgh5654gfhfgh45, book.dfg345dfgdf, page, 0);
                                    if (!book.dfg435dfg34fdg34.Contains(page))
                                    {
                                        book.dfg435dfg34fdg34.Add(page);
                                    }
                                    processedCount++;
                                    if (!string.IsNullOrWhiteSpace(pageText))
                                    {
                                        SetFieldValue(pageDoc, "LibID", book.fgfdgdfgfddf);
                                        SetFieldValue(pageDoc, "TopCatID", book.ghjntytyertre);
                                        SetFieldValue(pageDoc, "SubCatID", book.ghfghfg545);
                                        SetFieldValue(pageDoc, "BookID", book.dsf3r3d);
                                        SetFieldValue(pageDoc, "BookTitle", title);
                                        SetFieldValue(pageDoc, "BookName", book.sdfsdfe);
                                        SetFieldValue(pageDoc, "Text", pageText);
                                        SetFieldValue(pageDoc, "RawText", pageText);
                                        ((Field)pageDoc.GetField("PageNum")).SetStringValue(page.ToString());
                                        pageNumField.SetInt32Value(page);
                                        if (MyIndexWriter == null)
                                        {
                                            OpenIndexWriter();
                                        }
                                        if (MyIndexWriter != null)
                                        {
                                            added = true;
                                            MyIndexWriter.AddDocument(pageDoc);
                                        }
                                    }
                                }
                                // Example: with a count of 100 and dfgt457645dfgd43 at 90, a range
                                // of 10 brings it to 100, and AllPagesIndexed then decides whether
                                // the book is marked indexed.
                                book.dfgt457645dfgd43 += processedCount;
                                if (book.dfgt457645dfgd43 >= book.dfg435dfg345dfg43 || book.dfg435dfg34fdg34.Count >= book.dfg435dfg345dfg43)
                                {
                                    if (AllPagesIndexed(book))
                                    {
                                        MarkBookIndexed(book);
                                    }
                                }
                                else if (book.dfgdf4534dfg7456bv43534dfg345re >= 3)
                                {
                                    // Reached when neither counter reaches the page count and
                                    // dfgdf4534dfg7456bv43534dfg345re is 3 or more; the book is
                                    // flagged as done with its page list cleared, so
                                    // IndexBookPages won't take it up again.
                                    book.fgh5776gf33 = true;
                                    book.fghfdg54645ghfg = false;
                                    book.dfg435dfg34fdg34.Clear();
                                    book.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                }
                            }
                        }
                    }
                    // Commits only when something was added; CommitIt also refreshes the shared
                    // searcher.
                    if (MyIndexWriter != null && added)
                    {
                        CommitIt();
                    }
                    OpenIndexWriter();
                    // Rebuilt after every run, committed or not, so suggestions follow the current
                    // Text terms.
                    RebuildSpellChecker();
                    if (pdf != null)
                    {
                        pdf.LibraryVersion();
                        pdf.ReleaseLibrary();
                        pdf = null;
                    }
                    EndIndexing();
                }
                catch
                {
                    // Any exception from extraction or the index ends the run with the claim
                    // released; this method does not requeue the range.
                    EndIndexing();
                }
            }
        }

        /// <summary>
        /// create true starts a new index (OpenMode.CREATE) and false appends to the existing one.
        /// It uses the same StandardAnalyzer version as Search's QueryParser, so query words are
        /// split like the indexed text.
        /// </summary>
        private IndexWriter CreateIndexWriter(bool create)
        {
            return new IndexWriter(FSDirectory.Open(SearchIndexFolder), new IndexWriterConfig(Lucene.Net.Util.LuceneVersion.LUCENE_48, new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48)) { OpenMode = create ? OpenMode.CREATE : OpenMode.APPEND });
        }

        /// <summary>
        /// Opens the shared writer once; later calls return at once. An empty folder gives a new
        /// index and any files make it append. If opening throws, the directory's write lock is
        /// forcibly released and opening is tried once more. All failures are swallowed and leave
        /// MyIndexWriter null, which callers check.
        /// </summary>
        public void OpenIndexWriter()
        {
            if (MyIndexWriter != null)
            {
                return;
            }
            lock (myLock)
            {
                try
                {
                    DirectoryInfo folder = new DirectoryInfo(SearchIndexFolder);
                    // The folder getter creates the folder, so it normally exists here.
                    if (folder.Exists)
                    {
                        FileInfo[] files = folder.GetFiles();
                        // Example: an empty Search folder gives OpenMode.CREATE; one holding index
                        // files gives APPEND.
                        bool create = files.Length == 0;
                        try
                        {
                            MyIndexWriter = CreateIndexWriter(create);
                        }
                        catch
                        {
                            DirectoryInfo lockFolder = new DirectoryInfo(SearchIndexFolder);
                            IndexWriter.Unlock(FSDirectory.Open(lockFolder, new SimpleFSLockFactory(lockFolder)));
                            // The retry reuses the mode computed above.
                            MyIndexWriter = CreateIndexWriter(create);
                        }
                        // Set on the writer's live config, so segments written from now on use the
                        // compound file format.
                        MyIndexWriter.Config.UseCompoundFile = true;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Only GetFieldQuery of this highlighter is used, to turn the query into the form
        /// FieldTermStack needs; its fragment builders are never called.
        /// </summary>
        private FastVectorHighlighter getHighlighter()
        {
            IFragListBuilder fragListBuilder = new SimpleFragListBuilder();
            IFragmentsBuilder fragmentsBuilder = new ScoreOrderFragmentsBuilder(BaseFragmentsBuilder.COLORED_PRE_TAGS, BaseFragmentsBuilder.COLORED_POST_TAGS);
            return new FastVectorHighlighter(true, true, fragListBuilder, fragmentsBuilder);
        }

        /// <summary>
        /// Merges the index to one segment, commits, flushes and disposes the writer, then drops
        /// the shared reader and searcher so the next use reopens them. If a step throws,
        /// OpenIndexWriter is called, which returns at once because the reference is still set.
        /// </summary>
        public void Close()
        {
            try
            {
                if (MyIndexWriter != null)
                {
                    // The true argument makes ForceMerge wait for the merge to finish before the
                    // commit.
                    MyIndexWriter.ForceMerge(1, true);
                    MyIndexWriter.Commit();
                    MyIndexWriter.Flush(true, false);
                    MyIndexWriter.Dispose();
                    MyIndexWriter = null;
                    MyIndexReader = null;
                    MyIndexSearcher = null;
                }
            }
            catch
            {
                OpenIndexWriter();
            }
        }

        /// <summary>
        /// Commits pending adds and deletes, flushes, then refreshes the reader and searcher so
        /// Search sees them. On failure it only makes sure a writer is open.
        /// </summary>
        public void CommitIt()
        {
            try
            {
                if (MyIndexWriter != null)
                {
                    MyIndexWriter.Commit();
                    MyIndexWriter.Flush(true, true);
                    RefreshSearcher();
                }
            }
            catch
            {
                OpenIndexWriter();
            }
        }

        /// <summary>
        /// Builds a new checker in SpellCheckerFolder from every Text term, through a fresh reader
        /// from OpenReader, and replaces the cached checker and the shared reader. The shared
        /// searcher stays on its earlier reader. Failures keep the old checker.
        /// </summary>
        private void RebuildSpellChecker()
        {
            try
            {
                FSDirectory directory = FSDirectory.Open(SpellCheckerFolder);
                if (directory != null)
                {
                    SpellChecker.Net.Search.Spell.SpellChecker checker = new SpellChecker.Net.Search.Spell.SpellChecker(directory);
                    IndexReader reader = OpenReader();
                    if (reader != null)
                    {
                        checker.IndexDictionary(new SpellChecker.Net.Search.Spell.LuceneDictionary(reader, "Text"));
                        mySpellChecker = checker;
                        MyIndexReader = reader;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns up to five suggestions for term by Levenshtein distance, or null when no checker
        /// can be built. Reading MySpellChecker may build the checker on first use.
        /// </summary>
        public string[] SuggestSimilar(string term)
        {
            if (MySpellChecker == null)
            {
                return null;
            }
            MySpellChecker.setStringDistance(new SpellChecker.Net.Search.Spell.LevenshteinDistance());
            return MySpellChecker.SuggestSimilar(term, 5);
        }

        /// <summary>
        /// Walks window.allLibs by library, top category, subcategory and book ID and returns that
        /// book's sdfsdfe, or null. The method on each matched level is called before its child
        /// list is read. Only the first match at each level is searched; a miss there returns null
        /// without trying later entries.
        /// </summary>
        private static string FindBookName(string libID, string topCatID, string subCatID, string bookID)
        {
            mainWindow window = Application.Current.MainWindow as mainWindow;
            if (window == null)
            {
                return null;
            }
            SyleVia.BookData.adsdsae21q323 libs = window.allLibs;
            if (libs == null)
            {
                return null;
            }
            for (int i = 0; i < libs.sdfer3wer.Count; i++)
            {
                var lib = libs.sdfer3wer[i];
                if (lib.dsfsfsdf != libID)
                {
                    continue;
                }
                lib.kjfgh34fgdhhgf();
                for (int j = 0; j < lib.sdf34e23fds.Count; j++)
                {
                    var topCat = lib.sdf34e23fds[j];
                    if (topCat.adfs234dfsdfd != topCatID)
                    {
                        continue;
                    }
                    topCat.fghfgh443rfgrnuy56tgh();
                    for (int k = 0; k < topCat.dfgdf43dfg433.Count; k++)
                    {
                        var subCat = topCat.dfgdf43dfg433[k];
                        if (subCat.fdgs4dfgdfg != subCatID)
                        {
                            continue;
                        }
                        subCat.dfgshgddfgd();
                        for (int m = 0; m < subCat.sdf34dsfsd.Count; m++)
                        {
                            if (subCat.sdf34dsfsd[m].dsf3r3d == bookID)
                            {
                                return subCat.sdf34dsfsd[m].sdfsdfe;
                            }
                        }
                        return null;
                    }
                    return null;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// True when both ends of the hit lie in the inclusive range. Example: hit 12..15 in range
        /// 10..20 is within; hit 18..22 is not.
        /// </summary>
        private static bool IsWithin(HitTerm hit, int[] range)
        {
            return hit.startPos >= range[0] && hit.startPos <= range[1] && hit.endPos <= range[1] && hit.endPos >= range[0];
        }

        /// <summary>
        /// Each highlight gets its own HitTerm objects, not shared references into the hit list.
        /// </summary>
        private static HitTerm CopyHit(HitTerm hit)
        {
            HitTerm copy = new HitTerm();
            copy.term = hit.term;
            copy.startPos = hit.startPos;
            copy.endPos = hit.endPos;
            return copy;
        }

        /// <summary>
        /// Adds every unused hit lying wholly inside range to highlight and marks it used by its
        /// index, so no hit appears in two highlights.
        /// </summary>
        private static void CollectHits(List<HitTerm> hits, List<int> usedHits, int[] range, MyHighlight highlight)
        {
            for (int i = 0; i < hits.Count; i++)
            {
                if (!usedHits.Contains(i) && IsWithin(hits[i], range))
                {
                    usedHits.Add(i);
                    highlight.hitTerms.Add(CopyHit(hits[i]));
                }
            }
        }

        /// <summary>
        /// Runs a query on page Text, optionally limited to one book or one page of it, and returns
        /// one snippet per hit group with the offsets of its terms. Returns null when the query is
        /// blank after cleaning, when another operation holds the index, when no searcher opens, or
        /// on a query error. Results for deleted libraries, categories or books are dropped at the
        /// end.
        /// </summary>
        public List<MyHighlight> Search(string queryText, string bookID, string pageNum)
        {
            if (string.IsNullOrWhiteSpace(queryText))
            {
                return null;
            }
            // Cleaning can leave nothing, as for a query made only of punctuation, which returns
            // null.
            queryText = CleanQueryText(queryText);
            if (string.IsNullOrWhiteSpace(queryText))
            {
                return null;
            }
            IndexSearcher searcher;
            TopDocs topDocs = null;
            FieldQuery fieldQuery = null;
            lock (IndexBookLock)
            {
                if (IsTaken)
                {
                    // A busy index gives null at once and nothing is queued; the caller can't tell
                    // this from a failed search.
                    return null;
                }
                IsTaken = true;
                if (IsWorkingOnIndexing)
                {
                    EndSearch();
                    return null;
                }
                IsWorkingOnSearch = true;
                searcher = OpenSearcher();
                if (searcher == null)
                {
                    EndSearch();
                    return null;
                }
                // Stores now in the tick the indexing timer waits on, so queued indexing holds off
                // for 1.5 s after a search.
                mainWindow.CurrentMouseKeyMoveTick = DateTime.Now.Ticks;
                QueryParser parser = new QueryParser(Lucene.Net.Util.LuceneVersion.LUCENE_48, "Text", new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48));
                FastVectorHighlighter highlighter = getHighlighter();
                try
                {
                    Query query = null;
                    // A pageNum without a bookID matches no branch, so query stays null and Search
                    // returns null.
                    if (bookID == null && pageNum == null)
                    {
                        query = parser.Parse(queryText);
                    }
                    else if (bookID != null && pageNum == null)
                    {
                        BooleanQuery bookQuery = new BooleanQuery();
                        bookQuery.Add(parser.Parse(queryText), Occur.MUST);
                        bookQuery.Add(new TermQuery(new Term("BookID", bookID)), Occur.MUST);
                        query = bookQuery;
                    }
                    else if (bookID != null && pageNum != null)
                    {
                        BooleanQuery pageQuery = new BooleanQuery();
                        pageQuery.Add(parser.Parse(queryText), Occur.MUST);
                        pageQuery.Add(new TermQuery(new Term("BookID", bookID)), Occur.MUST);
                        pageQuery.Add(new TermQuery(new Term("PageNum", pageNum)), Occur.MUST);
                        query = pageQuery;
                    }
                    if (query != null)
                    {
                        fieldQuery = highlighter.GetFieldQuery(query);
                        topDocs = searcher.Search(query, maxSearchResults);
                    }
                }
                catch
                {
                    EndSearch();
                    return null;
                }
            }
            List<MyHighlight> results = new List<MyHighlight>();
            if (topDocs == null)
            {
                EndSearch();
                return null;
            }
            try
            {
                // Caches book names by BookID for this call, so FindBookName walks the library
                // tree once per book whose name it finds.
                Hashtable bookNames = new Hashtable();
                for (int i = 0; i < Math.Min(topDocs.ScoreDocs.Length, maxSearchResults); i++)
                {
                    try
                    {
                        int docID = topDocs.ScoreDocs[i].Doc;
                        Document doc = searcher.Doc(docID);
                        string libID = doc.Get("LibID");
                        string topCatID = doc.Get("TopCatID");
                        string subCatID = doc.Get("SubCatID");
                        string foundBookID = doc.Get("BookID");
                        string rawText = doc.Get("RawText");
                        string bookName = doc.Get("BookName");
                        string foundPageNum = doc.Get("PageNum");
                        string bookTitle = doc.Get("BookTitle");
                        // A name from window.allLibs replaces the stored BookName; when none is
                        // found the stored value stays.
                        if (bookNames.ContainsKey(foundBookID))
                        {
                            bookName = bookNames[foundBookID] as string;
                        }
                        else
                        {
                            string storedName = FindBookName(libID, topCatID, subCatID, foundBookID);
                            if (storedName != null)
                            {
                                bookName = storedName;
                                bookNames.Add(foundBookID, storedName);
                            }
                        }
                        // Documents missing an ID, the text or the page number are skipped; this
                        // drops book-level documents, which have no RawText or PageNum.
                        if (string.IsNullOrWhiteSpace(libID) || string.IsNullOrWhiteSpace(topCatID) || string.IsNullOrWhiteSpace(subCatID))
                        {
                            continue;
                        }
                        if (string.IsNullOrWhiteSpace(foundBookID))
                        {
                            continue;
                        }
                        if (string.IsNullOrWhiteSpace(rawText) || string.IsNullOrWhiteSpace(foundPageNum))
                        {
                            continue;
                        }

                        // The ending marks are not part of the pieces. Each range is inclusive: a
                        // sentence found at offset 40 with 10 characters gives [40, 49].
                        string[] sentences = rawText.Split('!', '.', '?', ';');
                        int searchFrom = 0;
                        List<int[]> sentenceRanges = new List<int[]>();
                        List<string> sentenceTexts = new List<string>();
                        foreach (string sentence in sentences)
                        {
                            if (string.IsNullOrWhiteSpace(sentence))
                            {
                                continue;
                            }
                            // Searching onward from the previous sentence keeps a repeated
                            // sentence from matching its earlier copy; a sentence not found is
                            // skipped.
                            int start = rawText.IndexOf(sentence, searchFrom);
                            if (start < 0)
                            {
                                continue;
                            }
                            int[] range = new int[2];
                            range[0] = start;
                            range[1] = start + Math.Max(0, sentence.Length - 1);
                            // The next search starts at the last character of this sentence, not
                            // the one after it.
                            searchFrom = range[1];
                            bool inserted = false;
                            // Keeps the ranges ordered by start; since the search moves forward,
                            // each new range normally lands at the end.
                            for (int j = 0; j < sentenceRanges.Count; j++)
                            {
                                if (sentenceRanges[j][0] > start)
                                {
                                    inserted = true;
                                    sentenceRanges.Insert(j, range);
                                    sentenceTexts.Insert(j, sentence);
                                    break;
                                }
                            }
                            if (!inserted)
                            {
                                sentenceRanges.Add(range);
                                sentenceTexts.Add(sentence);
                            }
                        }

                        // Only terms of the parsed query on the Text field are highlighted. Title
                        // or author terms yield no offsets here.
                        // Needs the Text field stored WITH_POSITIONS_OFFSETS, as IndexBookPages
                        // sets it. Without term vectors the stack is empty and the page
                        // gives no snippet.
                        FieldTermStack termStack = new FieldTermStack(searcher.IndexReader, docID, "Text", fieldQuery);
                        // The claim is released after the first document's term vectors are read;
                        // later documents are read without it.
                        EndSearch();
                        List<HitTerm> hits = new List<HitTerm>();
                        while (!termStack.IsEmpty)
                        {
                            FieldTermStack.TermInfo offset = termStack.Pop();
                            string term = offset.Text;
                            {
                                HitTerm hit = new HitTerm();
                                hit.term = term;
                                hit.startPos = offset.StartOffset;
                                // endPos is inclusive and uses the indexed term's length; a term
                                // "book" at offset 30 gives 30..33.
                                hit.endPos = offset.StartOffset + term.Length - 1;
                                bool inserted = false;
                                // Keeps hits ordered by start offset; a new hit goes before an
                                // existing one with the same start.
                                for (int j = 0; j < hits.Count; j++)
                                {
                                    if (hits[j].startPos >= hit.startPos)
                                    {
                                        inserted = true;
                                        hits.Insert(j, hit);
                                        break;
                                    }
                                }
                                if (!inserted)
                                {
                                    hits.Add(hit);
                                }
                            }
                        }

                        List<int> usedHits = new List<int>();
                        List<int> usedSentences = new List<int>();
                        // Each unused hit takes the first unused sentence that wholly contains it;
                        // a hit that spans a sentence break fits none and gives no snippet.
                        for (int h = 0; h < hits.Count; h++)
                        {
                            if (usedHits.Contains(h))
                            {
                                continue;
                            }
                            for (int s = 0; s < sentenceRanges.Count; s++)
                            {
                                if (usedSentences.Contains(s) || !IsWithin(hits[h], sentenceRanges[s]))
                                {
                                    continue;
                                }
                                MyHighlight highlight = new MyHighlight();
                                int startPos = -1;
                                int endPos = -1;
                                usedSentences.Add(s);
                                // For a sentence of 50 characters or fewer, the snippet may take
                                // an unused previous sentence of at most 50, and then the next
                                // sentence if the text so far is under 100 and the next is at most
                                // 100. Example: sentences of 30, 40 and 60 characters with the hit
                                // in the middle one give a snippet over all three.
                                if (sentenceTexts[s].Length <= 50)
                                {
                                    if (s - 1 >= 0 && !usedSentences.Contains(s - 1) && sentenceTexts[s - 1].Length <= 50)
                                    {
                                        highlight.Paragraph = sentenceTexts[s - 1];
                                        startPos = sentenceRanges[s - 1][0];
                                        endPos = sentenceRanges[s - 1][1];
                                        usedSentences.Add(s - 1);
                                        CollectHits(hits, usedHits, sentenceRanges[s - 1], highlight);
                                    }
                                    if (!usedHits.Contains(h))
                                    {
                                        usedHits.Add(h);
                                        highlight.hitTerms.Add(CopyHit(hits[h]));
                                    }
                                    CollectHits(hits, usedHits, sentenceRanges[s], highlight);
                                    highlight.Paragraph += sentenceTexts[s];
                                    if (startPos < 0)
                                    {
                                        startPos = sentenceRanges[s][0];
                                    }
                                    endPos = Math.Max(endPos, sentenceRanges[s][1]);
                                    if (!usedSentences.Contains(s + 1) && highlight.Paragraph.Length < 100 && s + 1 < sentenceRanges.Count && sentenceTexts[s + 1].Length <= 100)
                                    {
                                        highlight.Paragraph += sentenceTexts[s + 1];
                                        endPos = Math.Max(endPos, sentenceRanges[s + 1][1]);
                                        usedSentences.Add(s + 1);
                                        CollectHits(hits, usedHits, sentenceRanges[s + 1], highlight);
                                    }
                                }
                                else
                                {
                                    // A sentence over 50 characters forms the snippet on its own.
                                    if (!usedHits.Contains(h))
                                    {
                                        usedHits.Add(h);
                                    }
                                    CollectHits(hits, usedHits, sentenceRanges[s], highlight);
                                    if (startPos < 0)
                                    {
                                        startPos = sentenceRanges[s][0];
                                    }
                                    endPos = sentenceRanges[s][1];
                                    // The hit was marked used above, so CollectHits skipped it and
                                    // it comes after the sentence's other hits.
                                    highlight.hitTerms.Add(CopyHit(hits[h]));
                                }
                                // Paragraph is replaced by the exact RawText slice from the first
                                // to the last covered offset, so the marks dropped by Split come
                                // back. Example: ranges [40, 49] and [51, 70] give Substring(40,
                                // 31).
                                highlight.Paragraph = rawText.Substring(startPos, endPos - startPos + 1);
                                highlight.HighlightStartPos = startPos;
                                highlight.HighlightEndPos = endPos;
                                highlight.LibID = libID;
                                highlight.TopCatID = topCatID;
                                highlight.SubCatID = subCatID;
                                highlight.BookID = foundBookID;
                                highlight.BookName = bookName;
                                highlight.BookTitle = bookTitle;
                                highlight.PageNum = foundPageNum;
                                results.Add(highlight);
                                // One snippet per hit; later hits of the same document try the
                                // sentences not yet used.
                                break;
                            }
                        }
                    }
                    catch
                    {
                        // A failing document releases the search claim, and the loop goes on with
                        // the next document.
                        EndSearch();
                    }
                }
            }
            catch
            {
                EndSearch();
                return null;
            }
            EndSearch();
            // Walks backwards so RemoveAt doesn't shift the entries still to check.
            for (int i = results.Count - 1; i >= 0; i--)
            {
                if (sdfsdfjoewoowoow.Contains(results[i].LibID) || sdfsdferwe.Contains(results[i].TopCatID) || dsferwer.Contains(results[i].SubCatID) || debddsfe.Contains(results[i].BookID))
                {
                    results.RemoveAt(i);
                }
            }
            return results;
        }

        /// <summary>
        /// Turns free text into plain words for QueryParser: cuts it to MaxQueryLength, replaces
        /// control, punctuation and separator characters with spaces, and rejoins the non-blank
        /// words with single spaces. Quotes, parentheses, colons and similar punctuation never
        /// reach the parser. Example: "war,  peace!" gives "war peace".
        /// </summary>
        private static string CleanQueryText(string text)
        {
            // Example: a 5-character query keeps all 5 characters; a 1200-character one keeps
            // 1000.
            int length = Math.Min(MaxQueryLength, text.Length);
            text = text.Substring(0, length);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (char.IsControl(chars[i]) || char.IsPunctuation(chars[i]) || char.IsSeparator(chars[i]))
                {
                    chars[i] = ' ';
                }
            }
            // Tabs, commas, periods and colons are already spaces after the loop above, so
            // splitting on spaces separates the words.
            string[] words = new string(chars).Trim().Split(' ', ',', '.', ':', '\t');
            string result = "";
            foreach (string word in words)
            {
                if (!string.IsNullOrWhiteSpace(word))
                {
                    // Each word gets a leading space; the final Trim removes the first one.
                    result = result + " " + word.Trim();
                }
            }
            return result.Trim();
        }
    }
}
