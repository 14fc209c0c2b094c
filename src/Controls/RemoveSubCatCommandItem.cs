/*
 * Undoable command that takes a set of subcategory objects out of one category of one library and
 * puts them back. The constructor copies the list and marks each not-yet-marked item in the shared
 * jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs set. Redo finds the library and
 * category named by the first item, then detaches each subcategory. For each one it queues
 * RemoveFileInfo entries in sdfajkj324993osoo3s, starts the shared DispatcherTimer and removes the
 * matching tab, recording its index. Undo walks the list the other way: it drops those queued
 * entries and ID marks, re-adds each object to the category and inserts its tab at the recorded
 * index. Both directions end by handing the collected IDs to mySnapShots, refreshing the main
 * window's controls and calling sfajk3j249ifsokk3jkd9fisfs.
 */
using SyleVia.BookData;
using SyleVia.Resources.Languages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using SyleVia.Interface.Tab;

namespace SyleVia.Controls
{
    /// <summary>
    /// UndoSubCats and PosInt are the only state kept between Redo and Undo; libraries, categories,
    /// tabs and the shared static collections are looked up again through
    /// Application.Current.MainWindow on every call.
    /// </summary>
    public class RemoveSubCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Tab index of the last tab Redo removed. Because Redo walks UndoSubCats backwards, this
        /// is normally the index of the list's first item. Undo clamps it and uses it as the final
        /// SelectedIndex of allControls.saddasdweqwewqeqwe.
        /// </summary>
        public int PosInt = 0;
        /// <summary>
        /// Holds the objects being removed, in list order. Redo replaces each entry with the
        /// instance it finds in the library and writes that instance's tab index into Position,
        /// which Undo reads back when reinserting.
        /// </summary>
        private List<dsfgsedfsdfds343> UndoSubCats = new List<dsfgsedfsdfds343>();

        /// <summary>
        /// The new List copies only the references, so later changes to lst's membership don't
        /// reach UndoSubCats. The elements are shared, so the marks set below are also seen through
        /// UndoSubCats.
        /// </summary>
        public RemoveSubCatCommandItem(FileCommandStack commandStack, List<dsfgsedfsdfds343> lst)
            : base(commandStack)
        {
            UndoSubCats = new List<dsfgsedfsdfds343>(lst);
            // Both hint texts come from the localized Strings resources; the file-remove pair is
            // used for this command as well.
            RedoHint = Strings.RedoFileRemove;
            UndoHint = Strings.UndoFileRemove;

            // Gathers the IDs each item reports through fdgdf454fdre so they can be sent to
            // RemoveSnapshot in a single call after the loop.
            List<string> remids = new List<string>();
            for (int i = 0; i < lst.Count; i++)
            {
                List<string> ids = lst[i].fdgdf454fdre();
                // A null or empty result from fdgdf454fdre adds nothing.
                if (ids != null && ids.Count > 0)
                {
                    remids.AddRange(ids);
                }
                // Items with a null fdgs4dfgdfg, or whose ID is already in sdfjij3i43989sdifs, are
                // skipped. An item therefore has dfgsdfgfd454fgf and dfgs43gfgh45 run and its flag
                // set only once, even if it appears twice in lst or an earlier command already
                // marked it.
                if (lst[i].fdgs4dfgdfg != null && !jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(lst[i].fdgs4dfgdfg))
                {
                    lst[i].dfgsdfgfd454fgf();
                    lst[i].dfg4354gdfgfd = true;
                    lst[i].dfgs43gfgh45();
                    // Adding the ID after the calls makes a later duplicate of the same ID in lst
                    // fail the check above.
                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Add(lst[i].fdgs4dfgdfg);
                }
            }
            // Skipped when no IDs were gathered or there is no snapshot list. MainWindow has to be
            // a mainWindow here, since the cast result is used without a null check.
            if (remids.Count > 0 && (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(remids);
        }

        /// <summary>
        /// Always false: this command never absorbs newitem, whatever newitem holds.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {

            return false;
        }

        /// <summary>
        /// Only the first item's dfgsddfsgdgfd and dfgs4354fgdfgdfgfd are used to find the library
        /// and category, so all items are expected to share them. An item whose ID is not in that
        /// category's dfgdf43dfg433 list is passed over without any change.
        /// </summary>
        public override void Redo()
        {
            // Without a command stack nothing happens, not even the final
            // sfajk3j249ifsokk3jkd9fisfs call.
            if (_commandStack == null) return;

            // These stay null and 0 when no library or category matches, and are passed as such to
            // dfsdfrwerwe at the end.
            string book = null;
            string Cat = null;
            string subCatID = null;
            string highlightcolorname = null;
            int highlightcolorID = 0;

            // IDs reported by every detached subcategory, handed to RemoveSnapshot after the
            // loops.
            List<string> remids = new List<string>();

            // All the work below is skipped when MainWindow is not a mainWindow, allLibs is null
            // or the list is empty; sfajk3j249ifsokk3jkd9fisfs still runs in that case.
            if (System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null
                && UndoSubCats.Count > 0)
            {
                adsdsae21q323 alllibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                book = UndoSubCats[0].dfgsddfsgdgfd;
                Cat = UndoSubCats[0].dfgs4354fgdfgdfgfd;
                fdserwezdsfe tc = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
                // This return also bypasses sfajk3j249ifsokk3jkd9fisfs: it happens when the first
                // item lacks a book or category, or allControls is null.
                if (book == null || Cat == null || tc == null)
                    return;
                if (book != null && Cat != null)
                {
                    // Linear search for the library whose dsfsfsdf equals book; the break at the
                    // end of the match stops after the first one.
                    for (int i = 0; i < alllibs.sdfer3wer.Count; i++)
                    {
                        if (alllibs.sdfer3wer[i].dsfsfsdf == book)
                        {
                            // A library whose sdfsdfsd is false gets kjfgh34fgdhhgf first. Only
                            // then is it made current through sdfsdf32343232sdf32 and
                            // dsfaszxcv232dsd.
                            if (!alllibs.sdfer3wer[i].sdfsdfsd)
                            {
                                alllibs.sdfer3wer[i].kjfgh34fgdhhgf();
                            }
                            alllibs.sdfsdf32343232sdf32 = book;
                            alllibs.dsfaszxcv232dsd();
                            for (int j = 0; j < alllibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                            {
                                // Same pattern one level down: a category with hb4523dsdfds false
                                // gets fghfgh443rfgrnuy56tgh, then it is made current through
                                // y4543dsfs3432dfd and rte4rtertre.
                                if (alllibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == Cat)
                                {
                                    if (!alllibs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                    {
                                        alllibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                    }
                                    alllibs.sdfer3wer[i].y4543dsfs3432dfd = Cat;
                                    alllibs.sdfer3wer[i].rte4rtertre();
                                    // Walks backwards so Undo can replay the steps in exact
                                    // reverse. With tabs A,B,C,D and list [B,D], D is removed at
                                    // index 3 and then B at 1. Undo puts B back at 1 and then D at
                                    // 3, giving A,B,C,D again. Because each insert undoes exactly
                                    // one removal, the saved indexes line up whatever order the
                                    // list is in.
                                    for (int z = UndoSubCats.Count - 1; z >= 0; z--)
                                    {
                                        subCatID = UndoSubCats[z].fdgs4dfgdfg;
                                        // Looks up the live object with this ID in the category's
                                        // dfgdf43dfg433 list; when none matches, nothing at all is
                                        // done for this item.
                                        for (int k = 0; k < alllibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                        {
                                            if (alllibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == subCatID)
                                            {
                                                // The ID is marked in the shared set, and
                                                // dfg4354gdfgfd set, only when it is absent. This
                                                // avoids a duplicate entry after the constructor has
                                                // already marked it.
                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(subCatID))
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Add(subCatID);
                                                    alllibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].dfg4354gdfgfd = true;
                                                }
                                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls !=
                                                    null)
                                                {
                                                    // Frees the entry in sfdsagrtytrytr tagged with this
                                                    // ID by resetting IsWorkingOnBackgroundUI and
                                                    // clearing its Tag, so it no longer points at the
                                                    // removed subcategory. Only the first match is
                                                    // touched.
                                                    for (int m = 0; m < tc.sfdsagrtytrytr.Count; m++)
                                                    {
                                                        if (tc.sfdsagrtytrytr[m].Tag != null && tc.sfdsagrtytrytr[m].Tag.ToString() == subCatID)
                                                        {
                                                            tc.sfdsagrtytrytr[m].IsWorkingOnBackgroundUI = false;
                                                            tc.sfdsagrtytrytr[m].Tag = null;
                                                            break;
                                                        }
                                                    }
                                                }
                                                // The backward loop lets RemoveAt run without
                                                // skipping the following element. It drops every
                                                // entry already queued for this ID, for example from
                                                // an earlier Redo, before the fresh ones are added
                                                // below.
                                                for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; m >= 0; m--)
                                                { if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[m].ID == subCatID) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(m); }


                                                // From here on the library's own instance is used,
                                                // not the object passed to the constructor.
                                                dsfgsedfsdfds343 URcat = alllibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k];
                                                // The same three steps as in the constructor, but
                                                // run here without the set check, on the library's
                                                // instance.
                                                URcat.dfg4354gdfgfd = true;
                                                URcat.dfgsdfgfd454fgf();
                                                URcat.dfgs43gfgh45();
                                                
                                                List<string> remdids = new List<string>();
                                                remdids = URcat.fdgdf454fdre();
                                                if (remdids != null && remdids.Count > 0)
                                                {
                                                    remids.AddRange(remdids);
                                                }

                                                // Stores the library's instance so that Undo re-adds
                                                // the very object the category held, and so that the
                                                // Position written further down lands on it.
                                                UndoSubCats[z] = URcat;

                                                // First queued entry: a directory built from the
                                                // mcmnjernj3948dfjisjdkjj3s3d root plus
                                                // sdfsfd34dsfds, dsfsdf34dsdsfd and
                                                // dfsgrd4534fdg56435fgfd. Path.Combine discards the
                                                // earlier parts if a later part is rooted.
                                                string fl = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                fl = System.IO.Path.Combine(fl, URcat.sdfsfd34dsfds);
                                                fl = System.IO.Path.Combine(fl, URcat.dsfsdf34dsdsfd);
                                                fl = System.IO.Path.Combine(fl, URcat.dfsgrd4534fdg56435fgfd); 

                                                RemoveFileInfo inf = new RemoveFileInfo();
                                                inf.filename = fl;
                                                inf.ID = subCatID;
                                                inf.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                inf.TimeTick = System.DateTime.Now.Ticks;
                                                // Contains goes by RemoveFileInfo's own equality,
                                                // and each entry gets its TimeTick from DateTime.Now
                                                // when it is built.
                                                bool exists = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(inf);

                                                if (!exists)
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(inf);



                                                // Second entry: a file under the
                                                // asdfsajk3jkjisjdfij3jkjskdfs root, with the same
                                                // two middle folders, named after the ID with an
                                                // .xml extension.
                                                fl = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                fl = System.IO.Path.Combine(fl, URcat.sdfsfd34dsfds);
                                                fl = System.IO.Path.Combine(fl, URcat.dsfsdf34dsdsfd);
                                                fl = System.IO.Path.Combine(fl, URcat.fdgs4dfgdfg + ".xml");


                                                RemoveFileInfo inf1 = new RemoveFileInfo();
                                                inf1.filename = fl;
                                                inf1.ID = subCatID;
                                                inf1.fileType = RemoveFileInfo.RemoveFileType.File;
                                                inf1.TimeTick = System.DateTime.Now.Ticks;
                                                bool exists1 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(inf1);
                                                if (!exists1)
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(inf1);

                                                // Third entry: a directory under the same root as
                                                // the .xml file, ending in dfsgrd4534fdg56435fgfd
                                                // like the first entry.
                                                fl = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                fl = System.IO.Path.Combine(fl, URcat.sdfsfd34dsfds);
                                                fl = System.IO.Path.Combine(fl, URcat.dsfsdf34dsdsfd); 
                                                fl = System.IO.Path.Combine(fl, URcat.dfsgrd4534fdg56435fgfd);
                                                 
                                                RemoveFileInfo inf4 = new RemoveFileInfo();
                                                inf4.filename = fl;
                                                inf4.ID = subCatID;
                                                inf4.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                inf4.TimeTick = System.DateTime.Now.Ticks;
                                                bool exists4 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(inf4);

                                                if (!exists4)
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(inf4);

                                                // Two filename-less entries, of type SearchSubCat
                                                // and SearchNoteSubCat, carry only the ID. The ID
                                                // also goes once each into
                                                // asdfjiskjk3ijsdfs.dsferwer and
                                                // SearchControl.MyNoteSearcher.DeletedSubCatIDs, the
                                                // lists Undo takes it back out of.
                                                RemoveFileInfo inf2 = new RemoveFileInfo();
                                                inf2.filename = null;
                                                inf2.ID = subCatID;
                                                inf2.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                                                inf2.TimeTick = System.DateTime.Now.Ticks;
                                                bool exists2 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(inf2);
                                                if (!exists2)
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(inf2);
                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(subCatID))
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(subCatID);
                                                RemoveFileInfo inf3 = new RemoveFileInfo();
                                                inf3.filename = null;
                                                inf3.ID = subCatID;
                                                inf3.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                                                inf3.TimeTick = System.DateTime.Now.Ticks;
                                                bool exists3 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(inf3);
                                                if (!exists3)
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(inf3);
                                                if (!SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(subCatID))
                                                    SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(subCatID);


                                                ///////////////////////////////////////////// Start the search process ///////////////////////////

                                                  if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                {
                                                    // One static DispatcherTimer is shared by all
                                                    // commands. It is created on first use with a 5
                                                    // second interval, and skjkksdjfiiiii399dsf8934sdf
                                                    // is attached to it only here, at creation. Later
                                                    // removals only re-enable it.
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new DispatcherTimer();
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                }
                                                else if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled)
                                                {
                                                    // A stopped timer is switched back on. An enabled
                                                    // timer is left alone, so its running interval is
                                                    // not restarted by another removal.
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.IsEnabled = true;
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Start();
                                                }

                                                /////////////////////////////////////////// End the search process ///////////////////////////////
                                                alllibs.sdfer3wer[i].sdf34e23fds[j].dhfdghf5465454(subCatID);
                                                // Runs after the category has been given subCatID
                                                // through dhfdghf5465454; Undo calls
                                                // fhfg546hggfh5654gfg likewise after re-adding.
                                                alllibs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();
                                                // Without allControls there are no tabs to update.
                                                // The break leaves the k loop, and llp's continue
                                                // moves on to the next item.
                                                if (!(System.Windows.Application.Current.MainWindow is mainWindow) || (System.Windows.Application.Current.MainWindow as mainWindow).allControls == null)
                                                {
                                                    break;
                                                }
                                                // Looks for the tab control tagged with the category
                                                // name, then inside it for the CustomTabItem tagged
                                                // with this ID.
                                                for (int m = 0; m < tc.dfgdf345435.Count; m++)
                                                {
                                                    CustomTabControl tabc = tc.dfgdf345435[m];
                                                    if (tabc != null)
                                                    {
                                                        if (tabc.Tag != null && tabc.Tag.ToString() == Cat)
                                                        {
                                                            for (int n = 0; n < tabc.Items.Count; n++)
                                                            {
                                                                if (tabc.Items[n] is CustomTabItem && (tabc.Items[n] as CustomTabItem).Tag != null && (tabc.Items[n] as CustomTabItem).Tag.ToString() == subCatID)
                                                                {
                                                                    // The index is saved before removing, both in PosInt
                                                                    // and on the library instance now in UndoSubCats[z],
                                                                    // for Undo's AddNewItem. IsWorkingOnData is true
                                                                    // only around the RemoveAt.
                                                                    PosInt = n;
                                                                    UndoSubCats[z].Position = n;
                                                                    tabc.IsWorkingOnData = true;
                                                                    tabc.Items.RemoveAt(n);
                                                                    tabc.IsWorkingOnData = false;
                                                                    // Jumps past the k loop straight to the next item in
                                                                    // UndoSubCats.
                                                                    goto llp;
                                                                }
                                                            }
                                                            // Reached when the category's tab control exists but
                                                            // holds no tab for this ID: the item stays detached
                                                            // and its Position is left as it was.
                                                            goto llp;
                                                        }
                                                    }
                                                }
                                                // Reached when no tab control carries the category
                                                // tag; leaving the k loop lands on llp's continue as
                                                // well.
                                                break;
                                            }
                                        }
                                        llp:
                                        continue;
                                    }
                                    // subCatID is overwritten with the category's adf4ygfgh54fg,
                                    // which Undo sets to the last re-added ID, and that value goes
                                    // to dfsdfrwerwe below.
                                    subCatID = alllibs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg;
                                    // dfgshgddfgd runs on ghdfg4534fgfdd before the highlight name
                                    // is read from fdsg435hjghf56fgf. The ID is read only when
                                    // sdfgfds54fggdfgdfg454fgf is set, otherwise it stays 0.
                                    if (alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd != null)
                                    {
                                        alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.dfgshgddfgd();
                                        highlightcolorname = alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                        if (alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                            highlightcolorID = alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                    }

                                    break;
                                }
                            }
                            // Ends the library search once the first matching library has been
                            // handled.
                            break;
                        }
                    }
                }
                // Called even when remids is empty, unlike in the constructor.
                if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                {
                    (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(remids);
                }
                // UI refresh, the same sequence Undo runs. dfsdfrwerwe gets book, Cat, the
                // category's adf4ygfgh54fg and the highlight values, and fgdf8567546 stores the
                // colour name. Then ldfdsaovueronote and RefreshItems run if their owners exist.
                if ((System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null))
                {
                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(book, Cat, subCatID, highlightcolorname, highlightcolorID);
                    (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = highlightcolorname;

                    if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                    }

                    if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                    }
                    // Any exception from clearing the search control, hdooweoseerc or
                    // HideDigitPopup is swallowed, so it cannot stop sfajk3j249ifsokk3jkd9fisfs
                    // from running.
                    try
                    {
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                        }
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                        }
                    }
                    catch { }
                }
            }
            // Runs on every path past the two early returns, including when no library or item
            // matched.
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
        }

        /// <summary>
        /// Restores what Redo detached using the Position values Redo stored. Items are re-added to
        /// the category even when no tab control carries the category tag; only the tab insert is
        /// skipped then.
        /// </summary>
        public override void Undo()
        {
            // Without a command stack the whole method, including the final
            // sfajk3j249ifsokk3jkd9fisfs call, is skipped.
            if (_commandStack != null)
            {
                string book = null;
                string Cat = null;
                string subCatID = null;
                string highlightcolorname = null;
                int highlightcolorID = 0;
                List<string> remids = new List<string>();
                // tc is read before the mainWindow check on the next line, so MainWindow must
                // already be a mainWindow here.
                fdserwezdsfe tc = (System.Windows.Application.Current.MainWindow as mainWindow).allControls;
                // A null allControls or allLibs, or an empty list, skips all restoring but still
                // reaches sfajk3j249ifsokk3jkd9fisfs.
                if (System.Windows.Application.Current.MainWindow is mainWindow && tc != null && (System.Windows.Application.Current.MainWindow as mainWindow).allLibs != null
                    && UndoSubCats.Count > 0)
                {
                    adsdsae21q323 alllibs = (System.Windows.Application.Current.MainWindow as mainWindow).allLibs;
                    book = UndoSubCats[0].dfgsddfsgdgfd;
                    Cat = UndoSubCats[0].dfgs4354fgdfgdfgfd;
                    // A missing book or category skips the search, but the snapshot and UI calls
                    // below still run with those null values.
                    if (book != null && Cat != null)
                    {
                        // The same library and category lookup as in Redo, including the
                        // kjfgh34fgdhhgf and fghfgh443rfgrnuy56tgh calls and making both current.
                        for (int i = 0; i < alllibs.sdfer3wer.Count; i++)
                        {
                            if (alllibs.sdfer3wer[i].dsfsfsdf == book)
                            {
                                if (!alllibs.sdfer3wer[i].sdfsdfsd)
                                {
                                    alllibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                }
                                alllibs.sdfsdf32343232sdf32 = book;
                                alllibs.dsfaszxcv232dsd();
                                for (int j = 0; j < alllibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    if (alllibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == Cat)
                                    {
                                        if (!alllibs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                        {
                                            alllibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                        }
                                        alllibs.sdfer3wer[i].y4543dsfs3432dfd = Cat;
                                        alllibs.sdfer3wer[i].rte4rtertre();
                                        // Forwards, the reverse of Redo's order, so each tab goes in
                                        // at its own saved index; the last one handled ends up as the
                                        // category's selected subcategory.
                                        for (int z = 0; z < UndoSubCats.Count; z++)
                                        {
                                            // Position is the index Redo recorded. If Redo found
                                            // no tab for this item, it holds whatever value the
                                            // object already had, and it is clamped below.
                                            subCatID = UndoSubCats[z].fdgs4dfgdfg;
                                            int pos = UndoSubCats[z].Position;
                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls !=
                                                null)
                                            {
                                                // Frees the sfdsagrtytrytr entry tagged with this
                                                // ID, as Redo does.
                                                for (int m = 0; m < tc.sfdsagrtytrytr.Count; m++)
                                                {
                                                    if (tc.sfdsagrtytrytr[m].Tag != null && tc.sfdsagrtytrytr[m].Tag.ToString() == subCatID)
                                                    {
                                                        tc.sfdsagrtytrytr[m].IsWorkingOnBackgroundUI = false;
                                                        tc.sfdsagrtytrytr[m].Tag = null;
                                                        break;
                                                    }
                                                }
                                            }


                                            // This is the library's own instance when Redo found
                                            // the ID, otherwise the object given to the
                                            // constructor.
                                            dsfgsedfsdfds343 URcat = UndoSubCats[z];
                                            // dfgshgddfgd runs only when dfgsdgdfgf is false.
                                            if (!URcat.dfgsdgdfgf)
                                                URcat.dfgshgddfgd();
                                            List<string> remdids = new List<string>();
                                            remdids = URcat.fdgdf454fdre();
                                            if (remdids != null && remdids.Count > 0)
                                            {
                                                remids.AddRange(remdids);
                                            }

                                            // Cancels every queued RemoveFileInfo with this ID,
                                            // which includes the three path entries and two search
                                            // entries Redo added. It walks backwards so RemoveAt
                                            // skips nothing.
                                            for (int m = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; m >= 0; m--)
                                            { if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[m].ID == URcat.fdgs4dfgdfg) jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(m); }
                                            // Takes the ID out of the three lists the constructor
                                            // and Redo added it to, and clears dfg4354gdfgfd. The
                                            // checks in the constructor and Redo then see the ID
                                            // as unmarked again.
                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(subCatID))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Remove(subCatID);
                                            }
                                            if (SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(subCatID))
                                            {
                                                SearchControl.MyNoteSearcher.DeletedSubCatIDs.Remove(subCatID);
                                            }

                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Contains(subCatID))
                                            {
                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjij3i43989sdifs.Remove(subCatID);
                                            }
                                            URcat.dfg4354gdfgfd = false;

                                            // Re-add order: three methods run on the object, then
                                            // fdghfd56455445gfh54 puts it into the category,
                                            // adf4ygfgh54fg is set to its ID and
                                            // fhfg546hggfh5654gfg runs.
                                            URcat.sgff45fdgfd();
                                            URcat.fdg4543hdxcr342();
                                            URcat.dfgdsfg454fdg454();
                                            alllibs.sdfer3wer[i].sdf34e23fds[j].fdghfd56455445gfh54(URcat);
                                            alllibs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = URcat.fdgs4dfgdfg;
                                            alllibs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls !=
                                                null)
                                            {

                                                // Only the first tab control tagged with the
                                                // category name receives the tab, thanks to the
                                                // break below.
                                                for (int m = 0; m < (Application.Current.MainWindow as mainWindow).allControls.dfgdf345435.Count; m++)
                                                {
                                                    CustomTabControl tabc = (Application.Current.MainWindow as mainWindow).allControls.dfgdf345435[m];
                                                    if (tabc != null)
                                                    {
                                                        if (tabc.Tag != null && tabc.Tag.ToString() == Cat)
                                                        {
                                                            // Both indexes are clamped to 0..Items.Count, where
                                                            // Count itself means append: a saved 5 with 3 tabs
                                                            // becomes 3, and a negative one becomes 0. Only pos
                                                            // is passed to AddNewItem; PosInt is clamped again
                                                            // for the final selection.
                                                            PosInt = Math.Max(0, Math.Min(PosInt, tabc.Items.Count));
                                                            pos = Math.Max(0, Math.Min(pos, tabc.Items.Count));
                                                            tabc.IsWorkingOnData = true;
                                                            tabc.AddNewItem(URcat, pos);
                                                            tabc.IsWorkingOnData = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Here both the highlight name and ID come from
                                        // sdfgfds54fggdfgdfg454fgf, and they stay null and 0 when
                                        // it is not set.
                                        if (alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd != null)
                                        {
                                            alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.dfgshgddfgd();
                                            if (alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                            {
                                                highlightcolorname = alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                                                highlightcolorID = alllibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                    // ReinstallSnapshot gets the IDs from every re-added item, the counterpart of
                    // Redo's RemoveSnapshot call.
                    if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.ReinstallSnapshot(remids);
                    }
                    // The same refresh sequence as at the end of Redo, with subCatID holding the
                    // last re-added ID.
                    if ((System.Windows.Application.Current.MainWindow is mainWindow && (System.Windows.Application.Current.MainWindow as mainWindow).allControls != null))
                    {
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(book, Cat, subCatID, highlightcolorname, highlightcolorID);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = highlightcolorname;

                        if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        if ((System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (System.Windows.Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }
                        // Exceptions from clearing the search control or the dsfwsdrfr3432 calls
                        // are swallowed, so the selection below still gets set.
                        try
                        {
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            if ((System.Windows.Application.Current.MainWindow as mainWindow).allControls != null && (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (System.Windows.Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                        catch { }
                        // PosInt is clamped to 0..Count-1 of saddasdweqwewqeqwe: PosInt 4 with 3
                        // items gives 2. With no items, Min(0, -1) gives -1, which clears the
                        // selection of a WPF selector.
                        PosInt = Math.Min(Math.Max(0, PosInt), (System.Windows.Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.Items.Count - 1);
                        (System.Windows.Application.Current.MainWindow as mainWindow).allControls.saddasdweqwewqeqwe.SelectedIndex = PosInt;
                    }
                }
                // Runs after every Undo that had a command stack, whether or not anything was
                // restored.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
