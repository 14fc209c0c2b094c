/*
 * Undoable command that takes a set of dfsdfderew entries out of the library and puts them back.
 * The constructor copies the entries and marks them straight away. Redo and Undo both use the
 * first entry's fgfdgdfgfddf, ghjntytyertre and ghfghfg545 keys to find one category, book and
 * file in the main window's allLibs, then handle each saved entry whose ID is in that file's
 * sdf34dsfsd list. Redo flags each live entry, queues RemoveFileInfo records and ID markers in
 * static lists on jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks, drops pending index work for it, and
 * removes its tab item while saving that item's index in Position; Undo clears the markers, may
 * queue the entry again through an ImportFileArg, and reinserts it at the saved index. Both
 * methods end by refreshing the main window's controls and calling the same two static methods, so
 * they rely on that shared static state.
 */
using SyleVia.BookData;
using SyleVia.Resources.Languages;
using SyleVia.Tab.Right;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;


namespace SyleVia.Controls
{
    /// <summary>
    /// Command item for removing books from the library.
    /// </summary>
    public class RemoveBookCommandItem : FileCommandItem
    {
        /// <summary>
        /// Entries this command acts on. The constructor fills it with a fresh list, so later adds
        /// or removes on the caller's list do not change which entries are covered, although the
        /// element objects are the caller's own. Redo replaces each element it matches with the
        /// live object found in the library. Undo reads Position from these elements and re-adds
        /// these same objects.
        /// </summary>
        List<dfsdfderew> UndoBooks = new List<dfsdfderew>();
        /// <summary>
        /// Requires a non-null lst, because lst.Count is read with no check. Construction is not
        /// passive: it marks entries and removes their snapshots right away, before any call to
        /// Redo. Only the IDs collected here reach RemoveSnapshot. An empty lst leaves UndoBooks
        /// empty, and both Redo and Undo then skip all their library work.
        /// </summary>
        public RemoveBookCommandItem(FileCommandStack commandStack, List<dfsdfderew> lst)
            : base(commandStack)
        {
            UndoBooks = new List<dfsdfderew>(lst);
            RedoHint = Strings.RedoFileRemove;
            UndoHint = Strings.UndoFileRemove;
            // Gathers each distinct dsf3r3d value once. For example, three entries with IDs a, a
            // and b give the list [a, b], and RemoveSnapshot receives that list.
            List<string> tmplibid = new List<string>();
            for (int i = 0; i < lst.Count; i++)
            {
                if(!tmplibid.Contains(lst[i].dsf3r3d))
                    tmplibid.Add(lst[i].dsf3r3d);
                if (lst.Count > 0)
                {
                    if (lst[i].dsf3r3d != null)
                    {

                        // sdfsdjij3i4jjdfs is a shared list of IDs that are already marked.
                        // Checking it first means an entry whose ID is already present is not
                        // processed again. With two entries that share one ID, only the first gets
                        // the two method calls and the fgfdgdfgfd flag; the second is skipped
                        // because its ID was added by then.
                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(lst[i].dsf3r3d))
                        {
                            // Per-entry marking: sadfji39o249290jiksdjfju9sduij3i2j4ijdisf is
                            // called, then fgfdgdfgfd is set true, then
                            // jkdfppo3por3kjldfksdf00342jdf00203 is called. Redo repeats this
                            // pattern on the live object. Undo clears fgfdgdfgfd and removes the
                            // ID from the shared list.
                            lst[i].sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                            lst[i].fgfdgdfgfd = true;
                            lst[i].jkdfppo3por3kjldfksdf00342jdf00203();
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Add(lst[i].dsf3r3d);
                        }
                    }
                }
            }
            // RemoveSnapshot is called only when at least one ID was collected and the main window
            // has a snapshot holder. It receives the deduplicated ID list built above.
            if (tmplibid.Count > 0 &&  (Application.Current.MainWindow as mainWindow).mySnapShots != null)
            {
                (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(tmplibid);
            }
        }
        /// <summary>
        /// Tab index of the last item that Redo removed; each match in Redo overwrites it. Undo
        /// clamps this value to the item range of allControls.dsfssdf34r23423 and selects that
        /// index there. It is a single value shared by all entries of the command, unlike the
        /// Position kept on each entry.
        /// </summary>
        public int PosInt = 0;
        /// <summary>
        /// Always returns false, so this command never takes newitem into itself, whatever kind of
        /// item newitem is.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            
            return false;
        }
        /// <summary>
        /// Does nothing without a command stack. Otherwise it resolves the category, book and file
        /// named by the first saved entry and processes every saved entry found in that file, from
        /// the last to the first. It then refreshes the main window controls and calls the two
        /// static finishing methods. If a key or allControls is null, it returns early, before the
        /// finishing calls.
        /// </summary>
        public override void Redo()
        {

            if (_commandStack != null)
            {
                // These locals carry results out of the nested search into the refresh call. If no
                // saved entry is matched, tmpbk stays null and itag stays 0, and dfsdfrwerwe still
                // receives them.
                string undoctg = null;
                string undobk = null;
                string undofile = null;
                string tmpbk = null;
                int itag = 0;
                if ((Application.Current.MainWindow as mainWindow) != null)
                {
                    if ((Application.Current.MainWindow as mainWindow).allLibs != null)
                    {
                        if (UndoBooks.Count > 0)
                        {
                            adsdsae21q323 Lib = (Application.Current.MainWindow as mainWindow).allLibs;
                            // Only UndoBooks[0] supplies the location keys, so the search covers a
                            // single category, book and file. A saved entry whose ID is not in
                            // that file's sdf34dsfsd list gets no Redo work: its position, flags
                            // and queue records stay unchanged.
                            undoctg = UndoBooks[0].fgfdgdfgfddf;
                            undobk = UndoBooks[0].ghjntytyertre;
                            undofile = UndoBooks[0].ghfghfg545;
                            fdserwezdsfe controls = (Application.Current.MainWindow as mainWindow).allControls;
                            // This return leaves the whole method, so the two static calls at its
                            // end are skipped too. A null key therefore means Redo changes nothing
                            // at all.
                            if (undoctg == null || undobk == null || undofile == null || controls == null)
                                return;

                            // Unlike the constructor, this list is not deduplicated: entries a, a,
                            // b give [a, a, b] to RemoveSnapshot.
                            List<string> tmplibid = new List<string>();
                            for (int i = 0; i < UndoBooks.Count; i++)
                            {
                                tmplibid.Add(UndoBooks[i].dsf3r3d);
                            }
                            if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(tmplibid);
                            }


                            if (undoctg != null && undobk != null && undofile != null)
                            {
                                // Descends category, then book, then file, each matched by string
                                // equality with one saved key. At each level the code first calls
                                // an entry method when a flag is false (sdfsdfsd, hb4523dsdfds,
                                // dfgsdgdfgf). It then records the matched key on the parent
                                // (sdfsdf32343232sdf32, y4543dsfs3432dfd, adf4ygfgh54fg) and calls
                                // the parent's method. Undo runs the same descent with the same
                                // calls in the same order.
                                for (int i = 0; i < Lib.sdfer3wer.Count; i++)
                                {
                                    if (Lib.sdfer3wer[i].dsfsfsdf == undoctg)
                                    {
                                        if (!Lib.sdfer3wer[i].sdfsdfsd)
                                        {
                                            Lib.sdfer3wer[i].kjfgh34fgdhhgf();
                                        }
                                        Lib.sdfsdf32343232sdf32 = undoctg;
                                        Lib.dsfaszxcv232dsd();
                                        for (int j = 0; j < Lib.sdfer3wer[i].sdf34e23fds.Count; j++)
                                        {
                                            if (Lib.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == undobk)
                                            {
                                                if (!Lib.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                                {
                                                    Lib.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                                }
                                                Lib.sdfer3wer[i].y4543dsfs3432dfd = undobk;
                                                Lib.sdfer3wer[i].rte4rtertre();
                                                for (int bookll = 0; bookll < Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; bookll++)
                                                {
                                                    if (Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].fdgs4dfgdfg == undofile)
                                                    {
                                                        if (!Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].dfgsdgdfgf)
                                                        {
                                                            Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].dfgshgddfgd();
                                                        }
                                                        Lib.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = undofile;
                                                        Lib.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                        // Walks UndoBooks from the last entry down so that
                                                        // UndoBooks[k] can be overwritten with the live
                                                        // library object at line 176 while the loop runs.
                                                        // Undo walks the other way, so each saved position
                                                        // is valid again when its book goes back.
                                                        for (int k = UndoBooks.Count - 1; k >= 0; k--)
                                                        {
                                                            // The ID is read before UndoBooks[k] may be replaced
                                                            // below. Matching is by ID, not by object identity,
                                                            // so the caller's copies still match live library
                                                            // objects.
                                                            string tmpID = UndoBooks[k].dsf3r3d;

                                                            // Linear search of the file's entries. After the
                                                            // first entry with tmpID is handled, the break at
                                                            // the end of this block leaves the loop, so a second
                                                            // entry with the same ID in this file is not
                                                            // touched.
                                                            for (int l = 0; l < Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd.Count; l++)
                                                            {
                                                                if (Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd[l].dsf3r3d == tmpID)
                                                                {
                                                                    
                                                                    // Same marking as the constructor, done on the live
                                                                    // object: the flag is set, then the method is
                                                                    // called.
                                                                    Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd[l].fgfdgdfgfd = true;
                                                                    Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd[l].sadfji39o249290jiksdjfju9sduij3i2j4ijdisf();
                                                                    

                                                                    // The ID goes into the shared marked list only if
                                                                    // absent. Undo removes it, so an undo/redo cycle
                                                                    // keeps at most one copy that this method added.
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs != null)
                                                                    {
                                                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(tmpID))
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Add(tmpID);
                                                                    }

                                                                    

                                                                    if (Application.Current.MainWindow as mainWindow != null)
                                                                        if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                                                        {
                                                                            // Clears the first control in sfsdrfsdfrerewr whose
                                                                            // Tag text equals the ID. Each of its igosooerweoowg
                                                                            // items loses Tag and Source, its
                                                                            // sdfs3432dfgsdfsfd32sfds flag becomes false, and
                                                                            // its own Tag becomes null so it no longer matches
                                                                            // this ID. Undo runs the identical block.
                                                                            for (int hiHL = 0; hiHL < controls.sfsdrfsdfrerewr.Count; hiHL++)
                                                                            {
                                                                                if (controls.sfsdrfsdfrerewr[hiHL].Tag != null)
                                                                                {
                                                                                    if (controls.sfsdrfsdfrerewr[hiHL].Tag.ToString() == tmpID)
                                                                                    {
                                                                                        for (int hiHLj = 0; hiHLj < controls.sfsdrfsdfrerewr[hiHL].igosooerweoowg.Count; hiHLj++)
                                                                                        {
                                                                                            controls.sfsdrfsdfrerewr[hiHL].igosooerweoowg[hiHLj].Tag = null;
                                                                                            controls.sfsdrfsdfrerewr[hiHL].igosooerweoowg[hiHLj].Source = null;
                                                                                        }
                                                                                        controls.sfsdrfsdfrerewr[hiHL].sdfs3432dfgsdfsfd32sfds = false;
                                                                                        controls.sfsdrfsdfrerewr[hiHL].Tag = null;
                                                                                        break;
                                                                                    }
                                                                                }
                                                                            }

                                                                        }
                                                                    // removeInfo is the object held in the library list.
                                                                    // It may be a different instance from the one the
                                                                    // caller passed in.
                                                                    dfsdfderew removeInfo = Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd[l];

                                                                    removeInfo.fghfdg54645ghfg = false;

                                                                    removeInfo.jkdfppo3por3kjldfksdf00342jdf00203();

                                                                    // After this, UndoBooks[k] and removeInfo are the
                                                                    // same object. The Position written through
                                                                    // UndoBooks[k] further down therefore lands on the
                                                                    // instance that Undo reinserts.
                                                                    UndoBooks[k] = removeInfo;
                                                                    // Every queued record for this ID is dropped before
                                                                    // new ones are added. A repeated Redo then rebuilds
                                                                    // the set for the ID and does not pile records up.
                                                                    // The loop walks backward so RemoveAt does not shift
                                                                    // entries that are still to be checked.
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s != null)
                                                                    {
                                                                        for (int idx = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; idx >= 0; idx--)
                                                                        {
                                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[idx].ID == tmpID)
                                                                            {
                                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(idx);
                                                                            }
                                                                        }
                                                                    }

                                                                    // First path: the mcmnjernj3948dfjisjdkjj3s3d root,
                                                                    // then the entry's kyuhj5efdrkj43234df23,
                                                                    // jkhjhk54x45342543fdg3nyhj and jkhjg43543s435u6fhrf
                                                                    // fields, then gfhgf5645654fghgf. With root R,
                                                                    // segments a, b, c and name n, it becomes R\a\b\c\n
                                                                    // on Windows. Path.Combine throws
                                                                    // ArgumentNullException if any of these segments is
                                                                    // null.
                                                                    string path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                                    path = System.IO.Path.Combine(path, removeInfo.kyuhj5efdrkj43234df23);
                                                                    path = System.IO.Path.Combine(path, removeInfo.jkhjhk54x45342543fdg3nyhj);
                                                                    path = System.IO.Path.Combine(path, removeInfo.jkhjg43543s435u6fhrf);
                                                                    // The File record for this path is queued only when
                                                                    // gfhgf5645654fghgf is set. The .xml record, the
                                                                    // directory record and the two search records below
                                                                    // are queued either way.
                                                                    if (removeInfo.gfhgf5645654fghgf != null)
                                                                    {
                                                                        path = System.IO.Path.Combine(path, removeInfo.gfhgf5645654fghgf);

                                                                        // Each record carries the full path, the ID, a type
                                                                        // and the current DateTime ticks. The Contains check
                                                                        // relies on how RemoveFileInfo defines equality.
                                                                        // Undo removes records by ID alone, so the ticks do
                                                                        // not matter there.
                                                                        RemoveFileInfo removeinfo = new RemoveFileInfo();
                                                                        removeinfo.filename = path;
                                                                        removeinfo.ID = tmpID;
                                                                        removeinfo.fileType = RemoveFileInfo.RemoveFileType.File;
                                                                        removeinfo.TimeTick = DateTime.Now.Ticks;

                                                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo))
                                                                        {
                                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo);
                                                                        }
                                                                    }

                                                                    // Second path is built under the
                                                                    // asdfsajk3jkjisjdfij3jkjskdfs root with the same
                                                                    // three folder segments, ending in the ID plus
                                                                    // ".xml". For ID x1 and segments a, b, c under root
                                                                    // S, it becomes S\a\b\c\x1.xml.
                                                                    path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                                    path = System.IO.Path.Combine(path, removeInfo.kyuhj5efdrkj43234df23);
                                                                    path = System.IO.Path.Combine(path, removeInfo.jkhjhk54x45342543fdg3nyhj);
                                                                    path = System.IO.Path.Combine(path, removeInfo.jkhjg43543s435u6fhrf);
                                                                    path = System.IO.Path.Combine(path, removeInfo.dsf3r3d + ".xml");

                                                                    RemoveFileInfo removeinfo1 = new RemoveFileInfo();
                                                                    removeinfo1.filename = path;
                                                                    removeinfo1.ID = tmpID;
                                                                    removeinfo1.fileType = RemoveFileInfo.RemoveFileType.File;
                                                                    removeinfo1.TimeTick = DateTime.Now.Ticks;

                                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo1))
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo1);
                                                                    }

                                                                    // Third record: the same folder under
                                                                    // asdfsajk3jkjisjdfij3jkjskdfs, ending in a segment
                                                                    // named by the bare ID (S\a\b\c\x1 in the example
                                                                    // above). It is typed Directory, not File.
                                                                    path = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                                    path = System.IO.Path.Combine(path, removeInfo.kyuhj5efdrkj43234df23);
                                                                    path = System.IO.Path.Combine(path, removeInfo.jkhjhk54x45342543fdg3nyhj);
                                                                    path = System.IO.Path.Combine(path, removeInfo.jkhjg43543s435u6fhrf);
                                                                    path = System.IO.Path.Combine(path, removeInfo.dsf3r3d);

                                                                    RemoveFileInfo removeinfo2 = new RemoveFileInfo();
                                                                    removeinfo2.filename = path;
                                                                    removeinfo2.ID = tmpID;
                                                                    removeinfo2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                                    removeinfo2.TimeTick = DateTime.Now.Ticks;

                                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo2))
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo2);
                                                                    }

                                                                    // SearchBook record with no file name; only its ID
                                                                    // and type carry meaning. Undo's removal by ID also
                                                                    // clears it.
                                                                    RemoveFileInfo removeinfo5 = new RemoveFileInfo();
                                                                    removeinfo5.filename = null;
                                                                    removeinfo5.ID = tmpID;
                                                                    removeinfo5.fileType = RemoveFileInfo.RemoveFileType.SearchBook;
                                                                    removeinfo5.TimeTick = DateTime.Now.Ticks;

                                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo5))
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo5);
                                                                    }

                                                                    
                                                                    // The ID is added to asdfjiskjk3ijsdfs.debddsfe only
                                                                    // if absent. Undo removes it again.
                                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(tmpID))
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Add(tmpID);
                                                                    }

                                                                    // SearchNoteBook record, paired with adding the ID
                                                                    // to MyNoteSearcher.DeletedBookIDs below. Undo
                                                                    // reverses both.
                                                                    RemoveFileInfo removeinfo6 = new RemoveFileInfo();
                                                                    removeinfo6.filename = null;
                                                                    removeinfo6.ID = tmpID;
                                                                    removeinfo6.fileType = RemoveFileInfo.RemoveFileType.SearchNoteBook;
                                                                    removeinfo6.TimeTick = DateTime.Now.Ticks;

                                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeinfo6))
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeinfo6);
                                                                    }

                                                                    if (!SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(tmpID))
                                                                    {
                                                                        SearchControl.MyNoteSearcher.DeletedBookIDs.Add(tmpID);
                                                                    }



                                                                    // The shared timer is created once, with a 5-second
                                                                    // interval and skjkksdjfiiiii399dsf8934sdf as its
                                                                    // Tick handler. Later Redo calls restart it only if
                                                                    // it has been disabled. A timer that is already
                                                                    // running is left as it is, so the handler is not
                                                                    // attached a second time.
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                                    }
                                                                    else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                                    }


                                                                    // After the records are queued, the method is called
                                                                    // again and the entry's state is reset:
                                                                    // fghfdg54645ghfg false, both counters 0, and
                                                                    // dfgredg43534gfh453634534 emptied. Undo applies the
                                                                    // same reset before it queues an import.
                                                                    Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd[l].jkdfppo3por3kjldfksdf00342jdf00203();

                                                                    Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd[l].fghfdg54645ghfg = false;
                                                                    Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd[l].dfgdf4534dfg7456bv43534dfg345re = 0;
                                                                    Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd[l].dfgt457645dfgd43 = 0;
                                                                    Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdf34dsfsd[l].dfgredg43534gfh453634534.Clear();

                                                                    // The ID is passed to the file object's
                                                                    // dgf43dfg435324fdgd, then dfgdsfg454fdg454 is
                                                                    // called. Undo pairs dsgdf43543fgfd(removeInfo) with
                                                                    // the same dfgdsfg454fdg454 call.
                                                                    Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].dgf43dfg435324fdgd(tmpID);
                                                                    Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].dfgdsfg454fdg454();


                                                                    if (Application.Current.MainWindow as mainWindow != null)
                                                                        if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                                                        {
                                                                            // Only the first RightTabControl whose Tag text
                                                                            // equals the file key is searched; the outer break
                                                                            // runs even when no item in it matched. Inside it,
                                                                            // the first RightTabItem whose Tag equals the ID is
                                                                            // removed, and its index is saved both in PosInt and
                                                                            // in the entry's Position. For example, with items
                                                                            // [A, B, C], removing B saves 1, and Undo later
                                                                            // inserts B back at index 1.
                                                                            for (int kI = 0; kI < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; kI++)
                                                                            {
                                                                                RightTabControl wX = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[kI];
                                                                                if (wX != null)
                                                                                {
                                                                                    if (wX.Tag != null)
                                                                                    {
                                                                                        if (wX.Tag.ToString() == undofile)
                                                                                        {

                                                                                            for (int kk = 0; kk < wX.Items.Count; kk++)
                                                                                            {
                                                                                                if (wX.Items[kk] is RightTabItem)
                                                                                                {
                                                                                                    if ((wX.Items[kk] as RightTabItem).Tag != null)
                                                                                                    {
                                                                                                        if ((wX.Items[kk] as RightTabItem).Tag.ToString() == tmpID)
                                                                                                        {
                                                                                                            PosInt = kk;
                                                                                                            UndoBooks[k].Position = kk;
                                                                                                            // IsWorkingOnData is true only while this single
                                                                                                            // RemoveAt runs and is set back to false right after
                                                                                                            // it.
                                                                                                            wX.IsWorkingOnData = true;
                                                                                                            wX.Items.RemoveAt(kk);
                                                                                                            wX.IsWorkingOnData = false;
                                                                                                            break;
                                                                                                        }
                                                                                                    }
                                                                                                }


                                                                                            }
                                                                                            break;

                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }


                                                                    // Under AddOrRemoveTaskLock, each Index-type task in
                                                                    // TaskList whose BookToken.indexBook has this ID is
                                                                    // dropped. Tasks of other types, and tasks with a
                                                                    // null token or book, stay. The loop walks backward
                                                                    // so indices stay valid after each RemoveAt.
                                                                    lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                                    {
                                                                        if (mdsiowoeroriee.TaskList != null)
                                                                        {
                                                                            if (mdsiowoeroriee.TaskList.Count > 0)
                                                                            {
                                                                                for (int i55 = mdsiowoeroriee.TaskList.Count - 1; i55 >= 0; i55--)
                                                                                {
                                                                                    if (mdsiowoeroriee.TaskList[i55].IndexTaskType == IndexTask.TaskType.Index)
                                                                                    {
                                                                                        if (mdsiowoeroriee.TaskList[i55].BookToken != null)
                                                                                        {
                                                                                            if (mdsiowoeroriee.TaskList[i55].BookToken.indexBook != null)
                                                                                            {
                                                                                                if (mdsiowoeroriee.TaskList[i55].BookToken.indexBook.dsf3r3d == tmpID)
                                                                                                {
                                                                                                    mdsiowoeroriee.TaskList.RemoveAt(i55);
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }

                                                                    }

                                                                    // Under its own lock, every entry of
                                                                    // sdfasjij3i4jijsdikfjij34wsdfd with this ID is
                                                                    // dropped, again walking backward. Undo clears the
                                                                    // same list only when it queues a new import.
                                                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                        {
                                                                            for (int idx = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; idx >= 0; idx--)
                                                                            {
                                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[idx].dsf3r3d == tmpID)
                                                                                {
                                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(idx);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    // Under a separate lock, every entry of
                                                                    // sdfjj3ijijskdfjikji3j4isfjkj343dfd whose indexBook
                                                                    // has this ID is dropped. The three queues use three
                                                                    // different lock objects, so each one is cleared on
                                                                    // its own and not all at once.
                                                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                                        {
                                                                            for (int idx = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; idx >= 0; idx--)
                                                                            {
                                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[idx].indexBook.dsf3r3d == tmpID)
                                                                                {
                                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(idx);
                                                                                }
                                                                            }
                                                                        }
                                                                    }



                                                                    // tmpbk takes the file's fdsg435hjghf56fgf as it is
                                                                    // after the removal. itag comes from
                                                                    // sdfgfds54fggdfgdfg454fgf when that object is set.
                                                                    // When it is null, the break keeps itag at its
                                                                    // earlier value: 0, or the value from a previous k.
                                                                    // Both breaks leave only the inner search, so the
                                                                    // next k is still processed.
                                                                    tmpbk = Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].fdsg435hjghf56fgf;
                                                                    if (Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdfgfds54fggdfgdfg454fgf == null)
                                                                        break;
                                                                    itag = Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                                    break;
                                                                }
                                                            }

                                                        }
                                                        // The breaks here and on the next two levels stop
                                                        // after the first file, book and category whose keys
                                                        // match. Duplicate names further down each list are
                                                        // never reached.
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
                            // Refreshes the shared controls with the resolved keys. If no entry
                            // was matched, the call receives tmpbk null and itag 0. It then
                            // updates fgdf8567546, the note control, the snapshots and the search
                            // UI.
                            if (Application.Current.MainWindow as mainWindow != null)
                                if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(undoctg, undobk, undofile, tmpbk, itag);
                                    (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = tmpbk;
                                    if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                                    {
                                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                                    }
                                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                                    {
                                        (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                                    }
                                    // Any exception from clearing the search control, or from the
                                    // two dsfwsdrfr3432 calls, is discarded. The refresh and the
                                    // static calls that follow still run.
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
                                    catch { }
                                }


                        }
                    }
                }

                // These two static calls run whenever a command stack exists, even when the main
                // window checks above failed. Only the early return on a null key skips them. Undo
                // ends with the same pair.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjjkj348u98usdfiji34dfds();
            }
        }
        /// <summary>
        /// Reverses Redo. It resolves the same category, book and file from UndoBooks[0], and for
        /// each saved entry, from first to last, it clears the markers Redo set, may queue the
        /// entry for import again, and reinserts it in the file and in the matching tab control at
        /// its saved Position. After the refresh it selects the clamped PosInt in dsfssdf34r23423.
        /// If the keys or controls are missing, it skips straight to the two static calls.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                // tmpbkk ends up holding the ID of the last restored entry and is passed to
                // dfsdfrwerwe. It stays null when nothing is restored.
                string tmpctg = null;
                string tmpbk = null;
                string tmpfile = null;
                string tmpbkk = null;
                int itag = 0;
                fdserwezdsfe controls = (Application.Current.MainWindow as mainWindow).allControls;


                if ((Application.Current.MainWindow as mainWindow) != null)
                    if (controls != null)
                        if ((Application.Current.MainWindow as mainWindow).allLibs != null)
                            if (UndoBooks.Count > 0)
                            {
                                adsdsae21q323 Lib = (Application.Current.MainWindow as mainWindow).allLibs;
                                tmpctg = UndoBooks[0].fgfdgdfgfddf;
                                tmpbk = UndoBooks[0].ghjntytyertre;
                                tmpfile = UndoBooks[0].ghfghfg545;
                                if (tmpctg != null && tmpbk != null && tmpfile != null)
                                {
                                    // ReinstallSnapshot gets every saved ID in UndoBooks order,
                                    // duplicates included, mirroring RemoveSnapshot in Redo.
                                    List<string> tmplibid = new List<string>();
                                    for (int i = 0; i < UndoBooks.Count; i++)
                                    {
                                        tmplibid.Add(UndoBooks[i].dsf3r3d);
                                    }
                                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                                    {
                                        (Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(tmplibid);
                                    }

                                    // Same category, book and file descent as Redo, with the same
                                    // flag checks, key assignments and method calls, so both
                                    // methods leave the same library selection behind.
                                    for (int i = 0; i < Lib.sdfer3wer.Count; i++)
                                    {
                                        if (Lib.sdfer3wer[i].dsfsfsdf == tmpctg)
                                        {
                                            if (!Lib.sdfer3wer[i].sdfsdfsd)
                                            {
                                                Lib.sdfer3wer[i].kjfgh34fgdhhgf();
                                            }
                                            Lib.sdfsdf32343232sdf32 = tmpctg;
                                            Lib.dsfaszxcv232dsd();

                                            for (int j = 0; j < Lib.sdfer3wer[i].sdf34e23fds.Count; j++)
                                            {
                                                if (Lib.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == tmpbk)
                                                {
                                                    if (!Lib.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                                    {
                                                        Lib.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                                    }
                                                    Lib.sdfer3wer[i].y4543dsfs3432dfd = tmpbk;
                                                    Lib.sdfer3wer[i].rte4rtertre();
                                                    for (int bookll = 0; bookll < Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; bookll++)
                                                    {
                                                        if (Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].fdgs4dfgdfg == tmpfile)
                                                        {
                                                            if (!Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].dfgsdgdfgf)
                                                            {
                                                                Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].dfgshgddfgd();
                                                            }
                                                            Lib.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = tmpfile;
                                                            Lib.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();



                                                            for (int k = 0; k < UndoBooks.Count; k++)
                                                            {
                                                                // inx starts as the Position saved by Redo on this
                                                                // object. If Redo never ran, it is whatever Position
                                                                // the caller's object already had. It is clamped
                                                                // before use further down.
                                                                string tmpID = UndoBooks[k].dsf3r3d;
                                                                int inx = UndoBooks[k].Position;

                                                                if (Application.Current.MainWindow as mainWindow != null)
                                                                    if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                                                    {
                                                                        // Same clearing of the control in sfsdrfsdfrerewr
                                                                        // tagged with this ID as in Redo.
                                                                        for (int hiHL = 0; hiHL < controls.sfsdrfsdfrerewr.Count; hiHL++)
                                                                        {
                                                                            if (controls.sfsdrfsdfrerewr[hiHL].Tag != null)
                                                                            {
                                                                                if (controls.sfsdrfsdfrerewr[hiHL].Tag.ToString() == tmpID)
                                                                                {
                                                                                    for (int hiHLj = 0; hiHLj < controls.sfsdrfsdfrerewr[hiHL].igosooerweoowg.Count; hiHLj++)
                                                                                    {
                                                                                        controls.sfsdrfsdfrerewr[hiHL].igosooerweoowg[hiHLj].Tag = null;
                                                                                        controls.sfsdrfsdfrerewr[hiHL].igosooerweoowg[hiHLj].Source = null;
                                                                                    }
                                                                                    controls.sfsdrfsdfrerewr[hiHL].sdfs3432dfgsdfsfd32sfds = false;
                                                                                    controls.sfsdrfsdfrerewr[hiHL].Tag = null;
                                                                                    break;
                                                                                }
                                                                            }
                                                                        }

                                                                    }
                                                                // UndoBooks[k] is used directly, not looked up in
                                                                // the file's list, because the entry is being added
                                                                // back.
                                                                dfsdfderew removeInfo = UndoBooks[k];


                                                                // Reverses the marking: the ID leaves the shared
                                                                // marked list and fgfdgdfgfd becomes false. Without
                                                                // this, a later constructor or Redo would treat the
                                                                // ID as already marked.
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Contains(tmpID))
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfsdjij3i4jjdfs.Remove(tmpID);

                                                                removeInfo.fgfdgdfgfd = false;





                                                                // Every queued record for this ID is dropped,
                                                                // whatever its type: the three path records and the
                                                                // SearchBook and SearchNoteBook records that Redo
                                                                // added.
                                                                for (int idx = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; idx >= 0; idx--)
                                                                {
                                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[idx].ID == removeInfo.dsf3r3d)
                                                                    {
                                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(idx);
                                                                    }
                                                                }



                                                                // Both lists of deleted IDs are cleared of this ID,
                                                                // undoing what Redo added.
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Contains(tmpID))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.debddsfe.Remove(tmpID);
                                                                }

                                                                if (SearchControl.MyNoteSearcher.DeletedBookIDs.Contains(tmpID))
                                                                {
                                                                    SearchControl.MyNoteSearcher.DeletedBookIDs.Remove(tmpID);
                                                                }


                                                                // && binds tighter than ||, so this reads:
                                                                // gfhgf5645654fghgf is set, and fgh43486bgrd4 or
                                                                // fgh5776gf33 is false. For example, name set with
                                                                // flags true and false enters; name set with both
                                                                // flags true skips; a null name always skips.
                                                                if (removeInfo.gfhgf5645654fghgf != null &&
                                                                    !removeInfo.fgh43486bgrd4 ||
                                                                    removeInfo.gfhgf5645654fghgf != null && !removeInfo.fgh5776gf33)
                                                                {

                                                                    // Before the import is queued, this ID's pending
                                                                    // entries are cleared from the same three queues
                                                                    // Redo cleans, each under its own lock. This keeps
                                                                    // only the new request for the ID.
                                                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                                        {
                                                                            for (int idx = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; idx >= 0; idx--)
                                                                            {
                                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[idx].indexBook.dsf3r3d == tmpID)
                                                                                {
                                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(idx);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                                    {
                                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                                        {
                                                                            for (int idx = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; idx >= 0; idx--)
                                                                            {
                                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[idx].dsf3r3d == tmpID)
                                                                                {
                                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(idx);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                    lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                                    {
                                                                        if (mdsiowoeroriee.TaskList != null)
                                                                        {
                                                                            if (mdsiowoeroriee.TaskList.Count > 0)
                                                                            {
                                                                                for (int i55 = mdsiowoeroriee.TaskList.Count - 1; i55 >= 0; i55--)
                                                                                {
                                                                                    if (mdsiowoeroriee.TaskList[i55].IndexTaskType == IndexTask.TaskType.Index)
                                                                                    {
                                                                                        if (mdsiowoeroriee.TaskList[i55].BookToken != null)
                                                                                        {
                                                                                            if (mdsiowoeroriee.TaskList[i55].BookToken.indexBook != null)
                                                                                            {
                                                                                                if (mdsiowoeroriee.TaskList[i55].BookToken.indexBook.dsf3r3d == tmpID)
                                                                                                {
                                                                                                    mdsiowoeroriee.TaskList.RemoveAt(i55);
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }

                                                                    }
                                                                    // The same reset Redo performs. Then the entry is
                                                                    // passed to sfdsij34ijijdisfjij3432dfs. BookList = {
                                                                    // removeInfo } is a collection initializer that adds
                                                                    // to the BookList the new ImportFileArg already
                                                                    // holds; it does not assign a new list.
                                                                    removeInfo.fghfdg54645ghfg = false;
                                                                    removeInfo.dfgdf4534dfg7456bv43534dfg345re = 0;
                                                                    removeInfo.dfgt457645dfgd43 = 0;
                                                                    removeInfo.dfgredg43534gfh453634534.Clear();
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfdsij34ijijdisfjij3432dfs(new ImportFileArg() { BookList = { removeInfo } });
                                                                }
                                                                // The entry goes back into the file object through
                                                                // dsgdf43543fgfd, the counterpart of Redo's
                                                                // dgf43dfg435324fdgd. Its own
                                                                // asfdsajiu32488dsfjij3i4j238udsfu32423df runs next,
                                                                // and the file's dfgdsfg454fdg454 is called after
                                                                // that.
                                                                Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].dsgdf43543fgfd(removeInfo);
                                                                removeInfo.asfdsajiu32488dsfjij3i4j238udsfu32423df();

                                                                Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].dfgdsfg454fdg454();
                                                                if (Application.Current.MainWindow as mainWindow != null)
                                                                    if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                                                    {
                                                                        // Only the first RightTabControl tagged with the
                                                                        // file key gets the item back, and the loop stops
                                                                        // there.
                                                                        for (int kI = 0; kI < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; kI++)
                                                                        {
                                                                            RightTabControl wX = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[kI];
                                                                            if (wX != null)
                                                                            {
                                                                                if (wX.Tag != null)
                                                                                {
                                                                                    if (wX.Tag.ToString() == tmpfile)
                                                                                    {
                                                                                        // Clamps the saved index into [0, Count], because
                                                                                        // the tab may have changed since Redo. Position 5 in
                                                                                        // a tab of 3 items becomes 3, which appends the
                                                                                        // item; a negative value becomes 0.
                                                                                        inx = Math.Max(0, Math.Min(inx, wX.Items.Count));
                                                                                        wX.IsWorkingOnData = true;
                                                                                        wX.AddNewItem(removeInfo, inx);
                                                                                        wX.IsWorkingOnData = false;

                                                                                        break;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }



                                                                // The file's fdsg435hjghf56fgf is set to each
                                                                // restored ID in turn, so the last entry wins;
                                                                // tmpbkk follows it. itag changes only when
                                                                // sdfgfds54fggdfgdfg454fgf is set, and otherwise
                                                                // keeps its earlier value.
                                                                Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].fdsg435hjghf56fgf = tmpID;
                                                                tmpbkk = tmpID;
                                                                if (Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdfgfds54fggdfgdfg454fgf != null)
                                                                    itag = Lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[bookll].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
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
                                // Same refresh as Redo, but with the restored keys and tmpbkk.
                                // Exceptions from the search and note popup calls are again
                                // discarded.
                                if ((Application.Current.MainWindow as mainWindow) != null)
                                    if (controls != null)
                                    {
                                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(tmpctg, tmpbk, tmpfile, tmpbkk, itag);
                                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = tmpbkk;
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
                                        catch { }
                                        // Clamps PosInt into the item range of dsfssdf34r23423
                                        // before selecting it. PosInt 4 with 3 items gives 2. With
                                        // no items, Max gives at least 0 and Min with Count - 1 =
                                        // -1 gives -1, which means no selection for a WPF
                                        // selector.
                                        PosInt = Math.Min(Math.Max(0, PosInt), (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.Items.Count - 1);
                                        (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.SelectedIndex = PosInt;
                                    }
                            }

                // Ends with the same two static calls as Redo. Like there, they run whenever a
                // command stack exists, whether or not any entry was restored.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();

                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjjkj348u98usdfiji34dfds();
            }
        }
    }
}
