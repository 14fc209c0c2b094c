/*
 * Undoes and redoes a book import held on a FileCommandStack. Undo finds the library, note and tab
 * named by the first row of IDList. For each row's book ID it then takes the book out of that tab
 * and its UI controls, drops pending index work for it, queues removal entries for its files and
 * search data, and keeps the book object in RedoBooks. Redo walks the same path, takes each book
 * back from RedoBooks, cancels the queued removals, may hand the book to
 * sfdsij34ijijdisfjij3432dfs in an ImportFileArg, and reinserts it into the tab at PosInt. Both
 * end by reselecting the current library view and refreshing the panels. Redo depends on an
 * earlier Undo, because RedoBooks and PosInt are only filled there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using SyleVia.Tab.Right;

namespace SyleVia.Controls
{
    /// <summary>
    /// One import step on the stack. It keeps the ID rows it was built with, plus the book
    /// instances and tab position that Undo captures, so that Redo can put the same objects back.
    /// </summary>
    public class ImportBookCommandItem : FileCommandItem
    {
        /// <summary>
        /// Keeps lst by reference, so later changes the caller makes to it are seen here. Each row
        /// must have at least four entries: positions 0 to 2 of the first row give the library,
        /// note and tab IDs, and position 3 of every row gives a book ID. The undo and redo hints
        /// are read from the localized string resources.
        /// </summary>
        public ImportBookCommandItem(FileCommandStack commandStack, List<List<string>> lst)
            : base(commandStack)
        {
            this.IDList = lst;
            this.RedoHint = SyleVia.Resources.Languages.Strings.RedoFileImport;
            this.UndoHint = SyleVia.Resources.Languages.Strings.UndoFileImport;
        }

        /// <summary>
        /// Rows of IDs. Only the first row's positions 0 to 2 are read, while position 3 is read
        /// from every row; any further entries in a row are not used here.
        /// </summary>
        private List<List<string>> IDList;

        /// <summary>
        /// Index in the tab control's Items where Undo last removed a book's tab item; Redo inserts
        /// every restored book at this index. With several books it ends at the index of the last
        /// one removed. For example, books at positions 2 and 3 leave PosInt at 2, because removing
        /// the first shifts the second down to 2. It stays 0, or its previous value, when no tab
        /// item matched.
        /// </summary>
        public int PosInt = 0;

        /// <summary>
        /// Book instances removed by Undo, kept so Redo can add the very same objects back. Undo
        /// holds at most one entry per dsf3r3d by dropping older matches before it adds. Redo reads
        /// entries but never removes them, so they stay here for later undo and redo rounds.
        /// </summary>
        List<BookData.dfsdfderew> RedoBooks = new List<BookData.dfsdfderew>();

        /// <summary>
        /// Returns false for any newitem, so this method never folds another command item into this
        /// import step.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Takes every book listed in IDList out of its tab and queues its files and search data
        /// for removal. It also records the tab position and the book objects that Redo needs, then
        /// refreshes the view from the current selection in allLibs.
        /// </summary>
        public override void Undo()
        {
            // With no command stack nothing runs at all, including the final call at the end of
            // the method.
            if (this._commandStack != null)
            {
                string LibID = null;
                string NoteID = null;
                string TabID = null;
                string BookID = null;
                string CurrentBookCenterID = null;
                int CurrentCurrentPage = 0;

                // All three conditions must hold: the main window is a mainWindow, allLibs is set,
                // and IDList has at least one row. If any fails, the body is skipped and control
                // goes straight to the final call at the end.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && IDList.Count > 0)
                {
                    BookData.adsdsae21q323 myLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // Library, note and tab are taken from the first row only, so every book in
                    // IDList is looked up in that one tab.
                    LibID = IDList[0][0];
                    NoteID = IDList[0][1];
                    TabID = IDList[0][2];

                    fdserwezdsfe myControl = (Application.Current.MainWindow as mainWindow).allControls;
                    // A null ID or a missing control set returns at once. That skips the refresh
                    // and the final call at the end, unlike a failed guard above, which still
                    // reaches the final call.
                    if (LibID == null || NoteID == null || TabID == null || myControl == null)
                    {
                        return;
                    }

                    if (LibID != null && NoteID != null && TabID != null)
                    {
                        // Walks library, then note, then tab by matching IDs. Each level stops at
                        // its first match through the break at the end of its loop, so later
                        // entries with the same ID are never visited.
                        for (int j = 0; j < myLibs.sdfer3wer.Count; j++)
                        {
                            if (myLibs.sdfer3wer[j].dsfsfsdf == LibID)
                            {
                                // While the flag sdfsdfsd is false, kjfgh34fgdhhgf runs before the
                                // library is made current. The same pattern repeats for the note
                                // with hb4523dsdfds and for the tab with dfgsdgdfgf.
                                if (myLibs.sdfer3wer[j].sdfsdfsd == false)
                                {
                                    myLibs.sdfer3wer[j].kjfgh34fgdhhgf();
                                }

                                // Marks this library as the current one in myLibs and then calls
                                // dsfaszxcv232dsd. These current-selection fields are what the
                                // code after the loops reads back to drive the refresh.
                                myLibs.sdfsdf32343232sdf32 = LibID;
                                myLibs.dsfaszxcv232dsd();

                                for (int k = 0; k < myLibs.sdfer3wer[j].sdf34e23fds.Count; k++)
                                {
                                    if (myLibs.sdfer3wer[j].sdf34e23fds[k].adfs234dfsdfd == NoteID)
                                    {
                                        if (myLibs.sdfer3wer[j].sdf34e23fds[k].hb4523dsdfds == false)
                                        {
                                            myLibs.sdfer3wer[j].sdf34e23fds[k].fghfgh443rfgrnuy56tgh();
                                        }

                                        // Records the note as current on its library, then calls
                                        // rte4rtertre, following the same step as for the library
                                        // above.
                                        myLibs.sdfer3wer[j].y4543dsfs3432dfd = NoteID;
                                        myLibs.sdfer3wer[j].rte4rtertre();

                                        for (int L = 0; L < myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433.Count; L++)
                                        {
                                            if (myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].fdgs4dfgdfg == TabID)
                                            {
                                                if (myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].dfgsdgdfgf == false)
                                                {
                                                    myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].dfgshgddfgd();
                                                }

                                                // Records the tab as current on its note, then calls
                                                // fhfg546hggfh5654gfg, before any book in the tab is
                                                // touched.
                                                myLibs.sdfer3wer[j].sdf34e23fds[k].adf4ygfgh54fg = TabID;
                                                myLibs.sdfer3wer[j].sdf34e23fds[k].fhfg546hggfh5654gfg();

                                                // Every row of IDList is handled here, but only its
                                                // book ID at position 3 is read. A row whose book ID
                                                // is not in this tab's sdf34dsfsd list is skipped
                                                // with no error.
                                                for (int p = 0; p < IDList.Count; p++)
                                                {
                                                    BookID = IDList[p][3];

                                                    for (int M = 0; M < myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdf34dsfsd.Count; M++)
                                                    {
                                                        // Matches the book by dsf3r3d. Only the first match
                                                        // in sdf34dsfsd is handled, because of the break at
                                                        // the end of this branch.
                                                        if (myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdf34dsfsd[M].dsf3r3d == BookID)
                                                        {
                                                            // Clears the first control in sfsdrfsdfrerewr whose
                                                            // Tag text equals BookID. Each item in its
                                                            // igosooerweoowg list loses Tag and Source, its flag
                                                            // sdfs3432dfgsdfsfd32sfds goes false, and its own
                                                            // Tag is cleared so it no longer matches this book.
                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                for (int N = 0; N < myControl.sfsdrfsdfrerewr.Count; N++)
                                                                {
                                                                    if (myControl.sfsdrfsdfrerewr[N].Tag != null && myControl.sfsdrfsdfrerewr[N].Tag.ToString() == BookID)
                                                                    {
                                                                        for (int O = 0; O < myControl.sfsdrfsdfrerewr[N].igosooerweoowg.Count; O++)
                                                                        {
                                                                            myControl.sfsdrfsdfrerewr[N].igosooerweoowg[O].Tag = null;
                                                                            myControl.sfsdrfsdfrerewr[N].igosooerweoowg[O].Source = null;
                                                                        }

                                                                        myControl.sfsdrfsdfrerewr[N].sdfs3432dfgsdfsfd32sfds = false;
                                                                        myControl.sfsdrfsdfrerewr[N].Tag = null;
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            // myBook is the same object as the list element
                                                            // indexed below. The flag set here and the two calls
                                                            // apply to the book that is later stored in
                                                            // RedoBooks.
                                                            BookData.dfsdfderew myBook = myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdf34dsfsd[M];
                                                            myBook.fgfdgdfgfd = true;

                                                            myBook.sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                                                            myBook.jkdfppo3por3kjldfksdf00342jdf00203();

                                                            // The book ID is added to debddsfe once; the
                                                            // Contains check keeps the list free of duplicates.
                                                            // Redo takes it out again.
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(BookID) == false)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(BookID);
                                                            }

                                                            // Drops every queued RemoveFileInfo that already has
                                                            // this book's ID before new ones are added below, so
                                                            // each undo leaves one fresh set with new TimeTick
                                                            // values. Walking from the end keeps the indices of
                                                            // unvisited entries valid during RemoveAt: if
                                                            // entries 1 and 2 match, removing 2 first leaves 1
                                                            // in place.
                                                            for (int l = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; l >= 0; l--)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[l].ID == myBook.dsf3r3d)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(l);
                                                                }
                                                            }

                                                            // The scan of sdfasjij3i4jijsdikfjij34wsdfd runs
                                                            // under the lock on jjjjds8iu3984u38dsjhfujhj34ud.
                                                            // Any other code that takes the same lock sees the
                                                            // list either before or after all of this book's
                                                            // entries are gone, never partway through.
                                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                {
                                                                    for (int l = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; l >= 0; l--)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[l].dsf3r3d == BookID)
                                                                        {
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(l);
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // Same reverse removal under its own lock object,
                                                            // but here the entries are matched through
                                                            // indexBook.dsf3r3d rather than a dsf3r3d of their
                                                            // own.
                                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                                {
                                                                    for (int l = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; l >= 0; l--)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[l].indexBook.dsf3r3d == BookID)
                                                                        {
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(l);
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // Under AddOrRemoveTaskLock, only tasks of type
                                                            // Index whose BookToken.indexBook.dsf3r3d equals
                                                            // BookID are dropped. Tasks of other types, and
                                                            // tasks with a null token or book, stay in TaskList.
                                                            lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                            {
                                                                if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                                {
                                                                    for (int l = mdsiowoeroriee.TaskList.Count - 1; l >= 0; l--)
                                                                    {
                                                                        if (mdsiowoeroriee.TaskList[l].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[l].BookToken != null && mdsiowoeroriee.TaskList[l].BookToken.indexBook != null && mdsiowoeroriee.TaskList[l].BookToken.indexBook.dsf3r3d == BookID)
                                                                        {
                                                                            mdsiowoeroriee.TaskList.RemoveAt(l);
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // The book's path is built from the base folder
                                                            // mcmnjernj3948dfjisjdkjj3s3d plus four of the
                                                            // book's fields, in this order. It is queued as
                                                            // RemoveFileType.Book, stamped with the current
                                                            // tick.
                                                            string filepath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                            filepath = Path.Combine(filepath, myBook.kyuhj5efdrkj43234df23);
                                                            filepath = Path.Combine(filepath, myBook.jkhjhk54x45342543fdg3nyhj);
                                                            filepath = Path.Combine(filepath, myBook.jkhjg43543s435u6fhrf);
                                                            filepath = Path.Combine(filepath, myBook.gfhgf5645654fghgf);
                                                            RemoveFileInfo ItemFile = new RemoveFileInfo();
                                                            ItemFile.filename = filepath;
                                                            ItemFile.ID = BookID;
                                                            ItemFile.fileType = RemoveFileInfo.RemoveFileType.Book;
                                                            ItemFile.TimeTick = DateTime.Now.Ticks;
                                                            // The new entry is skipped only if the list already
                                                            // holds one that RemoveFileInfo's equality treats as
                                                            // equal. Any matching IDs were already cleared
                                                            // above.
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ItemFile) == false)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ItemFile);
                                                            }

                                                            // Uses the base asdfsajk3jkjisjdfij3jkjskdfs and the
                                                            // same first three book segments as the entry below.
                                                            // The last segment here is the book ID plus .xml,
                                                            // queued as a File. For an ID of b1 this entry ends
                                                            // in b1.xml, and the next one names the folder b1 as
                                                            // a Directory.
                                                            filepath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                            filepath = Path.Combine(filepath, myBook.kyuhj5efdrkj43234df23);
                                                            filepath = Path.Combine(filepath, myBook.jkhjhk54x45342543fdg3nyhj);
                                                            filepath = Path.Combine(filepath, myBook.jkhjg43543s435u6fhrf);
                                                            filepath = Path.Combine(filepath, myBook.dsf3r3d + ".xml");
                                                            RemoveFileInfo ItemSearchFile = new RemoveFileInfo();
                                                            ItemSearchFile.filename = filepath;
                                                            ItemSearchFile.ID = BookID;
                                                            ItemSearchFile.fileType = RemoveFileInfo.RemoveFileType.File;
                                                            ItemSearchFile.TimeTick = DateTime.Now.Ticks;
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ItemSearchFile) == false)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ItemSearchFile);
                                                            }

                                                            filepath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                            filepath = Path.Combine(filepath, myBook.kyuhj5efdrkj43234df23);
                                                            filepath = Path.Combine(filepath, myBook.jkhjhk54x45342543fdg3nyhj);
                                                            filepath = Path.Combine(filepath, myBook.jkhjg43543s435u6fhrf);
                                                            filepath = Path.Combine(filepath, myBook.dsf3r3d);
                                                            RemoveFileInfo ItemSearchFileDir = new RemoveFileInfo();
                                                            ItemSearchFileDir.filename = filepath;
                                                            ItemSearchFileDir.ID = BookID;
                                                            ItemSearchFileDir.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                            ItemSearchFileDir.TimeTick = DateTime.Now.Ticks;
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ItemSearchFileDir) == false)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ItemSearchFileDir);
                                                            }

                                                            // The search entry has a null filename, so it is
                                                            // told apart only by its ID and its SearchBook type.
                                                            RemoveFileInfo ItemSearch = new RemoveFileInfo();
                                                            ItemSearch.filename = null;
                                                            ItemSearch.ID = BookID;
                                                            ItemSearch.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                                                            ItemSearch.TimeTick = DateTime.Now.Ticks;
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ItemSearch) == false)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ItemSearch);
                                                            }
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(BookID) == false)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(BookID);
                                                            }

                                                            // A matching SearchNoteBook entry is queued, and the
                                                            // ID is also added to MyNoteSearcher.DeletedBookIDs.
                                                            // Redo undoes both steps.
                                                            RemoveFileInfo ItemNoteSearch = new RemoveFileInfo();
                                                            ItemNoteSearch.filename = null;
                                                            ItemNoteSearch.ID = BookID;
                                                            ItemNoteSearch.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                                                            ItemNoteSearch.TimeTick = DateTime.Now.Ticks;
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(ItemNoteSearch) == false)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(ItemNoteSearch);
                                                            }
                                                            if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(BookID) == false)
                                                            {
                                                                SearchControl.MyNoteSearcher.DeletedBookIDs.Add(BookID);
                                                            }

                                                            // The timer is created once, with a five-second
                                                            // interval and skjkksdjfiiiii399dsf8934sdf as its
                                                            // Tick handler. A timer that exists but is stopped
                                                            // is restarted, and a running one is left as it is.
                                                            // The entries queued above stay in
                                                            // sdfajkj324993osoo3s until something removes them,
                                                            // for example Redo matching them by ID.
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                            }
                                                            else if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled == false)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                            }

                                                            // Removes any older RedoBooks entry with this ID
                                                            // before the current instance is added, so a book
                                                            // undone more than once appears there only once.
                                                            for (int l = RedoBooks.Count - 1; l >= 0; l--)
                                                            {
                                                                if (RedoBooks[l].dsf3r3d == BookID)
                                                                {
                                                                    RedoBooks.RemoveAt(l);
                                                                }
                                                            }

                                                            // Before the book is stored for Redo,
                                                            // fghfdg54645ghfg goes false, the two counters go to
                                                            // 0 and dfgredg43534gfh453634534 is emptied. These
                                                            // are the same fields Redo resets before queuing the
                                                            // book again.
                                                            myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdf34dsfsd[M].fghfdg54645ghfg = false;
                                                            myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdf34dsfsd[M].dfgdf4534dfg7456bv43534dfg345re = 0;
                                                            myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdf34dsfsd[M].dfgt457645dfgd43 = 0;
                                                            myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdf34dsfsd[M].dfgredg43534gfh453634534.Clear();
                                                            if (RedoBooks.Contains(myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdf34dsfsd[M]) == false)
                                                            {
                                                                RedoBooks.Add(myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdf34dsfsd[M]);
                                                            }

                                                            // dgf43dfg435324fdgd is given the book ID, followed
                                                            // by dfgdsfg454fdg454 on the tab. The order matters,
                                                            // because Redo reverses it with dsgdf43543fgfd and
                                                            // the same dfgdsfg454fdg454 call.
                                                            myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].dgf43dfg435324fdgd(BookID);
                                                            myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].dfgdsfg454fdg454();

                                                            // Finds the first RightTabControl whose Tag text
                                                            // equals TabID and removes its first RightTabItem
                                                            // tagged with BookID. The item's index is saved in
                                                            // PosInt so Redo can insert the book there. If no
                                                            // item matches, PosInt keeps its previous value.
                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                for (int n = 0; n < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; n++)
                                                                {
                                                                    RightTabControl ThisTabControl = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[n];
                                                                    if (ThisTabControl != null && ThisTabControl.Tag != null && ThisTabControl.Tag.ToString() == TabID)
                                                                    {
                                                                        for (int l = 0; l < ThisTabControl.Items.Count; l++)
                                                                        {
                                                                            if (ThisTabControl.Items[l] is RightTabItem && (ThisTabControl.Items[l] as RightTabItem).Tag != null && (ThisTabControl.Items[l] as RightTabItem).Tag.ToString() == BookID)
                                                                            {
                                                                                this.PosInt = l;
                                                                                ThisTabControl.Items.RemoveAt(l);
                                                                                break;
                                                                            }
                                                                        }

                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            // Reads the tab's fdsg435hjghf56fgf and, when
                                                            // sdfgfds54fggdfgdfg454fgf is set, its page value.
                                                            // These are overwritten for each book, so the last
                                                            // book processed wins, and they can still be
                                                            // replaced by the read-back after the loops.
                                                            CurrentBookCenterID = myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].fdsg435hjghf56fgf;
                                                            if (myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdfgfds54fggdfgdfg454fgf != null)
                                                            {
                                                                CurrentCurrentPage = myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                            }

                                                            // Leaves only the book search, so the next row of
                                                            // IDList is handled in the same tab.
                                                            break;
                                                        }
                                                    }
                                                }

                                                // Stops after the first matching tab, as with the
                                                // note and library breaks below.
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

                    // After the walk, the IDs passed to dfsdfrwerwe come from the current
                    // selection in myLibs rather than from IDList. When dsfoo32ro32o90s3 or a
                    // nested field is null, the matching local keeps its earlier value. For
                    // example, NoteID and TabID stay as read from the first row, and
                    // CurrentBookCenterID stays as the last book set it.
                    LibID = myLibs.sdfsdf32343232sdf32;
                    if (myLibs.dsfoo32ro32o90s3 != null)
                    {
                        NoteID = myLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            TabID = myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                CurrentBookCenterID = myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    CurrentCurrentPage = myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }
                    // Reopens the view with the five values, stores the center ID in fgdf8567546,
                    // then calls ldfdsaovueronote and refreshes the snapshots. All of this runs
                    // only when the control set exists.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, NoteID, TabID, CurrentBookCenterID, CurrentCurrentPage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = CurrentBookCenterID;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // Any exception from clearing the search control or from the two calls on
                        // dsfwsdrfr3432 is caught and dropped, so these steps cannot stop the undo
                        // from finishing.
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
                        catch
                        {
                        }
                    }
                }

                // Runs whenever a command stack exists, even if the guard above failed. The one
                // path that skips it is the early return on a null ID or missing control set.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// Puts back every book from IDList that Undo stored in RedoBooks, in the same tab and at
        /// PosInt. It cancels the removals Undo queued, and it may pass the book to
        /// sfdsij34ijijdisfjij3432dfs again before refreshing the view.
        /// </summary>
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

                fdserwezdsfe myControl = (Application.Current.MainWindow as mainWindow).allControls;
                // Needs the same conditions as Undo, plus a control set. A failing condition skips
                // to the final call, because Redo has no early return.
                if (Application.Current.MainWindow is mainWindow && myControl != null && (Application.Current.MainWindow as mainWindow).allLibs != null && IDList.Count > 0)
                {
                    BookData.adsdsae21q323 myLibs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // As in Undo, the library, note and tab come from the first row only.
                    LibID = IDList[0][0];
                    NoteID = IDList[0][1];
                    TabID = IDList[0][2];

                    // Unlike Undo, a null ID here only skips the walk. The read-back, the refresh
                    // and the final call still run.
                    if (LibID != null && NoteID != null && TabID != null)
                    {
                        // Same library, note and tab walk as in Undo, with the same first-match
                        // breaks, flag-driven calls and current-selection updates.
                        for (int j = 0; j < myLibs.sdfer3wer.Count; j++)
                        {
                            if (myLibs.sdfer3wer[j].dsfsfsdf == LibID)
                            {
                                if (myLibs.sdfer3wer[j].sdfsdfsd == false)
                                {
                                    myLibs.sdfer3wer[j].kjfgh34fgdhhgf();
                                }

                                myLibs.sdfsdf32343232sdf32 = LibID;
                                myLibs.dsfaszxcv232dsd();

                                for (int k = 0; k < myLibs.sdfer3wer[j].sdf34e23fds.Count; k++)
                                {
                                    if (myLibs.sdfer3wer[j].sdf34e23fds[k].adfs234dfsdfd == NoteID)
                                    {
                                        if (myLibs.sdfer3wer[j].sdf34e23fds[k].hb4523dsdfds == false)
                                        {
                                            myLibs.sdfer3wer[j].sdf34e23fds[k].fghfgh443rfgrnuy56tgh();
                                        }

                                        myLibs.sdfer3wer[j].y4543dsfs3432dfd = NoteID;
                                        myLibs.sdfer3wer[j].rte4rtertre();

                                        for (int L = 0; L < myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433.Count; L++)
                                        {
                                            if (myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].fdgs4dfgdfg == TabID)
                                            {
                                                if (myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].dfgsdgdfgf == false)
                                                {
                                                    myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].dfgshgddfgd();
                                                }

                                                myLibs.sdfer3wer[j].sdf34e23fds[k].adf4ygfgh54fg = TabID;
                                                myLibs.sdfer3wer[j].sdf34e23fds[k].fhfg546hggfh5654gfg();

                                                for (int p = 0; p < IDList.Count; p++)
                                                {
                                                    BookID = IDList[p][3];

                                                    // Books are looked up in RedoBooks, not in the tab's
                                                    // list, because Undo took them out of the tab. A
                                                    // book ID that Undo never found has no entry here
                                                    // and is skipped.
                                                    for (int M = 0; M < RedoBooks.Count; M++)
                                                    {
                                                        if (RedoBooks[M].dsf3r3d == BookID)
                                                        {
                                                            // Clears any control still tagged with this book ID,
                                                            // in the same way Undo does, before the book is
                                                            // added back.
                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                for (int N = 0; N < myControl.sfsdrfsdfrerewr.Count; N++)
                                                                {
                                                                    if (myControl.sfsdrfsdfrerewr[N].Tag != null && myControl.sfsdrfsdfrerewr[N].Tag.ToString() == BookID)
                                                                    {
                                                                        for (int O = 0; O < myControl.sfsdrfsdfrerewr[N].igosooerweoowg.Count; O++)
                                                                        {
                                                                            myControl.sfsdrfsdfrerewr[N].igosooerweoowg[O].Tag = null;
                                                                            myControl.sfsdrfsdfrerewr[N].igosooerweoowg[O].Source = null;
                                                                        }

                                                                        myControl.sfsdrfsdfrerewr[N].sdfs3432dfgsdfsfd32sfds = false;
                                                                        myControl.sfsdrfsdfrerewr[N].Tag = null;
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            BookData.dfsdfderew ExistBook = RedoBooks[M];
                                                            // Removes the ID that Undo added to debddsfe, so the
                                                            // book is no longer listed there.
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(BookID) == true)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Remove(BookID);
                                                            }

                                                            // Removes every queued RemoveFileInfo with this ID,
                                                            // from the end backwards. This cancels the file,
                                                            // folder and search removals that Undo queued, as
                                                            // long as they are still in the list.
                                                            for (int l = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; l >= 0; l--)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[l].ID == ExistBook.dsf3r3d)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(l);
                                                                }
                                                            }
                                                            if (true == jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(BookID))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Remove(BookID);
                                                            }
                                                            // Reverses Undo's entry in
                                                            // MyNoteSearcher.DeletedBookIDs so the book's notes
                                                            // can appear in search again.
                                                            if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(BookID) == true)
                                                            {
                                                                SearchControl.MyNoteSearcher.DeletedBookIDs.Remove(BookID);
                                                            }

                                                            // Clears the flag that Undo set to true, then calls
                                                            // asfdsajiu32488dsfjij3i4j238udsfu32423df on the
                                                            // stored book.
                                                            ExistBook.fgfdgdfgfd = false;
                                                            ExistBook.asfdsajiu32488dsfjij3i4j238udsfu32423df();
                                                            // Runs when gfhgf5645654fghgf is set and at least
                                                            // one of fgh43486bgrd4 and fgh5776gf33 is false. If
                                                            // both flags are true, or the field is null, the
                                                            // reset and the call below are skipped and the book
                                                            // is only added back to the tab.
                                                            if ((ExistBook.gfhgf5645654fghgf != null && ExistBook.fgh43486bgrd4 == false) || (ExistBook.gfhgf5645654fghgf != null && ExistBook.fgh5776gf33 == false))
                                                            {
                                                                // Resets the same fields Undo reset, then clears any
                                                                // leftover entries and Index tasks for this book
                                                                // under the same locks. This way the call below
                                                                // starts without stale work for the book.
                                                                ExistBook.fghfdg54645ghfg = false;
                                                                ExistBook.dfgdf4534dfg7456bv43534dfg345re = 0;
                                                                ExistBook.dfgt457645dfgd43 = 0;
                                                                ExistBook.dfgredg43534gfh453634534.Clear();

                                                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                                {
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                    {
                                                                        for (int l = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; l >= 0; l--)
                                                                        {
                                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[l].dsf3r3d == BookID)
                                                                            {
                                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(l);
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                                {
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                                    {
                                                                        for (int l = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; l >= 0; l--)
                                                                        {
                                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[l].indexBook.dsf3r3d == BookID)
                                                                            {
                                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(l);
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                                {
                                                                    if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                                    {
                                                                        for (int l = mdsiowoeroriee.TaskList.Count - 1; l >= 0; l--)
                                                                        {
                                                                            if (mdsiowoeroriee.TaskList[l].IndexTaskType == IndexTask.TaskType.Index && mdsiowoeroriee.TaskList[l].BookToken != null && mdsiowoeroriee.TaskList[l].BookToken.indexBook != null && mdsiowoeroriee.TaskList[l].BookToken.indexBook.dsf3r3d == BookID)
                                                                            {
                                                                                mdsiowoeroriee.TaskList.RemoveAt(l);
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                // BookList = { ExistBook } is a collection
                                                                // initializer. It calls Add on the BookList that
                                                                // ImportFileArg already holds, so that list must
                                                                // exist once the object is constructed.
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new Tab.Right.ImportFileArg() { BookList = { ExistBook } });
                                                            }

                                                            // Adds the stored instance back into the tab's book
                                                            // list and so reverses dgf43dfg435324fdgd from Undo.
                                                            myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].dsgdf43543fgfd(ExistBook);

                                                            // M is the book's index in RedoBooks, not in IDList.
                                                            // With RedoBooks [A, B] and IDList rows naming B
                                                            // then A, only A at M = 0 sets fdsg435hjghf56fgf, so
                                                            // A becomes the tab's center book.
                                                            if (M == 0)
                                                            {
                                                                myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].fdsg435hjghf56fgf = ExistBook.dsf3r3d;
                                                            }
                                                            // Called after the book is added and the center ID
                                                            // may have changed, matching the call Undo makes
                                                            // after removing the book.
                                                            myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].dfgdsfg454fdg454();

                                                            // Inserts the book into the first RightTabControl
                                                            // tagged with TabID, at PosInt. Every restored book
                                                            // uses the same PosInt, the index of the last tab
                                                            // item that Undo removed.
                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                for (int l = 0; l < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; l++)
                                                                {
                                                                    RightTabControl ThisTabControl = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[l];
                                                                    if (ThisTabControl != null && ThisTabControl.Tag != null && ThisTabControl.Tag.ToString() == TabID)
                                                                    {
                                                                        ThisTabControl.AddNewItem(ExistBook, this.PosInt);
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            // As in Undo, these values are overwritten for each
                                                            // restored book and may be replaced by the read-back
                                                            // after the loops.
                                                            CurrentBookCenterID = myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].fdsg435hjghf56fgf;
                                                            if (myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdfgfds54fggdfgdfg454fgf != null)
                                                            {
                                                                CurrentCurrentPage = myLibs.sdfer3wer[j].sdf34e23fds[k].dfgdf43dfg433[L].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                            }

                                                            // Leaves only the RedoBooks search and moves on to
                                                            // the next row of IDList.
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

                    // Same read-back as in Undo. The view is reopened from the current selection
                    // in myLibs, and any null level keeps the earlier local value.
                    LibID = myLibs.sdfsdf32343232sdf32;
                    if (myLibs.dsfoo32ro32o90s3 != null)
                    {
                        NoteID = myLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            TabID = myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                CurrentBookCenterID = myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    CurrentCurrentPage = myLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }
                    // Same refresh as in Undo: it reopens the view, stores the center ID, calls
                    // ldfdsaovueronote and refreshes the snapshots when present.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(LibID, NoteID, TabID, CurrentBookCenterID, CurrentCurrentPage);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = CurrentBookCenterID;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // As in Undo, any exception from clearing search or from the two calls on
                        // dsfwsdrfr3432 is caught and dropped.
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
                        catch
                        {
                        }
                    }
                }

                // Runs whenever a command stack exists, after both a successful and a skipped
                // restore.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
