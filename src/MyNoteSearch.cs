/*
 * Keeps a Lucene.Net full-text index of notes in a folder under local application data and
 * searches it. Public calls such as IndexNote, DeleteNotes and DeleteNotesByID do not touch the
 * index themselves. They queue an IndexTask on the static TaskList and start a BackgroundWorker,
 * whose DoWork takes tasks in order and runs DoIndexNote, DoDeleteNotes or DoDeleteNotesByIDs. The
 * writer, reader and searcher are static fields: SetupWriter opens the writer on first need, and
 * each commit swaps in a fresh near-real-time reader. Search runs a parsed query over "Text", cuts
 * each hit's stored text into sentence spans and builds MyHighlight snippets around the hit-term
 * offsets. IndexNoteLock and the IsTaken, IsWorkingOnIndexing and IsWorkingOnSearch flags keep
 * index, delete and search work in one instance from overlapping, and recorded deleted IDs are
 * filtered out of later results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Search.VectorHighlight;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Microsoft.Win32;
using SyleVia.BookData;
using SyleVia.Controls;



namespace SyleVia
{
    /// <summary>
    /// Disposing an instance closes the static writer. The writer is shared by every instance, so
    /// disposing any one instance closes it for all of them.
    /// </summary>
    public class MyNoteSearch:IDisposable
    {      

         #region Properties

          /// <summary>
          /// Path is local application data, then the folder named by
          /// jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3, then
          /// "NoteSearch". Each read of the property creates the folder if it is missing, so
          /// FSDirectory.Open and SetupWriter always receive a folder that exists.
          /// </summary>
          public string NoteIndexDirectory
          {
               get
               {
                    DirectoryInfo MyTextDir = new DirectoryInfo(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3), "NoteSearch"));

                    // On a new machine the first read leaves an empty folder. SetupWriter sees no
                    // files there and opens the writer in CREATE mode.
                    if (!MyTextDir.Exists)
                    {
                         MyTextDir.Create();
                    }
                    // Must stay the same expression as the DirectoryInfo path above, or the folder
                    // that was created would not be the one returned.
                    return Path.Combine(Path.Combine(  Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.cvhjdfh99348jijfidsji34sf3), "NoteSearch");
               }
          }
           //Lucene objects
           public static IndexWriter MyNoteWriter = null;
           /// <summary>
           /// Built over MyNoteReader. RefreshSearchReader replaces it after each commit, and
           /// DoIndexNote and Search rebuild it when it is null.
           /// </summary>
           public static IndexSearcher MyNoteSearcher = null;
           /// <summary>
           /// Normally a near-real-time reader taken from the writer. When that call throws, it is
           /// opened from disk and then sees only committed data.
           /// </summary>
           public static IndexReader MyNoteReader = null;
           /// <summary>
           /// Pending work in first-in, first-out order. It is static, so tasks queued by any
           /// instance sit in one list. Items are added and removed only through AddOrGetTask.
           /// </summary>
           public static List<IndexTask> TaskList = new List<IndexTask>();
           /// <summary>
           /// Serialises creation of the IndexWriter in SetupWriter.
           /// </summary>
           public static object myLock = new object();
           /// <summary>
           /// Held for every add to or removal from TaskList in AddOrGetTask.
           /// </summary>
           private static object AddOrRemoveTaskLock = new object();
           public bool IsLocked;
           
           
           /// <summary>
           /// Set after the first Dispose(bool) closes the writer, so a second Dispose or the
           /// finalizer does not close it again.
           /// </summary>
           private bool disposed;

           #endregion

          #region Disposable

          /// <summary>
          /// Closes and clears the static writer whether it is called from Dispose or from the
          /// finalizer. The worker is disposed on every call, including calls after the first.
          /// </summary>
          protected virtual void Dispose(bool disposing)
          {
               // Check to see if Dispose has already been called.
               if (!this.disposed)
               {
                    // Dispose managed resources.
                    if (MyNoteWriter != null)
                    {
                         // Close can throw from merging or committing. The exception is swallowed
                         // and the field is cleared anyway, so the next SetupWriter opens a new
                         // writer.
                         try
                         {
                              Close();
                         }
                         catch { }
                         MyNoteWriter = null;
                    }
                    // Note disposing has been done.
                    disposed = true;
               }

               if (IndexBackgroundWorker != null)
               {
                    IndexBackgroundWorker.Dispose();
               }
          }

          // Use C# destructor syntax for finalization code.
          // This destructor will run only if the Dispose method 
          // does not get called.
          // It gives your base class the opportunity to finalize.
          // Do not provide destructors in types derived from this class.
          ~MyNoteSearch()
          {
               // Do not re-create Dispose clean-up code here.
               // Calling Dispose(false) is optimal in terms of
               // readability and maintainability.
               Dispose(false);
          }

          // Implement IDisposable.
          // Do not make this method virtual.
          // A derived class should not be able to override this method.
          public void Dispose()
          {
               Dispose(true);
               // Cleanup has already run, so the finalizer is suppressed and does not call
               // Dispose(false) later.
               System.GC.SuppressFinalize(this);
          }

          #endregion

         /// <summary>
         /// Created by the first queueing call on this instance. Its DoWork empties TaskList, and
         /// its completion handler restarts it when tasks arrived after the loop ended.
         /// </summary>
         private BackgroundWorker IndexBackgroundWorker;
         
          #region Variables

           /// <summary>
           /// Each ID this instance deletes by NoteID is recorded once. Search removes results
           /// carrying these IDs, and the completion handler passes this list to the search
           /// control. The list is never cleared.
           /// </summary>
           public List<string> DeletedNoteIDs = new List<string>();
           /// <summary>
           /// Filled by DoDeleteNotesByIDs for DeleteNoteByBookID tasks and matched against each
           /// result's BookID in Search.
           /// </summary>
           public List<string> DeletedBookIDs = new List<string>();
           /// <summary>
           /// Filled for DeleteNoteBySubCatID tasks and matched against SubCatID in Search.
           /// </summary>
           public List<string> DeletedSubCatIDs = new List<string>();
           /// <summary>
           /// Filled for DeleteNoteByTopCatID tasks and matched against TopCatID in Search.
           /// </summary>
           public List<string> DeletedTopCatIDs = new List<string>();
           /// <summary>
           /// Filled for DeleteNoteByLibID tasks and matched against LibID in Search.
           /// </summary>
           public List<string> DeletedLibIDs = new List<string>();

          #endregion

          #region Constructor
          /// <summary>
          /// Nothing is opened here. The writer, reader, searcher and worker are all created the
          /// first time they are needed.
          /// </summary>
          public MyNoteSearch()
          {
              

          }
          #endregion

         /// <summary>
         /// Both directions of the queue go through one method so both run under
         /// AddOrRemoveTaskLock. With IsGetTask true, it removes and returns the front task, or
         /// null when the list is empty. Otherwise it appends task to the end, unless
         /// TaskList.Contains reports it is already queued, and returns null.
         /// </summary>
         private static IndexTask AddOrGetTask(bool IsGetTask, IndexTask task)
         {
             lock (AddOrRemoveTaskLock)
             {
                 IndexTask returntask = null;

                 if (IsGetTask)
                 {
                     // An empty queue gives null instead of an exception. The worker loop skips a
                     // null task.
                     if (TaskList != null && TaskList.Count > 0)
                     {
                         returntask = TaskList[0]; // remove task from front of list
                         TaskList.RemoveAt(0);                         
                     }
                     return returntask;

                 }
                 else
                 {
                     // Rebuilds the list if it has been set to null, so an add never throws on a
                     // missing list.
                     if (TaskList == null)
                     {
                         TaskList = new List<IndexTask>();
                     }

                     // Queueing the same task a second time, as judged by Contains, leaves a
                     // single entry.
                     if (!TaskList.Contains(task))
                     {
                         TaskList.Add(task); // add new task to end of list
                     }

                     return null;

                 }

                 
             }

         }
          /// <summary>
          /// NoteID and text of the last note that DoIndexNote added and committed. IndexNote and
          /// DoIndexNote skip a note with the same ID whose text matches after trimming and
          /// lowercasing. Every delete clears both fields, so a note that was deleted and then
          /// re-added is not skipped.
          /// </summary>
          public string PreviousIndexNoteID;
          public string PreviousIndexText;
          /// <summary>
          /// Set by Search while it runs. DoIndexNote and both delete methods requeue their work
          /// instead of touching the index while this is true.
          /// </summary>
          public bool IsWorkingOnSearch;
          /// <summary>
          /// Set by DoIndexNote while it writes. Search returns null, and deletes requeue their
          /// IDs, while this is true.
          /// </summary>
          public bool IsWorkingOnIndexing;
          /// <summary>
          /// Busy flag for this instance, read and set inside IndexNoteLock. Each exit path clears
          /// it again. Search clears it after it has built the first document's term stack, not at
          /// the end.
          /// </summary>
          private bool IsTaken;

          #region Delete Note
          /// <summary>
          /// Queues a delete of every note whose field matches one of the IDs, then starts the
          /// worker if it is idle. The field follows tp: BookID, LibID, TopCatID or SubCatID. A
          /// DeleteNote tp is routed by the worker to DoDeleteNotes. The call returns at once and
          /// the delete runs later on the worker thread.
          /// </summary>
          public void DeleteNotesByID(List<string> lst, IndexTask.TaskType tp)
          {
               // A null or empty list queues nothing and does not start the worker.
               if (lst == null || lst.Count == 0)
               {
                    return;
               }

               // Create a Task
               IndexTask task = new IndexTask();
               task.IndexTaskType = tp;
               if (task.DeleteNoteIDs == null)
               {
                    task.DeleteNoteIDs = new List<string>();
               }
               // AddRange copies the IDs into the task's own list, so later changes to lst do not
               // change the queued task.
               task.DeleteNoteIDs.AddRange(lst);

               // add task to List
               AddOrGetTask(false, task);

               // The worker and its two handlers are created once per instance. Each queueing
               // method checks for null first, so the handlers are never attached twice.
               if (IndexBackgroundWorker == null)
               {
                    IndexBackgroundWorker = new BackgroundWorker();
                    IndexBackgroundWorker.DoWork += new DoWorkEventHandler(IndexBackgroundWorker_DoWork);
                    IndexBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(IndexBackgroundWorker_RunWorkerCompleted);

               }

               // RunWorkerAsync throws on a busy worker, hence the IsBusy check. A busy worker
               // still picks up this task, because DoWork loops until TaskList is empty. If the
               // worker finished just before this point, RunWorkerCompleted restarts it.
               if (IndexBackgroundWorker != null && !IndexBackgroundWorker.IsBusy)
               {
                    // The instance is passed as the argument. DoWork runs the Do* methods on it
                    // and returns it as Result, so the completion handler can restart the worker
                    // with the same instance.
                    IndexBackgroundWorker.RunWorkerAsync(this);

               }

          }

          /// <summary>
          /// Same queue-then-start steps as DeleteNotesByID, but the task type is always
          /// DeleteNote, so notes are removed by their NoteID term.
          /// </summary>
          public void DeleteNotes(List<string> NoteIDs)
          {
               // A null or empty list returns without queueing.
               if (NoteIDs == null || NoteIDs.Count == 0)
               {
                    return;
               }

               // Create a Task
               IndexTask task = new IndexTask();
               task.IndexTaskType = IndexTask.TaskType.DeleteNote;
               if (task.DeleteNoteIDs == null)
               {
                    task.DeleteNoteIDs = new List<string>();
               }
               task.DeleteNoteIDs.AddRange(NoteIDs);

               // add task to List
               AddOrGetTask(false, task);

               if (IndexBackgroundWorker == null)
               {
                    IndexBackgroundWorker = new BackgroundWorker();
                    IndexBackgroundWorker.DoWork += new DoWorkEventHandler(IndexBackgroundWorker_DoWork);
                    IndexBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(IndexBackgroundWorker_RunWorkerCompleted);

               }

               if (IndexBackgroundWorker != null && !IndexBackgroundWorker.IsBusy)
               {
                    IndexBackgroundWorker.RunWorkerAsync(this);

               }

          }

          /// <summary>
          /// Wraps each index, delete and search critical section of this instance. The lock
          /// belongs to the instance, while the writer, reader, searcher and TaskList are static.
          /// </summary>
          private object IndexNoteLock = new object();
          /// <summary>
          /// Upper limit on the hits Search requests from Lucene. A query that matches more notes
          /// than this returns only the 1000 with the highest scores.
          /// </summary>
          private int maxSearchResults = 1000;
         /// <summary>
         /// Runs on the worker thread. It deletes by the field that tp selects, records the IDs,
         /// commits and refreshes the reader. Busy states requeue the IDs as a new task and return,
         /// so the worker loop tries them again after the other queued tasks. A tp outside the four
         /// field types deletes nothing but still commits and refreshes.
         /// </summary>
         private void DoDeleteNotesByIDs(List<string> ids, IndexTask.TaskType tp)
         {

             lock (IndexNoteLock)
             {
                 // Cleared before any early return, so a later IndexNote of a note with the same
                 // text is not skipped. This matters when that note has just been removed.
                 PreviousIndexNoteID = null;
                 PreviousIndexText = null;

                 if (ids == null || ids.Count == 0)
                 {
                     return;
                 }

                 // Another operation holds IsTaken. The IDs go to the back of TaskList as a new
                 // task holding the same list object, and the worker reaches them again later.
                 if (IsTaken)
                 {
                     AddOrGetTask(false, new IndexTask { IndexTaskType = tp, DeleteNoteIDs = ids });
                     return;
                 }

                 // This returns without deleting while indexing or searching is flagged. The task
                 // is put back on the queue, so the worker tries the delete again.
                 if (IsWorkingOnIndexing || IsWorkingOnSearch)
                 {
                     AddOrGetTask(false, new IndexTask { IndexTaskType = tp, DeleteNoteIDs = ids });
                     return;
                 }

                 // Claims the instance. The branches below clear the flag again, including the
                 // catch and the final clear after the try.
                 IsTaken = true;

                 #region DoIT
                 if (IsWorkingOnIndexing || IsWorkingOnSearch)
                 {
                     IsTaken = false;
                     return;
                 }

                 try
                 {

                     // If the writer cannot be opened, MyNoteWriter stays null. Nothing is then
                     // deleted or recorded, and the task is not requeued.
                     SetupWriter();

                     if (MyNoteWriter != null)
                     {
                         // Each ID removes every document whose field equals it exactly. These
                         // fields were indexed NOT_ANALYZED in DoIndexNote, so matching is
                         // case-sensitive on the whole value. For example, BookID "B7" removes all
                         // notes of that book but not those of "b7".
                         for (int i = 0; i < ids.Count; i++)
                         {
                             if (tp == IndexTask.TaskType.DeleteNoteByBookID)
                             {
                                 MyNoteWriter.DeleteDocuments(new Term("BookID", ids[i]));
                                 if (!DeletedBookIDs.Contains(ids[i]))
                                 {
                                     DeletedBookIDs.Add(ids[i]);
                                 }
                             }
                             else if (tp == IndexTask.TaskType.DeleteNoteByLibID)
                             {
                                 MyNoteWriter.DeleteDocuments(new Term("LibID", ids[i]));
                                 if (!DeletedLibIDs.Contains(ids[i]))
                                 {
                                     DeletedLibIDs.Add(ids[i]);
                                 }
                             }
                             else if (tp == IndexTask.TaskType.DeleteNoteByTopCatID)
                             {
                                 MyNoteWriter.DeleteDocuments(new Term("TopCatID", ids[i]));
                                 if (!DeletedTopCatIDs.Contains(ids[i]))
                                 {
                                     DeletedTopCatIDs.Add(ids[i]);
                                 }

                             }
                             else if (tp == IndexTask.TaskType.DeleteNoteBySubCatID)
                             {
                                 MyNoteWriter.DeleteDocuments(new Term("SubCatID", ids[i]));
                                 if (!DeletedSubCatIDs.Contains(ids[i]))
                                 {
                                     DeletedSubCatIDs.Add(ids[i]);
                                 }

                             }


                              
                         }

                         // Commit it
                         MyNoteWriter.Commit();

                      // resetup reader and searcher
                         RefreshSearchReader();


                         // Clearing here and again after the try keeps the flag from staying set
                         // on any path.
                         IsTaken = false;
                     }

                 }
                 catch
                 {
                     IsTaken = false;
                 }
                 #endregion
                 // This final clear also covers the case where SetupWriter left the writer null
                 // and the try did nothing.
                 IsTaken = false;

             }

         }
         /// <summary>
         /// Same busy and requeue rules as DoDeleteNotesByIDs. It deletes by NoteID, records each
         /// ID in DeletedNoteIDs, commits and refreshes the searcher.
         /// </summary>
         private void DoDeleteNotes(List<string> NoteIDs)
         {

             lock (IndexNoteLock)
             {
                 PreviousIndexNoteID = null;
                 PreviousIndexText = null;

                 if (NoteIDs == null || NoteIDs.Count == 0)
                 {
                     return;
                 }

                 // The IDs are requeued as a new DeleteNote task at the back of the list, to be
                 // retried after other pending work.
                 if (IsTaken)
                 {
                     AddOrGetTask(false, new IndexTask { IndexTaskType = IndexTask.TaskType.DeleteNote, DeleteNoteIDs = NoteIDs });
                     return;
                 }

                 if (IsWorkingOnIndexing || IsWorkingOnSearch)
                 {
                     AddOrGetTask(false, new IndexTask { IndexTaskType = IndexTask.TaskType.DeleteNote, DeleteNoteIDs = NoteIDs });
                     return;
                 }

                 IsTaken = true;

                 #region DoIT
                 if (IsWorkingOnIndexing || IsWorkingOnSearch)
                 {
                     IsTaken = false;
                     return;
                 }

                 try
                 {

                     SetupWriter();

                     // A null writer skips the delete, the commit and the refresh. The flags are
                     // still cleared after the try.
                     if (MyNoteWriter != null)
                     {
                         for (int i = 0; i < NoteIDs.Count; i++)
                         {
                             // Removes every document with this NoteID, including any older
                             // duplicates of the note.
                             MyNoteWriter.DeleteDocuments(new Term("NoteID", NoteIDs[i]));

                             // Records the ID once, so Search and the search control treat it as
                             // deleted even for results found before the reader caught up.
                             if (!DeletedNoteIDs.Contains(NoteIDs[i]))
                             {
                                 DeletedNoteIDs.Add(NoteIDs[i]);
                             }
                         }

                         // Commit it
                         MyNoteWriter.Commit();

                      // resetup reader and searcher
                         RefreshSearchReader();


                         IsTaken = false;
                     }

                 }
                 catch
                 {
                     IsTaken = false;
                 }
                 #endregion
                 IsTaken = false;

             }

         }

         /// <summary>
         /// Hands the IDs to the main window's search control, which updates the note results it
         /// shows. The completion handler calls it with the whole DeletedNoteIDs list after each
         /// worker run.
         /// </summary>
         public void UpDateSearchResult(List<string> ids)
         {
             // A null or empty list does not reach the window.
             if (ids == null || ids.Count == 0)
             {
                 return;
             }

             if (((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null))
             {
                 (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.UpDateNoteSearchResultsByNoteID(ids);
             }
         }

         /// <summary>
         /// After a commit the near-real-time reader is taken from the writer again and a new
         /// searcher is built on it. The previous reader is closed once the new one is in place;
         /// callers hold IsTaken, so no search is reading it.
         /// </summary>
         private void RefreshSearchReader()
         {
             // Opens the writer if needed, because the reader is taken from it.
             SetupWriter();
             try
             {
                 if (MyNoteWriter != null)
                 {
                     // The old reader is held until the new searcher exists, and only then
                     // disposed.
                     IndexReader oldReader = MyNoteReader;
                     // GetReader(true) applies pending deletes, so notes deleted before the commit
                     // no longer match in the new reader. If the call throws, the catch leaves the
                     // previous reader and searcher in place.
                     MyNoteReader = MyNoteWriter.GetReader(true);

                     if (MyNoteReader != null)
                     {
                         MyNoteSearcher = new IndexSearcher(MyNoteReader);
                         // Disposing only a different instance keeps the reader that backs
                         // MyNoteSearcher open when GetReader returns the same object.
                         if (oldReader != null && oldReader != MyNoteReader)
                         {
                             oldReader.Dispose();
                         }
                     }
                 }
             }
             catch
             {

             }
         }

          #endregion
          #region Index New Note

          /// <summary>
          /// Queues a one-note Index task and starts the worker if it is idle. A null note is
          /// ignored.
          /// </summary>
          public void IndexNote(dfgdf45dgdd note)
          {
               if (note == null)
               {
                    return;
               }

               // Skips queueing a note with the same NoteID as the last committed one whose text
               // is equal after trimming and lowercasing. For example, after "n1" is committed
               // with "Hello ", IndexNote of "n1" with "hello" queues nothing.
               if (PreviousIndexNoteID == note.NoteID && PreviousIndexText != null && note.Text != null && PreviousIndexText.Trim().ToLower() == note.Text.Trim().ToLower())
               {
                    return;
               }

               // Create a Task
               IndexTask task = new IndexTask();
               // The worker sends Index tasks to DoIndexNote, one call per note in IndexNotes.
               task.IndexTaskType = IndexTask.TaskType.Index;
               if (task.IndexNotes == null)
               {
                    task.IndexNotes = new List<dfgdf45dgdd>();
               }
               task.IndexNotes.Add(note);

               // add task to List
               AddOrGetTask(false, task);

              // Same one-time creation of the worker and its handlers as in the delete methods.
              if (IndexBackgroundWorker == null)
               {
                    IndexBackgroundWorker = new BackgroundWorker();
                    IndexBackgroundWorker.DoWork += new DoWorkEventHandler(IndexBackgroundWorker_DoWork);
                    IndexBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(IndexBackgroundWorker_RunWorkerCompleted);

               }

               // A worker that is already running picks the task up in its loop. Otherwise the
               // worker is started here with this instance.
               if (IndexBackgroundWorker != null && !IndexBackgroundWorker.IsBusy)
               {
                    IndexBackgroundWorker.RunWorkerAsync(this);

               }



          }

          /// <summary>
          /// Runs when DoWork ends. If DoWork returned this instance and tasks are still queued,
          /// for example after the loop reached its pass limit or a task arrived just as it
          /// finished, the worker is restarted with that instance. It then pushes the deleted note
          /// IDs to the search control.
          /// </summary>
          private  void IndexBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
          {
              if (e.Result != null && (e.Result as object) is MyNoteSearch )
              {
                     if (TaskList.Count > 0)
                    {
                         // The worker has already finished here, so IsBusy is normally false. The
                         // check keeps RunWorkerAsync from throwing if it is not.
                         if (IndexBackgroundWorker != null && !IndexBackgroundWorker.IsBusy)
                         {
                              IndexBackgroundWorker.RunWorkerAsync(e.Result);

                         }
                    }

              }

              // If the window has no search control, the search control is not updated.
              if (((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null))
              {

                  // Sends every note ID deleted since this instance was created, not only those
                  // from this run.
                  UpDateSearchResult(DeletedNoteIDs);
                 // A previous search option of Note is set to None after each worker run. Other
                 // options are left as they are.
                 if ( (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.MySearchTextBox != null &&  (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.MySearchTextBox.PrevSearchOption == SyleVia.Controls.SearchOption.Note)
                 {
                      (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.MySearchTextBox.PrevSearchOption = SyleVia.Controls.SearchOption.None;
                 }

              }
          }

          /// <summary>
          /// Runs on a background thread. It takes tasks off the front of TaskList and runs each
          /// through this instance's Do* method for its type. A Do* method that finds the instance
          /// busy puts its work back on the end of the list, so a blocked task can come round many
          /// times before it succeeds.
          /// </summary>
          private  void IndexBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
          {
              // Set before anything else, so the completion handler gets the instance back as
              // Result.
              e.Result = e.Argument;

              if (e.Argument != null && (e.Argument as object) is MyNoteSearch)
              {
                  MyNoteSearch myNote = e.Argument as MyNoteSearch;

                  // Counts loop passes, whether or not a pass did any work.
                  int LastNegativeResult = 0;

                  // Runs until the queue is empty. Tasks that are requeued keep the loop going.
                  while (TaskList.Count > 0)
                  {
                      LastNegativeResult++;
                      // Null when the queue emptied between the Count check and the dequeue. That
                      // pass then only increments the counter.
                      IndexTask currentTask=  AddOrGetTask(true, null);

                      // A task whose type does not match its list, such as an Index task with null
                      // IndexNotes, is dropped without any work.
                      if (currentTask != null && myNote != null)
                      {
                          if (currentTask.IndexTaskType == IndexTask.TaskType.Index && currentTask.IndexNotes != null)
                          {

                              for (int i = 0; i < currentTask.IndexNotes.Count; i++)
                              {
                                  // Each note is indexed and committed on its own, so a task
                                  // holding several notes makes several commits.
                                  myNote.DoIndexNote(currentTask.IndexNotes[i]);
                              }

                          }
                          else if (currentTask.IndexTaskType == IndexTask.TaskType.DeleteNote && currentTask.DeleteNoteIDs != null)
                          {
                              // Plain DeleteNote tasks remove notes by NoteID.
                              myNote.DoDeleteNotes(currentTask.DeleteNoteIDs);

                          }
                          else if (currentTask.IndexTaskType == IndexTask.TaskType.DeleteNoteByBookID && currentTask.DeleteNoteIDs != null)
                          {
                              myNote.DoDeleteNotesByIDs(currentTask.DeleteNoteIDs, IndexTask.TaskType.DeleteNoteByBookID);
                          }
                          else if (currentTask.IndexTaskType == IndexTask.TaskType.DeleteNoteBySubCatID && currentTask.DeleteNoteIDs != null)
                          {
                              myNote.DoDeleteNotesByIDs(currentTask.DeleteNoteIDs, IndexTask.TaskType.DeleteNoteBySubCatID);
                          }
                          else if (currentTask.IndexTaskType == IndexTask.TaskType.DeleteNoteByTopCatID && currentTask.DeleteNoteIDs != null)
                          {
                              myNote.DoDeleteNotesByIDs(currentTask.DeleteNoteIDs, IndexTask.TaskType.DeleteNoteByTopCatID);
                          }
                          else if (currentTask.IndexTaskType == IndexTask.TaskType.DeleteNoteByLibID && currentTask.DeleteNoteIDs != null)
                          {
                              myNote.DoDeleteNotesByIDs(currentTask.DeleteNoteIDs, IndexTask.TaskType.DeleteNoteByLibID);
                          }
                      }
                      // The loop ends on pass 10001. Tasks still queued stay in TaskList, and
                      // RunWorkerCompleted restarts the worker because Count is above zero.
                      if (LastNegativeResult > 10000)
                   {
                        break; // used to fix bug that would cause infinite loop
                   }
                  }
              }
          }

          // In Lucene - > Save because on Thread
          public void DoIndexNote(dfgdf45dgdd note)
          {

              // A null note is ignored.
              if (note == null)
              {
                  return;
              }

              // IndexNote checked this when the note was queued. A matching note may have been
              // committed since then, so the check runs again here.
              if (PreviousIndexNoteID == note.NoteID && PreviousIndexText != null && note.Text != null && PreviousIndexText.Trim().ToLower() == note.Text.Trim().ToLower())
              {
                  return;
              }
              // IndexNoteLock serialises indexing, deleting and searching in this instance.
              // IsTaken makes a second caller drop its work instead of blocking. A dropped call is
              // queued again.
              lock (IndexNoteLock)
              {
                  // IsTaken is held by other work. The note is queued again as a new single-note
                  // task at the back of TaskList.
                  if (IsTaken)
                  {
                      AddOrGetTask(false, new IndexTask { IndexTaskType = IndexTask.TaskType.Index, IndexNotes = new List<dfgdf45dgdd> { note } });
                      return;
                  }

                  IsTaken = true;

                  #region DoIT
                  // A search is in progress. The claim is released and the note goes back on the
                  // queue instead of being written now.
                  if (IsWorkingOnSearch)
                  {
                      IsTaken = false;
                      IsWorkingOnIndexing = false;
                      AddOrGetTask(false, new IndexTask { IndexTaskType = IndexTask.TaskType.Index, IndexNotes = new List<dfgdf45dgdd> { note } });
                      return;
                  }

                  // Set for the whole write. Every return below and the catch clear it together
                  // with IsTaken.
                  IsWorkingOnIndexing = true;


                  try
                  {


                      // Opens the writer before the lookup, because the fallback readers below are
                      // taken from it.
                      SetupWriter();

                      bool DidAddDoc = false;

                      // The document is built with every field present and empty. The values are
                      // filled in later through SetStringValue.
                      Document doc = new Document();

                      // ID fields are stored and indexed as single untokenised terms. Exact Term
                      // lookups and deletes by NoteID, BookID, LibID, TopCatID and SubCatID depend
                      // on this.
                      doc.Add(new Field("LibID", "", Field.Store.YES, Field.Index.NOT_ANALYZED));
                      doc.Add(new Field("TopCatID", "", Field.Store.YES, Field.Index.NOT_ANALYZED));
                      doc.Add(new Field("SubCatID", "", Field.Store.YES, Field.Index.NOT_ANALYZED));
                      doc.Add(new Field("BookID", "", Field.Store.YES, Field.Index.NOT_ANALYZED));
                      doc.Add(new Field("NoteID", "", Field.Store.YES, Field.Index.NOT_ANALYZED));

                      // Stored for display and indexed untokenised without norms, so they do not
                      // affect scoring of text queries.
                      doc.Add(new Field("BookName", "", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
                      doc.Add(new Field("BookTitle", "", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));
                      // The searchable body. StandardAnalyzer tokenises and lowercases it, and it
                      // is not stored. Term vectors with positions and offsets are kept so Search
                      // can find each hit's character offset.
                      doc.Add(new Field("Text", "", Field.Store.NO, Field.Index.ANALYZED,Field.TermVector.WITH_POSITIONS_OFFSETS));
                      // Stored but not indexed. It is the source for the duplicate check below and
                      // for the snippets that Search cuts out.
                      doc.Add(new Field("RawText", "", Field.Store.YES, Field.Index.NO));
                      // Stored as text. Search skips any document whose PageNum is blank.
                      doc.Add(new Field("PageNum", "", Field.Store.YES, Field.Index.NOT_ANALYZED_NO_NORMS));


                      // A note missing any of the five IDs is not indexed. The flags are cleared
                      // before returning because this return bypasses the catch.
                      if ((note.LibID == null || note.TopCatID == null || note.SubCatID == null || note.BookID == null || note.NoteID == null))
                      {
                          IsTaken = false;
                          IsWorkingOnIndexing = false;
                          return;
                      }
                      // Local copy of the shared searcher. If it is null, it is rebuilt from the
                      // current reader, or from a new near-real-time reader, with a reader opened
                      // from disk as the fallback when that throws.
                      IndexSearcher noteSearcher = MyNoteSearcher;

                      if (noteSearcher == null)
                      {
                          // A reader without a searcher is simply wrapped. If that throws, the
                          // catch opens the index from disk.
                          if (MyNoteWriter != null && MyNoteReader != null)
                          {
                              try
                              {
                                  if (MyNoteReader != null)
                                  {
                                      noteSearcher = new IndexSearcher(MyNoteReader);
                                      MyNoteSearcher = noteSearcher;
                                  }
                                  else
                                  {
                                      MyNoteReader = MyNoteWriter.GetReader(true);
                                      if (MyNoteReader != null)
                                      {
                                          MyNoteSearcher = new IndexSearcher(MyNoteReader);
                                          noteSearcher = MyNoteSearcher;

                                      }
                                  }
                              }
                              catch
                              {
                                  // A reader opened from disk sees only what has been committed,
                                  // not what is still buffered in the writer.
                                  MyNoteReader = IndexReader.Open(FSDirectory.Open(NoteIndexDirectory));
                                  if (MyNoteReader != null)
                                  {
                                      MyNoteSearcher = new IndexSearcher(MyNoteReader);

                                  }

                                  noteSearcher = MyNoteSearcher;



                              }
                          }
                          else
                          {
                              // No reader yet. The writer is opened and a near-real-time reader is
                              // taken from it.
                              SetupWriter();
                              if (MyNoteWriter != null)
                              {
                                  try
                                  {
                                      MyNoteReader = MyNoteWriter.GetReader(true);


                                      if (MyNoteReader != null)
                                      {
                                          noteSearcher = new IndexSearcher(MyNoteReader);

                                      }
                                      // Stores whatever searcher was built, possibly null, as the
                                      // shared searcher.
                                      MyNoteSearcher = noteSearcher;

                                  }
                                  catch
                                  {
                                      MyNoteReader = IndexReader.Open(FSDirectory.Open(NoteIndexDirectory));


                                      if (MyNoteReader != null)
                                      {
                                          MyNoteSearcher = new IndexSearcher(MyNoteReader);

                                      }

                                      noteSearcher = MyNoteSearcher;

                                  }
                              }
                              if (MyNoteSearcher == null)
                              {
                                  noteSearcher = null;

                              }
                          }
                      }

                      // The NoteID lookup decides between doing nothing and replacing the note.
                      // With no searcher, the lookup and the delete are skipped and the note is
                      // simply added.
                      TopDocs topDocs = null;

                      if (noteSearcher != null)
                      {
                          Query queryNote = new TermQuery(new Term("NoteID", note.NoteID));

                          // Ten hits are enough to tell whether there are none, one or several.
                          // The delete below removes every copy, however many there are.
                          topDocs = noteSearcher.Search(queryNote, 10);


                          if (topDocs != null && topDocs.ScoreDocs.Length != 0)
                          {

                              if (topDocs.ScoreDocs.Length == 1)
                              {
                                  // Exactly one stored copy. If its ID matches and its RawText
                                  // equals the new text after trimming and lowercasing, the index
                                  // is left unchanged.
                                  int doca = topDocs.ScoreDocs[0].Doc;

                                  Document nDoc = noteSearcher.Doc(doca);

                                  string storedId = nDoc.Get("NoteID");
                                  string storedTxt = nDoc.Get("RawText");

                                  // Because case and outer whitespace are ignored, a change that
                                  // only alters capitalisation keeps the old stored text and its
                                  // casing.
                                  if (storedId != null && storedId == note.NoteID && storedTxt != null && note.Text != null && storedTxt.Trim().ToLower() == note.Text.Trim().ToLower())
                                  {
                                      IsTaken = false;
                                      IsWorkingOnIndexing = false;

                                      return;

                                  }
                              }

                              // Any other case, such as changed text or several copies, deletes
                              // every document with this NoteID. The add below then replaces them,
                              // within the same commit.
                              topDocs = null;
                              MyNoteWriter.DeleteDocuments(new Term("NoteID", note.NoteID));

                          }
                      }




                      string text = note.Text;
                      // Only text with a non-blank character produces a document. For blank text,
                      // a delete made just above stays buffered in the writer, because no commit
                      // is made in this call.
                      if (text != null && !string.IsNullOrWhiteSpace(text) && !string.IsNullOrEmpty(text) && text.Length > 0)
                      {
                          // The five IDs are non-null here, checked at the start. These guards
                          // only matter for the optional fields below.
                          if (note.LibID != null)
                          {
                              ((Field)doc.GetField("LibID")).SetStringValue(note.LibID);
                          }
                          if (note.TopCatID != null)
                          {
                              ((Field)doc.GetField("TopCatID")).SetStringValue(note.TopCatID);
                          }
                          if (note.SubCatID != null)
                          {
                              ((Field)doc.GetField("SubCatID")).SetStringValue(note.SubCatID);
                          }
                          if (note.BookID != null)
                          {
                              ((Field)doc.GetField("BookID")).SetStringValue(note.BookID);
                          }
                          if (note.NoteID != null)
                          {
                              ((Field)doc.GetField("NoteID")).SetStringValue(note.NoteID);
                          }
                          // A null book name or title keeps the empty value. Search may later
                          // replace the book name with one found in the library tree.
                          if (note.BookName != null)
                          {
                              ((Field)doc.GetField("BookName")).SetStringValue(note.BookName);
                          }
                          if (note.BookTitle != null)
                          {
                              ((Field)doc.GetField("BookTitle")).SetStringValue(note.BookTitle);
                          }

                          // A negative page number leaves PageNum empty. Such a note is indexed,
                          // but Search skips it and never returns it.
                          if (note.PageNumber >= 0)
                          {
                              ((Field)doc.GetField("PageNum")).SetStringValue(note.PageNumber.ToString());
                          }

                          // The same string goes into Text and RawText. The offsets taken from
                          // Text's term vectors therefore point straight into RawText, and Search
                          // depends on this when it calls Substring.
                          if (text != null)
                          {
                              ((Field)doc.GetField("Text")).SetStringValue(text);

                          }
                          if (text != null)
                          {
                              ((Field)doc.GetField("RawText")).SetStringValue(text);

                          }

                          // Opens the writer again if it is missing at this point.
                          if (MyNoteWriter == null)
                          {
                              SetupWriter();
                          }
                          if (MyNoteWriter != null)
                          {
                              // The flag is set before AddDocument. If AddDocument throws, the
                              // catch returns before the commit.
                              DidAddDoc = true;

                              MyNoteWriter.AddDocument(doc);
                          }

                      }
                      // Uses the non-short-circuit &, which gives the same result here because
                      // both operands are plain booleans.
                      if (MyNoteWriter != null & DidAddDoc)
                      {
                          // The memo is set before CommitIt, so it holds this note even if the
                          // commit fails inside CommitIt.
                          PreviousIndexText = note.Text;
                          PreviousIndexNoteID = note.NoteID;

                          // Commit it
                          CommitIt();
                      }
                      // Opens a writer for the next task if none is open.
                      SetupWriter();
                      IsTaken = false;
                      IsWorkingOnIndexing = false;
                      return;
                  }
                  catch
                  {
                      // Any exception drops this note without requeueing it. Only the flags are
                      // reset.
                      IsTaken = false;
                      IsWorkingOnIndexing = false;

                      return;
                  }
                  #endregion
              }
          }

          #endregion

          #region Setup and Commit Writer

          /// <summary>
          /// Opens the static writer only when it is null, inside myLock. An empty folder gets
          /// OpenMode.CREATE and a folder with files gets APPEND. If the first attempt throws, the
          /// folder's lock is released with IndexWriter.Unlock and the same open is tried once
          /// more. A failed retry leaves MyNoteWriter null, which every caller checks.
          /// </summary>
          void SetupWriter()
          {
               if (MyNoteWriter == null)
               {

                    lock (myLock)
                    {
                         try
                         {
                              DirectoryInfo MyTextDir = new DirectoryInfo(NoteIndexDirectory);
                              // NoteIndexDirectory creates the folder when it is read, so Exists
                              // is normally true.
                              if (MyTextDir != null && MyTextDir.Exists)
                              {
                                   // Only files directly in the folder are counted. Any file at
                                   // all there leads to APPEND mode.
                                   FileInfo[] files = MyTextDir.GetFiles();

                                   try
                                   {
                                        // For example, a folder that was just created has no
                                        // files, so CREATE starts a new, empty index.
                                        if (files.Length == 0)
                                        {
                                             MyNoteWriter = new IndexWriter(FSDirectory.Open(NoteIndexDirectory), new IndexWriterConfig(LuceneVersion.LUCENE_48, new
                                            StandardAnalyzer(LuceneVersion.LUCENE_48)) { OpenMode = OpenMode.CREATE });

                                        }
                                        else
                                        {
                                             MyNoteWriter = new IndexWriter(FSDirectory.Open(NoteIndexDirectory), new IndexWriterConfig(LuceneVersion.LUCENE_48, new
                                            StandardAnalyzer(LuceneVersion.LUCENE_48)) { OpenMode = OpenMode.APPEND });

                                        }

                                   }
                                   catch
                                   {
                                        DirectoryInfo MyNotetDir = new DirectoryInfo(NoteIndexDirectory);
                                        // A SimpleFSLockFactory on the same folder is used to
                                        // remove its write lock before the second attempt to open
                                        // the writer.
                                        IndexWriter.Unlock(FSDirectory.Open(MyNotetDir, new SimpleFSLockFactory(MyNotetDir)));

                                        // The retry uses the file count taken before the first
                                        // attempt to choose CREATE or APPEND again.
                                        if (files.Length == 0)
                                        {
                                             MyNoteWriter = new IndexWriter(FSDirectory.Open(NoteIndexDirectory), new IndexWriterConfig(LuceneVersion.LUCENE_48, new
                                            StandardAnalyzer(LuceneVersion.LUCENE_48)) { OpenMode = OpenMode.CREATE });

                                        }
                                        else
                                        {
                                             MyNoteWriter = new IndexWriter(FSDirectory.Open(NoteIndexDirectory), new IndexWriterConfig(LuceneVersion.LUCENE_48, new
                                            StandardAnalyzer(LuceneVersion.LUCENE_48)) { OpenMode = OpenMode.APPEND });

                                        }
                                   }
                                   // Compound files pack each new segment into one file, which
                                   // keeps the number of open files low. It applies to segments
                                   // written after this setting.
                                   MyNoteWriter.Config.UseCompoundFile = true;
                              }
                         }
                         catch
                         {

                         }
                    }
               }
          }




        // In lucene lib
          public void Close()
          {   
                              
               // Failures are swallowed. The catch calls SetupWriter, which opens a writer only
               // when the field is null.
               try
               {
                    if (MyNoteWriter != null)
                    {
                         // Merges the whole index into one segment and waits for the merge, so
                         // closing can take time on a large index.
                         MyNoteWriter.ForceMerge(1, true);
                         MyNoteWriter.Commit();
                         MyNoteWriter.Flush(true, false);
                         // After Dispose the static fields are cleared. The reader and searcher
                         // are only set to null, not disposed, and the next operation rebuilds all
                         // three.
                         MyNoteWriter.Dispose();
                         MyNoteWriter = null;
                       MyNoteReader  =null;
                       MyNoteSearcher=null;

                    }
               }
               catch
               {
                    SetupWriter();

               }

               
          }

        // In lucene lib
          public void CommitIt()
          {
               // Commits the writer and then refreshes the reader, so the next Search sees the new
               // note. Failures are swallowed, and the catch calls SetupWriter.
               try
               {
                    if (MyNoteWriter != null)
                    {
                         MyNoteWriter.Commit();
                         MyNoteWriter.Flush(true, true);
                        // Swaps in a new near-real-time searcher and disposes the previous reader.
                        RefreshSearchReader();

                    }
               }
               catch
               {
                    SetupWriter();
               }

          }
          #endregion

         // Highlight option
          FastVectorHighlighter getHighlighter()
          {

               // Search uses this highlighter only through GetFieldQuery. The resulting FieldQuery
               // picks out the query's terms when Search reads term vectors with FieldTermStack.
               IFragListBuilder fragListBuilder = new SimpleFragListBuilder();
             IFragmentsBuilder fragmentBuilder = new ScoreOrderFragmentsBuilder(BaseFragmentsBuilder.COLORED_PRE_TAGS,
             BaseFragmentsBuilder.COLORED_POST_TAGS);
             // Phrase highlighting and field matching are on. With field matching, the BookID
             // clause stays tied to its own field, so only Text terms appear in the Text term
             // stack.
             return new FastVectorHighlighter(true, true, fragListBuilder,fragmentBuilder);
          }

          #region Search Note
        // In lucene

        //Searches the note index and returns results
        public List<MyHighlight> Search(string txt, string BookID)
        {
            // Returns null rather than an empty list for blank input. It also returns null when
            // the instance is busy or the query fails, so callers must handle null.
            if (txt == null || txt.Length == 0 || string.IsNullOrEmpty(txt) || string.IsNullOrWhiteSpace(txt))
            {
                return null;
            }

            // Optimize
            txt = ProcessSearchText(txt);
            // Cleaning can leave nothing. For example, "?!" turns into spaces, and the method
            // returns null.
            if (txt == null || txt.Length == 0 || string.IsNullOrEmpty(txt) || string.IsNullOrWhiteSpace(txt))
            {
                return null;
            }

            // The shared searcher is captured once IsTaken is held, so no refresh can close its
            // reader before this call has read its documents.
            IndexSearcher noteSearcher = null;
            // Assigned inside the lock and read after it. The document reading below runs outside
            // IndexNoteLock.
            TopDocs topDocs = null;
            // Built together with the query and passed to each document's FieldTermStack.
            FieldQuery mynoteFieldQuery = null;

            lock (IndexNoteLock)
            {
                // A search started while IsTaken is held returns null at once instead of waiting.
                if (IsTaken)
                {

                    return null;
                }

                IsTaken = true;
                noteSearcher = MyNoteSearcher;


                #region DoIt
                // Indexing is flagged. The claim is released and no search runs.
                if (IsWorkingOnIndexing)
                {
                    IsTaken = false;
                    IsWorkingOnSearch = false;

                    return null;
                }

                // While this is set, DoIndexNote and the delete methods requeue their work.
                IsWorkingOnSearch = true;

                // Same rebuild order as in DoIndexNote: wrap the existing reader, or take a
                // near-real-time reader from the writer, falling back to a reader opened from
                // disk.
                if (noteSearcher == null)
                {
                    if (MyNoteWriter != null && MyNoteReader != null)
                    {
                        try
                        {
                            if (MyNoteReader != null)
                            {
                                noteSearcher = new IndexSearcher(MyNoteReader);
                                MyNoteSearcher = noteSearcher;


                            }
                            else
                            {
                                MyNoteReader = MyNoteWriter.GetReader(true);
                                if (MyNoteReader != null)
                                {
                                    MyNoteSearcher = new IndexSearcher(MyNoteReader);
                                    noteSearcher = MyNoteSearcher;

                                }
                            }
                        }
                        catch
                        { MyNoteReader = IndexReader.Open(FSDirectory.Open(NoteIndexDirectory));
                            if (MyNoteReader != null)
                            {
                                MyNoteSearcher = new IndexSearcher(MyNoteReader);
                                

                            }
                           
                            noteSearcher = MyNoteSearcher;
                        
                        }
                    }
                    else
                    {
                        // No reader yet. The writer is opened so a near-real-time reader can be
                        // taken from it.
                        SetupWriter();
                        if (MyNoteWriter != null)
                        {
                            try
                            {
                                MyNoteReader = MyNoteWriter.GetReader(true);
                                if (MyNoteReader != null)
                                {
                                    noteSearcher = new IndexSearcher(MyNoteReader);
                                    
                                }
                                MyNoteSearcher = noteSearcher;

                            }
                            catch
                            {
                                MyNoteReader = IndexReader.Open(FSDirectory.Open(NoteIndexDirectory));
                            
                                if (MyNoteReader != null)
                                {
                                    MyNoteSearcher = new IndexSearcher(MyNoteReader);
                                   

                                }
                                noteSearcher = MyNoteSearcher;
                               
                            }
                        }
                        // Both ways of building a searcher failed, so the flags are released and
                        // the search returns null.
                        if (MyNoteSearcher == null)
                        {
                            IsTaken = false;
                            IsWorkingOnSearch = false;
                            return null;
                        }
                    }
                }


                // Covers the branches that leave the local searcher null even though
                // MyNoteSearcher was set.
                if (noteSearcher == null)
                {
                    IsTaken = false;
                    IsWorkingOnSearch = false;
                    return null;
                }


                // Search
                QueryParser mynoteParser = new QueryParser(LuceneVersion.LUCENE_48, "Text", new StandardAnalyzer(LuceneVersion.LUCENE_48));

                // A new highlighter is built for each search. It is used only to turn the query
                // into a FieldQuery.
                FastVectorHighlighter mynotehighlighter = getHighlighter();


                try
                {
                    // QueryParser over "Text" with StandardAnalyzer defaults to OR, so "apple pie"
                    // matches notes that contain either word. Results are the top maxSearchResults
                    // hits by score.
                    if (BookID == null)
                    {
                        Query mynotequeryParsed = mynoteParser.Parse(txt);
                        mynoteFieldQuery = mynotehighlighter.GetFieldQuery(mynotequeryParsed);

                        topDocs = noteSearcher.Search(mynotequeryParsed, maxSearchResults);

                    }
                    else if (BookID != null)
                    {
                        // With a book given, a BooleanQuery makes both clauses required: the
                        // parsed text query and an exact match on the untokenised BookID.
                        Query mynotequeryParsed = mynoteParser.Parse(txt);
                        Query myNoteBookQuery = new TermQuery(new Term("BookID", BookID));

                        BooleanQuery myNotequeryFinal = new BooleanQuery();

                        myNotequeryFinal.Add(mynotequeryParsed, Occur.MUST);
                        myNotequeryFinal.Add(myNoteBookQuery, Occur.MUST);

                        mynoteFieldQuery = mynotehighlighter.GetFieldQuery(myNotequeryFinal);

                        // For higlites and get score docs
                        topDocs = noteSearcher.Search(myNotequeryFinal, maxSearchResults);

                    }

                }
                catch
                {
                    // A parse or search error releases the flags and returns null.
                    IsTaken = false;
                    IsWorkingOnSearch = false;
                    return null;

                }
                #endregion
          }

          // Filled with one MyHighlight for each group of sentences that holds hits. One note can
          // give several entries.
          List<MyHighlight> ReturnNote = new List<MyHighlight>();


          // Null topDocs means no search ran, so the flags are released and the method returns
          // null.
          if (topDocs == null  )
            {
                IsTaken = false;
                IsWorkingOnSearch = false;
                return null;
            }
            try
            {

                // For the add highlights
                Hashtable BookNames = new Hashtable();

                // Hits are visited in score order. Entries are added in that order, and within one
                // note in the order of their hit terms.
                for (int i = 0; i < topDocs.ScoreDocs.Length; i++)
                {
                    try
                    {
                        int docId = topDocs.ScoreDocs[i].Doc;
                        // Only stored fields come back. Text is not stored, so RawText supplies
                        // the body used for snippets.
                        Document doc = noteSearcher.Doc(docId);

                        // Get returns null for a field the document lacks. The blank checks below
                        // then skip the document.
                        string LibID = doc.Get("LibID");
                        string TopCatID = doc.Get("TopCatID");
                        string SubCatID = doc.Get("SubCatID");
                        string BookCatID = doc.Get("BookID");
                        string noteCatID = doc.Get("NoteID");
                        string htmlBody = doc.Get("RawText");
                        string booktitle = doc.Get("BookTitle");
                        string bookname = doc.Get("BookName");


                        string pagenum = doc.Get("PageNum");


                        // Get Book Title and Name in one query
                        if (BookNames.ContainsKey(BookCatID))
                        {
                            // Book name cached from an earlier hit of the same book in this
                            // search.
                            bookname = BookNames[BookCatID] as string;

                        }
                        else if ((System.Windows.Application.Current.MainWindow as mainWindow) != null)
                        {
                            // Search the lib after, but only for those books in note search result

                            adsdsae21q323 allLibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;

                            // Walks allLibs four levels deep, matching LibID, then TopCatID, then
                            // SubCatID, then BookID. The method called at each matched level runs
                            // before that level's children are read. A non-null name found for the
                            // book is cached in BookNames. If nothing matches, the stored BookName
                            // is kept.
                            if (allLibs != null)
                            {
                                for (int l = 0; l < allLibs.sdfer3wer.Count; l++)
                                {
                                    if (allLibs.sdfer3wer[l].dsfsfsdf == LibID)
                                    {
                                        // Load if needed
                                        allLibs.sdfer3wer[l].kjfgh34fgdhhgf();

                                        for (int t = 0; t < allLibs.sdfer3wer[l].sdf34e23fds.Count; t++)
                                        {
                                            if (allLibs.sdfer3wer[l].sdf34e23fds[t].adfs234dfsdfd == TopCatID)
                                            {
                                                // Load if needed
                                                allLibs.sdfer3wer[l].sdf34e23fds[t].fghfgh443rfgrnuy56tgh();

                                                for (int s = 0; s < allLibs.sdfer3wer[l].sdf34e23fds[t].dfgdf43dfg433.Count; s++)
                                                {
                                                    if (allLibs.sdfer3wer[l].sdf34e23fds[t].dfgdf43dfg433[s].fdgs4dfgdfg == SubCatID)
                                                    {
                                                        // Load if needed
                                                        allLibs.sdfer3wer[l].sdf34e23fds[t].dfgdf43dfg433[s].dfgshgddfgd();

                                                        for (int b = 0; b < allLibs.sdfer3wer[l].sdf34e23fds[t].dfgdf43dfg433[s].sdf34dsfsd.Count; b++)
                                                        {
                                                            if (allLibs.sdfer3wer[l].sdf34e23fds[t].dfgdf43dfg433[s].sdf34dsfsd[b].dsf3r3d == BookCatID)
                                                            {
                                                                if (allLibs.sdfer3wer[l].sdf34e23fds[t].dfgdf43dfg433[s].sdf34dsfsd[b].sdfsdfe != null)
                                                                {
                                                                    bookname = allLibs.sdfer3wer[l].sdf34e23fds[t].dfgdf43dfg433[s].sdf34dsfsd[b].sdfsdfe;
                                                                    // Reached only when ContainsKey was false, so Add
                                                                    // never meets an existing key. A null name is not
                                                                    // cached, and the walk is repeated for the book's
                                                                    // next hit.
                                                                    BookNames.Add(BookCatID, bookname);

                                                                }
                                                                // Each break ends its level's loop at the first
                                                                // match, so only the first matching item at each
                                                                // level is searched, even if it has no matching
                                                                // child.
                                                                break;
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
                        }


                        // Documents missing any ID, the body or a page number give no result.
                        // These checks come after the book-name lookup.
                        if (string.IsNullOrWhiteSpace(LibID) || string.IsNullOrWhiteSpace(TopCatID) || string.IsNullOrWhiteSpace(SubCatID))
                        {
                            continue;
                        }
                        if (string.IsNullOrWhiteSpace(BookCatID) || string.IsNullOrWhiteSpace(noteCatID))
                        {
                            continue;
                        }

                        if (string.IsNullOrWhiteSpace(htmlBody) || string.IsNullOrWhiteSpace(pagenum))
                        {
                            continue;
                        }


                        // Format Paragraph
                        string[] paras = htmlBody.Split(new char[] { '!', '.', '?', ';' });
                        // The body is split on ! . ? and ;, and the delimiters are dropped. For
                        // each piece, positions holds its inclusive start and end offsets in
                        // htmlBody, and paraList holds its text at the same index. For example,
                        // "Hi. Yo" gives "Hi" at [0,1] and " Yo" at [3,5].
                        int currentSubStart = 0;

                        List<int[]> positions = new List<int[]>();
                        List<string> paraList = new List<string>();

                        for (int ii = 0; ii < paras.Length; ii++)
                        {
                            // An empty piece between two delimiters next to each other gets an end
                            // one less than its start, so no hit term can fall inside it.
                            if (paras[ii] != null)
                            {
                                // The search starts at the previous piece's last character, so a
                                // repeated piece is found at its own place. For example, "ab.ab"
                                // gives [0,1], and the search from 1 finds the second "ab" at 3.
                                int index = htmlBody.IndexOf(paras[ii], currentSubStart);

                                if (index >= 0)
                                {
                                    int[] specialresult = new int[2];
                                    specialresult[0] = index;
                                    specialresult[1] = index + paras[ii].Length - 1;
                                    // The next search starts at the last character of this piece.
                                    currentSubStart = Math.Max(index, index + paras[ii].Length - 1);

                                    bool DidPlaceInMiddle = false;

                                    // Keeps positions, and paraList with it, sorted by start
                                    // offset. A piece is inserted before the first one that starts
                                    // later, and equal starts keep the order they arrived in.
                                    for (int t = 0; t < positions.Count; t++)
                                    {
                                        if (positions[t][0] > index)
                                        {
                                            DidPlaceInMiddle = true;
                                            positions.Insert(t, specialresult);
                                            paraList.Insert(t, paras[ii]);


                                            break;
                                        }
                                    }

                                    // No later start was found, so the piece goes to the end.
                                    if (!DidPlaceInMiddle)
                                    {
                                        positions.Add(specialresult);
                                        paraList.Add(paras[ii]);

                                    }
                                }
                            }
                        }

                        // Get Positions


                        // The stack holds this document's query terms from the term vector for
                        // "Text". This needs the field to be indexed with positions and offsets,
                        // as it is in DoIndexNote.
                        FieldTermStack mapper = new FieldTermStack(noteSearcher.IndexReader, docId, "Text", mynoteFieldQuery);//Maps the HitTerm offsets
                        // Both busy flags are cleared here, on the first document that reaches
                        // this line, not at the end of the search. Index and delete work can
                        // proceed while the remaining results are built from noteSearcher.
                        IsTaken = false;
                        IsWorkingOnSearch = false;


                        // Holds this document's query hits, sorted by start offset.
                        List<HitTerm> hitterms = new List<HitTerm>();

                        // Each pop gives one term occurrence with its analyzed text and its start
                        // offset in Text.
                        while (!mapper.IsEmpty)
                        {
                            FieldTermStack.TermInfo[] offsets = { mapper.Pop() };
                            string atrm = offsets[0].Text;
                            {
                                if (offsets != null)
                                {
                                    for (int ii = 0; ii < offsets.Length; ii++)
                                    {

                                        HitTerm aTerm = new HitTerm();
                                        aTerm.term = atrm;
                                        aTerm.startPos = offsets[ii].StartOffset;
                                        // The end offset is worked out from the length of the
                                        // analyzed term. For example, "Hello" at offset 10 is
                                        // stored as term "hello", so the hit is 10 to 14.
                                        aTerm.endPos = offsets[ii].StartOffset + atrm.Length - 1;

                                        String text = htmlBody;


                                        // Reads the word at that offset from RawText. If the
                                        // offset plus the term length runs past the text, the
                                        // exception ends this document in the catch below.
                                        String StrWord = text.Substring((int)aTerm.startPos, aTerm.term.Length);

                                        // __________________Sort By Relevance (sentence makes best match = should be ranked nest to other sentences_________________________
                                        // locate this result in this paragraph

                                        // Try to find a paragraph with the aTerm between the post
                                        bool DidPlaceInMiddle = false;
                                        // The new hit goes before the first hit that starts at the
                                        // same offset or later. This keeps hitterms ordered by
                                        // start.
                                        for (int t = 0; t < hitterms.Count; t++)
                                        {
                                            if (hitterms[t].startPos >= aTerm.startPos)
                                            {
                                                DidPlaceInMiddle = true;
                                                hitterms.Insert(t, aTerm);
                                                break;
                                            }

                                        }

                                        if (!DidPlaceInMiddle)
                                        {
                                            hitterms.Add(aTerm);

                                        }
                                        // _________________________________Done_______________________________________________________________________
                                    }
                                }
                            }
                        }

                        // usedHitTerms holds indexes into hitterms that already belong to a
                        // snippet. usedParagrapgs holds indexes into positions that are already
                        // shown. Each unused hit looks for the first unused piece that contains it
                        // completely and anchors one MyHighlight there. A hit that crosses a piece
                        // boundary gives no snippet.
                        List<int> usedHitTerms = new List<int>();
                        List<int> usedParagrapgs = new List<int>();
                        for (int t = 0; t < hitterms.Count; t++)
                        {
                            if (!usedHitTerms.Contains(t))
                            {
                                // Highlight Term
                                for (int p = 0; p < positions.Count; p++)
                                {

                                    if (!usedParagrapgs.Contains(p))
                                    {

                                        // The hit must lie entirely inside the piece: both its
                                        // start and its end fall within the piece's inclusive
                                        // span.
                                        if ((hitterms[t].startPos >= positions[p][0]) && (hitterms[t].startPos <= positions[p][1])
                                            && (hitterms[t].endPos <= positions[p][1]) && hitterms[t].endPos >= positions[p][0])
                                        {
                                            // Found One
                                            MyHighlight myNoteNote = new MyHighlight();
                                            // -1 means not yet set. The first piece added sets the
                                            // start, and every piece added moves the end.
                                            int HighlightStartPos = -1;
                                            int HighlightEndPos = -1;
                                            usedParagrapgs.Add(p);

                                            // An anchor of 100 characters or fewer is widened with
                                            // neighbouring pieces. For example, with pieces of 40,
                                            // 30 and 50 characters and the hit in the 30: 40 plus
                                            // 30 is under 150 and the next piece is at most 100,
                                            // so all three are joined. A longer anchor is shown on
                                            // its own.
                                            if (paraList[p].Length <= 100)
                                            {

                                                // Add in prior paragraph to show somtext before the highlighte part

                                                // add Previous Paragraph Highlighted
                                                if (((p - 1 >= 0) && !usedParagrapgs.Contains(p - 1)))
                                                {
                                                    // The previous piece is added only if it is unused
                                                    // and no longer than 100 characters.
                                                    if (paraList[p - 1].Length <= 100)
                                                    {
                                                        myNoteNote.Paragraph = paraList[p - 1];
                                                        HighlightStartPos = positions[p - 1][0];
                                                        HighlightEndPos = positions[p - 1][1];
                                                        usedParagrapgs.Add(p - 1);

                                                        // Hits inside the added previous piece join this
                                                        // snippet and are marked used, so they do not start
                                                        // snippets of their own.
                                                        for (int x = 0; x < hitterms.Count; x++)
                                                        {
                                                            if (!usedHitTerms.Contains(x) && hitterms[x].startPos >= positions[p - 1][0] && (hitterms[x].startPos <= positions[p - 1][1])
                                                                && (hitterms[x].endPos <= positions[p - 1][1]) && hitterms[x].endPos >= positions[p - 1][0])
                                                            {
                                                                if (!usedHitTerms.Contains(x))
                                                                {
                                                                    usedHitTerms.Add(x);
                                                                }

                                                                HitTerm newTerm = new HitTerm();
                                                                newTerm.term = hitterms[x].term;
                                                                newTerm.startPos = hitterms[x].startPos;
                                                                newTerm.endPos = hitterms[x].endPos;
                                                                myNoteNote.hitTerms.Add(newTerm);
                                                            }

                                                        }
                                                    }
                                                }
                                                //ADD THIS

                                                if (!usedHitTerms.Contains(t))
                                                {
                                                    // The anchoring hit is recorded first among the
                                                    // anchor's hits in this branch.
                                                    usedHitTerms.Add(t);
                                                    // Add to hilitterms
                                                    HitTerm newTerm = new HitTerm();
                                                    newTerm.term = hitterms[t].term;
                                                    newTerm.startPos = hitterms[t].startPos;
                                                    newTerm.endPos = hitterms[t].endPos;
                                                    myNoteNote.hitTerms.Add(newTerm);
                                                }

                                                // Searh for any other in the paragraph else
                                                for (int x = 0; x < hitterms.Count; x++)
                                                {
                                                    // The other unused hits inside the anchor piece join
                                                    // this snippet too.
                                                    if (!usedHitTerms.Contains(x) && hitterms[x].startPos >= positions[p][0] && (hitterms[x].startPos <= positions[p][1])
                                                        && (hitterms[x].endPos <= positions[p][1]) && hitterms[x].endPos >= positions[p][0])
                                                    {
                                                        if (!usedHitTerms.Contains(x))
                                                        {
                                                            usedHitTerms.Add(x);
                                                        }

                                                        // Add to hilitterms
                                                        HitTerm newTerm = new HitTerm();
                                                        newTerm.term = hitterms[x].term;
                                                        newTerm.startPos = hitterms[x].startPos;
                                                        newTerm.endPos = hitterms[x].endPos;
                                                        myNoteNote.hitTerms.Add(newTerm);
                                                    }
                                                }
                                                // End








                                                // _____________________Add the rest of the paragraph aterm in is in________________________________


                                                // Add Paragraph
                                                myNoteNote.Paragraph += paraList[p];

                                                if (HighlightStartPos < 0)
                                                {
                                                    HighlightStartPos = positions[p][0];

                                                }
                                                // The end moves to the anchor's last character. The
                                                // next piece may extend it again.
                                                HighlightEndPos = positions[p][1];

                                                // add next Paragraph Highlighted
                                                if (!usedParagrapgs.Contains(p + 1))
                                                {
                                                    // The 150-character limit counts the previous piece
                                                    // too. A piece index past the end is never in
                                                    // usedParagrapgs, so that case reaches the bounds
                                                    // check below.
                                                    if (myNoteNote.Paragraph.Length < 150)
                                                    {
                                                        // The bounds check comes before paraList[p + 1] is
                                                        // read.
                                                        if (((p + 1) < positions.Count) && paraList[p + 1].Length <= 100)
                                                        {
                                                            myNoteNote.Paragraph += paraList[p + 1];

                                                            if (HighlightStartPos < 0)
                                                            {
                                                                HighlightStartPos = positions[p + 1][0];

                                                            }
                                                            HighlightEndPos = positions[p + 1][1];

                                                            // Marked used, so a later hit cannot use this piece
                                                            // as an anchor.
                                                            usedParagrapgs.Add(p + 1);

                                                            for (int x = 0; x < hitterms.Count; x++)
                                                            {
                                                                if (!usedHitTerms.Contains(x) && (hitterms[x].startPos >= positions[p + 1][0] && hitterms[x].startPos <= positions[p + 1][1])
                                                                    && (hitterms[x].endPos <= positions[p + 1][1]) && hitterms[x].endPos >= positions[p + 1][0])
                                                                {
                                                                    if (!usedHitTerms.Contains(x))
                                                                    {
                                                                        usedHitTerms.Add(x);
                                                                    }

                                                                    HitTerm newTerm = new HitTerm();
                                                                    newTerm.term = hitterms[x].term;
                                                                    newTerm.startPos = hitterms[x].startPos;
                                                                    newTerm.endPos = hitterms[x].endPos;
                                                                    myNoteNote.hitTerms.Add(newTerm);
                                                                }

                                                            }
                                                        }
                                                    }

                                                }
                                            }

                                            else
                                            {
                                                //ADD THIS
                                                if (!usedHitTerms.Contains(t))
                                                {
                                                    // In the long-anchor branch the anchoring hit is
                                                    // marked used first, so the loop below skips it and
                                                    // it is added last.
                                                    usedHitTerms.Add(t);
                                                }

                                                // Searh for any other in the paragraph else
                                                for (int x = 0; x < hitterms.Count; x++)
                                                {
                                                    // The other unused hits inside the long anchor piece
                                                    // join this snippet.
                                                    if (!usedHitTerms.Contains(x) && hitterms[x].startPos >= positions[p][0] && (hitterms[x].startPos <= positions[p][1])
                                                        && (hitterms[x].endPos <= positions[p][1]) && hitterms[x].endPos >= positions[p][0])
                                                    {
                                                        if (!usedHitTerms.Contains(x))
                                                        {
                                                            usedHitTerms.Add(x);
                                                        }
                                                        // Add to hilitterms
                                                        HitTerm newTerm = new HitTerm();
                                                        newTerm.term = hitterms[x].term;
                                                        newTerm.startPos = hitterms[x].startPos;
                                                        newTerm.endPos = hitterms[x].endPos;
                                                        myNoteNote.hitTerms.Add(newTerm);
                                                    }
                                                }
                                                // End

                                                myNoteNote.Paragraph = paraList[p];

                                                if (HighlightStartPos < 0)
                                                {
                                                    HighlightStartPos = positions[p][0];

                                                }
                                                // A long anchor covers only its own span.
                                                HighlightEndPos = positions[p][1];

                                                // Add this as an extra, also
                                                //ADD THIS
                                                HitTerm else_newTerm = new HitTerm();
                                                else_newTerm.term = hitterms[t].term;
                                                else_newTerm.startPos = hitterms[t].startPos;
                                                else_newTerm.endPos =hitterms[t].endPos;
                                                // The anchoring hit is added after the other hits in
                                                // its piece. The order of hitTerms therefore differs
                                                // between the two branches.
                                                myNoteNote.hitTerms.Add(else_newTerm);

                                            }


                                            // The joined text is replaced by the slice of RawText
                                            // from the first to the last included piece. This puts
                                            // back the delimiters that Split removed. For example,
                                            // [0,1] and [3,5] over "Hi. Yo" give "Hi. Yo".
                                            myNoteNote.Paragraph = htmlBody.Substring(HighlightStartPos, HighlightEndPos-HighlightStartPos+1);

                                            // These offsets, and the offsets of each hit term, are
                                            // positions in the whole RawText, not in Paragraph.
                                            myNoteNote.HighlightStartPos = HighlightStartPos;
                                            myNoteNote.HighlightEndPos = HighlightEndPos;
                                            myNoteNote.LibID = LibID;
                                            myNoteNote.TopCatID = TopCatID;
                                            myNoteNote.SubCatID = SubCatID;
                                            myNoteNote.BookID = BookCatID;
                                            myNoteNote.BookTitle = booktitle;
                                            myNoteNote.PageNum = pagenum;
                                            myNoteNote.BookName = bookname;
                                            myNoteNote.NoteID = noteCatID;

                                            // Marks the entry as coming from the note index.
                                            myNoteNote.IsNoteHighlight = true;


                                            // Every entry added here has passed the ID, body and
                                            // page checks above.
                                            ReturnNote.Add(myNoteNote);

                                            // This hit now belongs to a snippet. Hits that are
                                            // still unused anchor their own snippets in later
                                            // passes.
                                            break;
                                        }
                                    }

                                }
                            }
                        }
                    }
                    catch
                    {
                        // An error in one document keeps the entries already added for it, skips
                        // the rest of that document and goes on to the next hit.
                        IsTaken = false;
                        IsWorkingOnSearch = false;
                    }

                }

            }
            catch
            {
                // An error outside the per-document handling discards everything gathered and
                // returns null.
                IsTaken = false;
                IsWorkingOnSearch = false;
               return null;
            }
            // Clears the flags on the normal path, which also covers the case where no document
            // reached the clear inside the loop.
            IsTaken = false;
            IsWorkingOnSearch = false;

            // Walks backwards, so RemoveAt does not shift entries that have not been visited yet.
            for(int i=ReturnNote.Count-1;i>= 0;i--)
            {
                // Any ID this instance has recorded as deleted removes the entry. For example,
                // after book "B7" is deleted by book ID, every note of "B7" is dropped here.
                if (DeletedLibIDs.Contains(ReturnNote[i].LibID) || DeletedTopCatIDs.Contains(ReturnNote[i].TopCatID)
                || DeletedSubCatIDs.Contains(ReturnNote[i].SubCatID) || DeletedBookIDs.Contains(ReturnNote[i].BookID) || DeletedNoteIDs.Contains(ReturnNote[i].NoteID))
                {
                    ReturnNote.RemoveAt(i);
                }
            }
            // The list can be empty when nothing matched. Null is kept for bad input, a busy
            // instance or a failure.
            return ReturnNote;
        }

        // In Lucene-
          private static string ProcessSearchText(string txt)
          {
               // For reg ex search reusults, this returns weird search results - so just use regular words so search www.test.com will be search for www, test, com seperatly

               txt.Trim();
               // Input longer than 1000 characters is cut to its first 1000. Shorter input is kept
               // whole.
               int MaxSearchText = 1000;
               if (txt.Length < MaxSearchText)
               {
                    MaxSearchText = txt.Length;

               }
               txt = txt.Substring(0, MaxSearchText);

               char[] chars = txt.ToArray();
               // Control, punctuation and separator characters become spaces, including '.', ',',
               // '"', '(' and '*'. For example, "c#(net)" becomes "c  net ", which the next steps
               // turn into "c net".
               for (int i = 0; i < chars.Length; i++)
               {
                    if (char.IsControl(chars[i]) || char.IsPunctuation(chars[i]) || char.IsSeparator(chars[i]))
                    {
                         chars[i] = ' ';
                    }

               }

               txt = new string(chars);

               // Splitting and rejoining with single spaces drops the empty pieces that runs of
               // spaces leave behind.
               string[] wordList = txt.Trim().Split(new char[] { ' ', ',', '.', ':', '\t' });
               string newSearchText = "";
               for (int i = 0; i < wordList.Length; i++)
               {
                    if (!string.IsNullOrWhiteSpace(wordList[i]))
                    {
                         newSearchText += " " + wordList[i].Trim();

                    }
               }
               // The leading space added before the first word is trimmed, so the result can be
               // empty when no word survives.
               return newSearchText.Trim();
          }

          #endregion
    }
}
