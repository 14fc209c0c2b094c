/*
 * Undoes and redoes the adding of a batch of dsfgsedfsdfds343 items to one book and one spec of
 * the library held by the main window, with each item keyed by its fdgs4dfgdfg string. Undo and
 * Redo both find the book and spec named by the first batch entry, prepare them when their flags
 * are false, make them current, and then walk the batch from its last entry to its first. Undo
 * sets each item's dfg4354gdfgfd flag, adds its id to the deleted-id lists, drops pending index
 * work for it, queues RemoveFileInfo entries for its folders and xml file, and removes its tab,
 * recording the tab's index in PosInt. Redo reverses these marks, clears those queued entries,
 * adds the stored item back through fdghfd56455445gfh54 and reinserts its tab at PosInt. Both
 * finish by passing the resulting current book, spec, sub, path and position to allControls,
 * refreshing the dependent views and calling sfajk3j249ifsokk3jkd9fisfs.
 */
using SyleVia.BookData;
using SyleVia.Interface.Tab;
using SyleVia.Resources.Languages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace SyleVia.Controls
{
    /// <summary>
    /// One undo stack entry for the whole batch; because Merge returns false, each batch stays its
    /// own entry and is undone and redone as a unit.
    /// </summary>
    public class ImportSubCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Tab index written by Undo each time it removes an item's tab and read by Redo for every
        /// reinsertion; one value is shared by the whole batch, so after Undo it holds the index of
        /// the last tab removed, which is entry 0's when that tab was found. With entries A, B, C
        /// whose tabs sat at 2, 3, 4, Undo removes C, B, A in that order and ends with PosInt 2,
        /// and Redo then passes 2 for C, B and A in turn.
        /// </summary>
        public int PosInt = 0;
        /// <summary>
        /// The batch this command works on; Undo swaps each entry for the matching instance it
        /// finds in the spec's list, so Redo re-adds those same objects.
        /// </summary>
        private List<dsfgsedfsdfds343> UndoSubCats = new List<dsfgsedfsdfds343>(); 


        /// <summary>
        /// Takes a shallow copy of lst, so later adds or removals on the caller's list do not
        /// change the batch, while the item objects themselves stay shared.
        /// </summary>
        public ImportSubCatCommandItem(FileCommandStack commandStack, List<dsfgsedfsdfds343> lst)
            : base(commandStack)
        {
            UndoSubCats = new List<dsfgsedfsdfds343>(lst); 
            // Both hints come from the localized Strings resources and are shown by the stack for
            // this entry.
            this.RedoHint = Strings.RedoFileImport;
            this.UndoHint = Strings.UndoFileImport;
        }

        /// <summary>
        /// Returning false means no later command is ever folded into this one.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }
        /// <summary>
        /// Runs only when a command stack is set; every lookup goes through the current
        /// Application's main window, so this must run on the UI thread that owns that window.
        /// </summary>
        public override void Undo()
        {
            if (_commandStack != null)
            {
                string book = null;
                string spec = null;
                string sub = null;
                string sub_path = null;
                int pos = 0;


                // All of these must hold before any data is touched; when one fails, the method
                // skips straight to the final sfajk3j249ifsokk3jkd9fisfs call.
                if ((System.Windows.Application.Current != null) &&
                    (System.Windows.Application.Current.MainWindow != null) &&
                    (System.Windows.Application.Current.MainWindow is mainWindow) &&
                    ((System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null) &&
                    (UndoSubCats.Count > 0))
                {
                    adsdsae21q323 lib = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                    // Book and spec come from entry 0 alone, so every later entry is searched for
                    // only in that spec's list; an entry that is not there is skipped without any
                    // change.
                    book = UndoSubCats[0].dfgsddfsgdgfd;
                    spec = UndoSubCats[0].dfgs4354fgdfgdfgfd;

                    fdserwezdsfe CurControl = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;


                    // Returning here, unlike failing the outer guard, also skips the final
                    // sfajk3j249ifsokk3jkd9fisfs call.
                    if ((book == null) || (spec == null) || (CurControl == null) || (lib == null))
                    {
                        return;
                    }

                    if ((book != null) && (spec != null))
                    {
                        // Linear search by equality on dsfsfsdf; only the first matching book is
                        // used, since the outer break ends the search after it.
                        for (int i = 0; i < lib.sdfer3wer.Count; i++)
                        {

                            if (lib.sdfer3wer[i].dsfsfsdf == book)
                            {
                                // kjfgh34fgdhhgf runs only while sdfsdfsd is false, and it must
                                // run before the book becomes current through sdfsdf32343232sdf32
                                // and dsfaszxcv232dsd.
                                if (!lib.sdfer3wer[i].sdfsdfsd)
                                {
                                    lib.sdfer3wer[i].kjfgh34fgdhhgf(); //Laden
                                }
                                lib.sdfsdf32343232sdf32 = book;
                                lib.dsfaszxcv232dsd();


                                // Same pattern one level down: find the spec by adfs234dfsdfd,
                                // call fghfgh443rfgrnuy56tgh while hb4523dsdfds is false, then
                                // make it the book's current spec.
                                for (int j = 0; j < lib.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    if (lib.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == spec)
                                    {

                                        if (!lib.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                        {
                                            lib.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh(); //Laden
                                        }
                                        lib.sdfer3wer[i].y4543dsfs3432dfd = spec;
                                        lib.sdfer3wer[i].rte4rtertre();



                                        // Walks the batch backwards, so entry 0 is handled last
                                        // and both PosInt and the later sub readout end on entry
                                        // 0.
                                        for (int k = UndoSubCats.Count - 1; k >= 0; k--)
                                        {
                                            sub = UndoSubCats[k].fdgs4dfgdfg;
                                            // Looks the id up in the spec's dfgdf43dfg433 list;
                                            // the break after the first match ends this loop right
                                            // after the calls that act on that list, so the loop
                                            // never continues over it.
                                            for (int ll = 0; ll < lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; ll++)
                                            {
                                                if (lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ll].fdgs4dfgdfg == sub)
                                                {
                                                    dsfgsedfsdfds343 newitem = lib.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ll];




                                                    #region Index auf gelöscht setzen
                                                    // Adds the id to dsferwer only when it is not there
                                                    // yet, so repeating the undo leaves one copy.
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(sub))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(sub);
                                                    }

                                                    // Setting dfg4354gdfgfd to true is the mark Redo
                                                    // clears again by setting it back to false.
                                                    newitem.dfg4354gdfgfd = true;


                                                    newitem.dfgs43gfgh45();
                                                    // Stores the library's own instance in the batch, so
                                                    // Redo later re-adds the object the spec held rather
                                                    // than the copy passed to the constructor.
                                                    UndoSubCats[k] = newitem;
                                                    #endregion




                                                    #region GUI update
                                                    // Finds the first sfdsagrtytrytr entry whose Tag
                                                    // string equals the id, clears its
                                                    // IsWorkingOnBackgroundUI flag and its Tag, and
                                                    // stops; entries with a null Tag are passed over.
                                                    for (int zz = 0; zz < CurControl.sfdsagrtytrytr.Count; zz++)
                                                    {

                                                        if ((CurControl.sfdsagrtytrytr[zz].Tag != null) && (CurControl.sfdsagrtytrytr[zz].Tag.ToString() == sub))
                                                        {
                                                            CurControl.sfdsagrtytrytr[zz].IsWorkingOnBackgroundUI = false;
                                                            CurControl.sfdsagrtytrytr[zz].Tag = null;
                                                            break;
                                                        }
                                                    }
                                                    #endregion



                                                    #region Delete Indices
                                                    // Drops every queued RemoveFileInfo with this id
                                                    // before the fresh entries below are added, so each
                                                    // kind is queued again with a new TimeTick; the loop
                                                    // runs downwards because RemoveAt shifts only later
                                                    // elements, e.g. with three entries it checks 2, 1,
                                                    // 0 and none is skipped.
                                                    for (int jj = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; jj >= 0; jj--)
                                                    {

                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[jj].ID == sub)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(jj);
                                                        }
                                                    }




                                                    // Holds AddOrRemoveTaskLock while scanning TaskList,
                                                    // so other code that takes the same lock cannot
                                                    // change the list mid-scan; only tasks of type Index
                                                    // whose BookToken.indexBook.ghfghfg545 equals the id
                                                    // are removed, and tasks lacking a token or
                                                    // indexBook stay.
                                                    object myLock = mdsiowoeroriee.AddOrRemoveTaskLock;
                                                    lock (myLock)
                                                    {
                                                        if (mdsiowoeroriee.TaskList != null)
                                                        {
                                                            if (mdsiowoeroriee.TaskList.Count > 0)
                                                            {
                                                                for (int jj = mdsiowoeroriee.TaskList.Count - 1; jj >= 0; jj--)
                                                                {
                                                                    if ((mdsiowoeroriee.TaskList[jj].IndexTaskType == IndexTask.TaskType.Index) &&
                                                                        (mdsiowoeroriee.TaskList[jj].BookToken != null) &&
                                                                        (mdsiowoeroriee.TaskList[jj].BookToken.indexBook != null) &&
                                                                        (mdsiowoeroriee.TaskList[jj].BookToken.indexBook.ghfghfg545 == sub))
                                                                    {

                                                                        mdsiowoeroriee.TaskList.RemoveAt(jj);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }



                                                    // The same downward removal by ghfghfg545 on
                                                    // sdfasjij3i4jijsdikfjij34wsdfd, guarded by its own
                                                    // lock object jjjjds8iu3984u38dsjhfujhj34ud.
                                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                        {
                                                            for (int jj = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; jj >= 0; jj--)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[jj].ghfghfg545 == sub)
                                                                {

                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(jj);
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // The same removal on
                                                    // sdfjj3ijijskdfjikji3j4isfjkj343dfd under
                                                    // sdfij3i4jijkdsfmkjk3j4sdfsd, matching on each
                                                    // entry's indexBook.ghfghfg545.
                                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                        {
                                                            for (int jj = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; jj >= 0; jj--)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[jj].indexBook.ghfghfg545 == sub)
                                                                {

                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(jj);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    #endregion



                                                    #region Remove FileSystem
                                                    // Builds root, sdfsfd34dsfds, dsfsdf34dsdsfd and
                                                    // dfsgrd4534fdg56435fgfd into one path; with parts
                                                    // a, b and c under root R this gives R\a\b\c on
                                                    // Windows, and Path.Combine throws
                                                    // ArgumentNullException if any part is null.
                                                    string defpath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                    defpath = System.IO.Path.Combine(defpath, UndoSubCats[k].sdfsfd34dsfds);
                                                    defpath = System.IO.Path.Combine(defpath, UndoSubCats[k].dsfsdf34dsdsfd);
                                                    defpath = System.IO.Path.Combine(defpath, UndoSubCats[k].dfsgrd4534fdg56435fgfd);

                                                    // Queues that folder as a Directory entry keyed by
                                                    // the id; nothing is deleted here, only recorded in
                                                    // sdfajkj324993osoo3s.
                                                    RemoveFileInfo mynew1 = new RemoveFileInfo();
                                                    mynew1.filename = defpath;
                                                    mynew1.ID = sub;
                                                    mynew1.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    mynew1.TimeTick = DateTime.Now.Ticks;

                                                    // List.Contains compares with RemoveFileInfo's
                                                    // Equals, so what counts as a duplicate depends on
                                                    // that type's equality.
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(mynew1))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(mynew1);
                                                    }


                                                    // Second root, asdfsajk3jkjisjdfij3jkjskdfs, with
                                                    // the id plus .xml as the last part; an id X1 ends
                                                    // the path in X1.xml, queued as a File entry.
                                                    defpath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                    defpath = System.IO.Path.Combine(defpath, UndoSubCats[k].sdfsfd34dsfds);
                                                    defpath = System.IO.Path.Combine(defpath, UndoSubCats[k].dsfsdf34dsdsfd);
                                                    defpath = System.IO.Path.Combine(defpath, UndoSubCats[k].fdgs4dfgdfg + ".xml");

                                                    RemoveFileInfo mynew2 = new RemoveFileInfo();
                                                    mynew2.filename = defpath;
                                                    mynew2.ID = sub;
                                                    mynew2.fileType = RemoveFileInfo.RemoveFileType.File;
                                                    mynew2.TimeTick = DateTime.Now.Ticks;

                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(mynew2))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(mynew2);
                                                    }




                                                    // A Directory entry under the second root, using the
                                                    // same three parts as the first folder.
                                                    defpath = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                    defpath = System.IO.Path.Combine(defpath, UndoSubCats[k].sdfsfd34dsfds);
                                                    defpath = System.IO.Path.Combine(defpath, UndoSubCats[k].dsfsdf34dsdsfd);
                                                    defpath = System.IO.Path.Combine(defpath, UndoSubCats[k].dfsgrd4534fdg56435fgfd);

                                                    RemoveFileInfo mynew3 = new RemoveFileInfo();
                                                    mynew3.filename = defpath;
                                                    mynew3.ID = sub;
                                                    mynew3.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    mynew3.TimeTick = DateTime.Now.Ticks;

                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(mynew3))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(mynew3);
                                                    }


                                                    // SearchSubCat and SearchNoteSubCat entries carry no
                                                    // file name and are keyed only by the id and their
                                                    // type.
                                                    RemoveFileInfo mynew4 = new RemoveFileInfo();
                                                    mynew4.filename = null;
                                                    mynew4.ID = sub;
                                                    mynew4.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                                                    mynew4.TimeTick = DateTime.Now.Ticks;

                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(mynew4))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(mynew4);
                                                    }

                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(sub))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(sub);
                                                    }



                                                    RemoveFileInfo mynew5 = new RemoveFileInfo();
                                                    mynew5.filename = null;
                                                    mynew5.ID = sub;
                                                    mynew5.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                                                    mynew5.TimeTick = DateTime.Now.Ticks;

                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(mynew5))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(mynew5);
                                                    }

                                                    // DeletedSubCatIDs is reached through the static
                                                    // SearchControl.MyNoteSearcher, so this mark is
                                                    // global rather than tied to one search control.
                                                    if (!SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(sub))
                                                    {
                                                        SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(sub);
                                                    }


                                                    // The DispatcherTimer is created once, with a five
                                                    // second interval and skjkksdjfiiiii399dsf8934sdf as
                                                    // its Tick handler; after that it is only restarted
                                                    // when disabled, so a timer already running keeps
                                                    // its current countdown. Its Tick runs on the
                                                    // dispatcher thread that created it.
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += new EventHandler(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf);
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                    }
                                                    else
                                                    {
                                                        if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                        }

                                                    }

                                                    #endregion




                                                    // The item's dfgsdfgfd454fgf runs first, then the
                                                    // spec's dhfdghf5465454 with the id and its
                                                    // fhfg546hggfh5654gfg; Redo ends its data work with
                                                    // the same item and spec calls.
                                                    newitem.dfgsdfgfd454fgf();
                                                    lib.sdfer3wer[i].sdf34e23fds[j].dhfdghf5465454(sub);
                                                    lib.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();


                                                    // If the main window is no longer a mainWindow with
                                                    // allControls, this leaves the id search, so the tab
                                                    // removal is skipped for this entry and the batch
                                                    // loop carries on with the next one.
                                                    if (!((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                                                ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)))
                                                    {
                                                        break;
                                                    }

                                                    #region Change GUI
                                                    // Only the first CustomTabControl whose Tag string
                                                    // equals the spec id is searched, and only its first
                                                    // tab whose Tag equals the item id is removed.
                                                    for (int kk = 0; kk < CurControl.dfgdf345435.Count; kk++)
                                                    {
                                                        CustomTabControl myGUIControl = CurControl.dfgdf345435[kk];

                                                        if ((myGUIControl != null) && (myGUIControl.Tag != null) && (myGUIControl.Tag.ToString() == spec))
                                                        {

                                                            for (int jj = 0; jj < myGUIControl.Items.Count; jj++)
                                                            {
                                                                if ((myGUIControl.Items[jj] is CustomTabItem) && ((myGUIControl.Items[jj] as CustomTabItem).Tag != null) && ((myGUIControl.Items[jj] as CustomTabItem).Tag.ToString() == sub))
                                                                {

                                                                    // Records the index before RemoveAt shifts the later
                                                                    // tabs left, since Redo needs the slot the tab
                                                                    // occupied.
                                                                    PosInt = jj;
                                                                    // IsWorkingOnData is true for exactly the span of
                                                                    // the removal, as Redo does around AddNewItem.
                                                                    myGUIControl.IsWorkingOnData = true;

                                                                    myGUIControl.Items.RemoveAt(jj);

                                                                    myGUIControl.IsWorkingOnData = false;








                                                                    break;
                                                                }
                                                            }





                                                            break;
                                                        }
                                                    }
                                                    #endregion

                                                    break;
                                                }
                                            }

                                        }
                                        // Reads sub, sub_path and pos from the spec after the
                                        // batch; they serve only as fallbacks, because the block
                                        // after the search overwrites each one whenever
                                        // dsfoo32ro32o90s3 and the objects below it are set.
                                        sub = lib.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg;
                                        if (lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd != null)
                                        {
                                            // dfgshgddfgd is called before fdsg435hjghf56fgf and
                                            // dfg43dfg4534dfg are read; pos keeps 0 when
                                            // sdfgfds54fggdfgdfg454fgf is null.
                                            lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.dfgshgddfgd();
                                            sub_path = lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                            if (lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                            {
                                                pos = lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                            }
                                        }


                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }


                    // book is always taken from sdfsdf32343232sdf32, which the search set to the
                    // batch's book when found and which otherwise keeps the library's previous
                    // value.
                    book = lib.sdfsdf32343232sdf32;
                    if (lib.dsfoo32ro32o90s3 != null)
                    {
                        spec = lib.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            sub = lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                sub_path = lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    pos = lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }
                    
                    // Hands book, spec, sub, sub_path and pos to dfsdfrwerwe and stores sub_path
                    // in fgdf8567546, then refreshes dsfwsdrfr3432 and the snapshots when they
                    // exist.
                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                        ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null))
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(book, spec, sub, sub_path, pos);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = sub_path;

                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }

                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }


                        // Any exception from clearing the search or hiding the popups is
                        // swallowed, so this step cannot stop the undo before the final call.
                        try
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }


                            if (((System.Windows.Application.Current.MainWindow is mainWindow) && ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null) &&
                                (((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432) != null)))
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Reached whenever a command stack is set and no early return was taken, including
                // when the guard above failed.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }




        /// <summary>
        /// Mirrors Undo step by step with the marks reversed; it relies on the instances and PosInt
        /// that Undo left behind.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {


                string book = null;
                string spec = null;
                string sub = null;
                string sub_path = null;
                int pos = 0;


                // Unlike Undo, a missing or foreign main window returns at once and skips the
                // final sfajk3j249ifsokk3jkd9fisfs call.
                if ((System.Windows.Application.Current == null) ||
                    (System.Windows.Application.Current.MainWindow == null) ||
                    (!(System.Windows.Application.Current.MainWindow is mainWindow)))
                {
                    return;
                }


                fdserwezdsfe CurControl = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;

                // CurControl is checked here up front; if it or allLibs is null or the batch is
                // empty, only the final call runs.
                if ((CurControl != null) &&
                    (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null
                    && (UndoSubCats.Count > 0))
                {
                    adsdsae21q323 lib = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                    book = UndoSubCats[0].dfgsddfsgdgfd;
                    spec = UndoSubCats[0].dfgs4354fgdfgdfgfd;


                    // Same book and spec search as in Undo, taken from entry 0 and calling the
                    // same preparation steps when the flags are false.
                    if ((book != null) && (spec != null))
                    {
                        for (int i = 0; i < lib.sdfer3wer.Count; i++)
                        {

                            if (lib.sdfer3wer[i].dsfsfsdf == book)
                            {
                                if (!lib.sdfer3wer[i].sdfsdfsd)
                                {
                                    lib.sdfer3wer[i].kjfgh34fgdhhgf(); //Laden
                                }
                                lib.sdfsdf32343232sdf32 = book;
                                lib.dsfaszxcv232dsd();


                                for (int j = 0; j < lib.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    if (lib.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == spec)
                                    {

                                        if (!lib.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                        {
                                            lib.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh(); //Laden
                                        }
                                        lib.sdfer3wer[i].y4543dsfs3432dfd = spec;
                                        lib.sdfer3wer[i].rte4rtertre();

                                        #region Change GUI

                                        // Backwards again: every entry is inserted at the same
                                        // PosInt, and entry 0 is handled last.
                                        for (int k = UndoSubCats.Count - 1; k >= 0; k--)
                                        {

                                            sub = UndoSubCats[k].fdgs4dfgdfg;

                                            // Clears the background-working flag and Tag of the
                                            // first sfdsagrtytrytr entry tagged with this id.
                                            if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int jj = 0; jj < CurControl.sfdsagrtytrytr.Count; jj++)
                                                {

                                                    if ((CurControl.sfdsagrtytrytr[jj].Tag != null) && (CurControl.sfdsagrtytrytr[jj].Tag.ToString() == sub))
                                                    {
                                                        CurControl.sfdsagrtytrytr[jj].IsWorkingOnBackgroundUI = false;
                                                        CurControl.sfdsagrtytrytr[jj].Tag = null;
                                                        break;
                                                    }
                                                }
                                            }


                                            // List.Remove drops only the first match; the Contains
                                            // guard keeps it from running when the id is absent.
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(sub))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Remove(sub);
                                            }


                                            // The instance Undo stored: the library's own object
                                            // if Undo found it in the spec, otherwise the one from
                                            // the constructor's list.
                                            dsfgsedfsdfds343 newitem = UndoSubCats[k];
                                            newitem.dfg4354gdfgfd = false;

                                            // The item is added back to the spec with
                                            // dfg4354gdfgfd already false, so it re-enters in the
                                            // state Undo had cleared.
                                            lib.sdfer3wer[i].sdf34e23fds[j].fdghfd56455445gfh54(newitem);

                                            // adf4ygfgh54fg is set to each id in turn, so after
                                            // entries A, B, C it has held C, then B, and finally
                                            // A.
                                            if (k == 0)
                                            {
                                                lib.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = newitem.fdgs4dfgdfg;
                                            }
                                            lib.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = newitem.fdgs4dfgdfg;




                                            #region Delete Indices
                                            // Pending index work for the id is dropped under the
                                            // same three locks and with the same matching rules as
                                            // in Undo.
                                            object myLock = mdsiowoeroriee.AddOrRemoveTaskLock;
                                            lock (myLock)
                                            {

                                                if (mdsiowoeroriee.TaskList != null)
                                                {
                                                    if (mdsiowoeroriee.TaskList.Count > 0)
                                                    {
                                                        for (int jj = mdsiowoeroriee.TaskList.Count - 1; jj >= 0; jj--)
                                                        {
                                                            if ((mdsiowoeroriee.TaskList[jj].IndexTaskType == IndexTask.TaskType.Index) &&
                                                                (mdsiowoeroriee.TaskList[jj].BookToken != null) &&
                                                                (mdsiowoeroriee.TaskList[jj].BookToken.indexBook != null) &&
                                                                (mdsiowoeroriee.TaskList[jj].BookToken.indexBook.ghfghfg545 == sub))
                                                            {

                                                                mdsiowoeroriee.TaskList.RemoveAt(jj);
                                                            }
                                                        }
                                                    }

                                                }
                                            }




                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                {
                                                    for (int jj = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; jj >= 0; jj--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[jj].ghfghfg545 == sub)
                                                        {

                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(jj);
                                                        }
                                                    }
                                                }
                                            }


                                            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                            {
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                {
                                                    for (int jj = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; jj >= 0; jj--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[jj].indexBook.ghfghfg545 == sub)
                                                        {

                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(jj);
                                                        }
                                                    }
                                                }
                                            }
                                            #endregion



                                            #region Remove FileSystem
                                            // Removes every queued RemoveFileInfo whose ID equals
                                            // the item's id, taking out the folder, file and
                                            // search entries Undo queued, whatever their TimeTick.
                                            for (int jj = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; jj >= 0; jj--)
                                            {

                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[jj].ID == newitem.fdgs4dfgdfg)
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(jj);
                                                }
                                            }




                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(sub))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Remove(sub);
                                            }


                                            // Clears the global note-search mark so the item's
                                            // notes are no longer treated as deleted there.
                                            if (SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(sub))
                                            {
                                                SearchControl.MyNoteSearcher.DeletedSubCatIDs.Remove(sub);
                                            }

                                            #endregion


                                            // Three item calls run after its marks are cleared and
                                            // before the spec's fhfg546hggfh5654gfg, which is the
                                            // same spec call Undo makes after a removal.
                                            newitem.dfgsdfgfd454fgf();
                                            newitem.sgff45fdgfd();
                                            newitem.fdg4543hdxcr342();


                                            lib.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();




                                            // Reinsertion is skipped when the main window no
                                            // longer has allControls; the item is still back in
                                            // the data.
                                            if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                                                   (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null)
                                            {
                                                for (int kK = 0; kK < CurControl.dfgdf345435.Count; kK++)
                                                {
                                                    CustomTabControl myGUIControl = CurControl.dfgdf345435[kK];

                                                    if ((myGUIControl != null) && (myGUIControl.Tag != null) && (myGUIControl.Tag.ToString() == spec))
                                                    {

                                                        // Clamps PosInt to 0 through Items.Count so it is a
                                                        // valid insertion index: 7 with 4 tabs becomes 4,
                                                        // which appends, and -1 becomes 0.
                                                        PosInt = Math.Max(0, Math.Min(PosInt, myGUIControl.Items.Count));
                                                        myGUIControl.IsWorkingOnData = true;

                                                        // Only the first CustomTabControl whose Tag equals
                                                        // the spec id gets the tab, with IsWorkingOnData
                                                        // true around AddNewItem.
                                                        myGUIControl.AddNewItem(newitem, PosInt);

                                                        myGUIControl.IsWorkingOnData = false;
                                                        break;
                                                    }


                                                }
                                            }

                                        }
                                        #endregion

                                        // After the batch, sub keeps entry 0's id from the loop,
                                        // while sub_path and pos are read from
                                        // sdfgfds54fggdfgdfg454fgf's dsf3r3d and dfg43dfg4534dfg
                                        // after dfgshgddfgd runs; both are overwritten below when
                                        // dsfoo32ro32o90s3 and its chain are set.
                                        if (lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd != null)
                                        {
                                            lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.dfgshgddfgd();
                                            if (lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                            {
                                                sub_path = lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                                                pos = lib.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                            }
                                        }

                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }


                    // As in Undo, book always comes from sdfsdf32343232sdf32, and spec, sub,
                    // sub_path and pos are replaced only as far down the dsfoo32ro32o90s3 chain as
                    // its objects are non-null.
                    book = lib.sdfsdf32343232sdf32;
                    if (lib.dsfoo32ro32o90s3 != null)
                    {
                        spec = lib.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            sub = lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                sub_path = lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    pos = lib.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }
                    
                    // Pushes the same five values to dfsdfrwerwe and fgdf8567546 and refreshes the
                    // same views as Undo.
                    if ((System.Windows.Application.Current.MainWindow is mainWindow) &&
                        ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null))
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(book, spec, sub, sub_path, pos);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = sub_path;

                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }

                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }


                        // Failures while clearing the search or hiding the popups are swallowed
                        // here too, so the final call still runs.
                        try
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }


                            if (((System.Windows.Application.Current.MainWindow is mainWindow) && ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null) &&
                               (((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432) != null)))
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch
                        {
                        }
                    }
                }

                // Runs at the end of each Redo that passed the main window check, even when the
                // guard before the search failed.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
