/*
 * Implements an undoable paste of a group of dsfgsedfsdfds343 items into one sub entry of a
 * category held by the main window's allLibs. Undo and Redo walk the same path: they find the
 * category in sdfer3wer whose dsfsfsdf equals the first item's dfgsddfsgdgfd, then the sub entry
 * whose adfs234dfsdfd equals its dfgs4354fgdfgdfgfd, and handle every stored item in reverse
 * order. Undo flags each item, purges pending tasks for its id, queues RemoveFileInfo entries for
 * its folders and xml file, starts the 5-second timer and closes its tab. Redo withdraws those
 * queued entries, hands the item back to the sub entry and reopens the tab at PosInt. Both then
 * read the current selection back from allLibs, push it to allControls, refresh snapshots and the
 * search view, and call sfajk3j249ifsokk3jkd9fisfs.
 */
using SyleVia;
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Interface.Tab;
using System;
using System.Collections.Generic;
using System.Windows;

namespace SyleVia.Controls
{
    public class CopyAndPasteSubCatCommandItem : FileCommandItem
    {
        /// <summary>
        /// Tab index shared between Undo and Redo. Undo sets it for each item whose tab it finds,
        /// and because items run from last to first it ends on item 0's index. Redo inserts every
        /// item at this same index. Example: tabs at 4, 5 and 6 are removed as 6, 5, 4, leaving
        /// PosInt = 4. Redo then inserts item 2 at 4, item 1 at 4 and item 0 at 4. If AddNewItem
        /// inserts at the index it is given, this restores the order 0, 1, 2 at positions 4, 5 and
        /// 6. When no tab matches, the value from the previous run, or 0, stays.
        /// </summary>
        public int PosInt = 0;
        /// <summary>
        /// Holds the pasted items. All of them are assumed to share item 0's category and sub ids,
        /// because only item 0's ids are used to find the target. Undo replaces each entry with the
        /// live instance it finds in the sub entry, so Redo re-adds that same object.
        /// </summary>
        List<dsfgsedfsdfds343> UndoSubCats = new List<dsfgsedfsdfds343>();
        /// <summary>
        /// Copies the caller's list, so later adds or removes on that list do not change which
        /// items this command handles; the item objects themselves are shared. A null list throws
        /// ArgumentNullException from the List constructor. An empty list makes Undo and Redo skip
        /// all item work.
        /// </summary>
        public CopyAndPasteSubCatCommandItem(FileCommandStack commandStack, List<dsfgsedfsdfds343> lst)
            : base(commandStack)
        {
            UndoSubCats = new List<dsfgsedfsdfds343>(lst);
            RedoHint = SyleVia.Resources.Languages.Strings.RedoPasteFile;
            UndoHint = SyleVia.Resources.Languages.Strings.UndoPasteFile;
        }

        /// <summary>
        /// Returning false keeps every paste as its own step on the command stack, even when pastes
        /// follow one another.
        /// </summary>
        public override bool Merge(FileCommandItem newitem)
        {
            return false;
        }

        /// <summary>
        /// Reverses the paste. Each item is taken out of the sub entry and queued for removal on
        /// disk and from search. The strings that the items report are then passed to
        /// RemoveSnapshot.
        /// </summary>
        public override void Undo()
        {
            // With no command stack nothing happens at all, including the final call at the end.
            if (_commandStack != null)
            {
                string active_FolderCat_ID = null;
                string old_active_FolderSub_ID = null;
                string newActiveNoteSubCatID = null;
                // Collects the strings that each matched item returns from fdgdf454fdre. They are
                // handed to RemoveSnapshot only once, after every item has been processed.
                List<string> actionsNoSnapshot = new List<string>();

                // These values start empty or zero and are filled from the sub entry at 282 or
                // from allLibs' current selection at 310. They end up in dfsdfrwerwe and
                // fgdf8567546.
                string search_NoteTextBoxText = null;
                int search_NoteSliderValue = 0;

                // Requires that the main window is a mainWindow with allLibs set, and that at
                // least one item exists, since item 0 is read next. If these fail, the method goes
                // straight to the final call.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoSubCats.Count > 0)
                {
                    adsdsae21q323 MyAllLibs = (Application.Current.MainWindow as mainWindow).allLibs;

                    // Only item 0 supplies the category and sub ids that locate every item.
                    active_FolderCat_ID = UndoSubCats[0].dfgsddfsgdgfd;
                    old_active_FolderSub_ID = UndoSubCats[0].dfgs4354fgdfgdfgfd;

                    fdserwezdsfe uiTypeControls = (Application.Current.MainWindow as mainWindow).allControls;

                    // Any missing id, control set or library ends Undo here, before the final call
                    // at the end of the method.
                    if (active_FolderCat_ID == null || old_active_FolderSub_ID == null || uiTypeControls == null || MyAllLibs == null)
                    {
                        return;
                    }

                    if (active_FolderCat_ID != null && old_active_FolderSub_ID != null)
                    {
                        // Linear scan for the category whose dsfsfsdf matches. The break at 291
                        // stops after the first match.
                        for (int i = 0; i < MyAllLibs.sdfer3wer.Count; i++)
                        {
                            if (MyAllLibs.sdfer3wer[i].dsfsfsdf == active_FolderCat_ID)
                            {
                                // kjfgh34fgdhhgf runs only while the category's sdfsdfsd flag is
                                // false; Redo applies the same guard.
                                if (!MyAllLibs.sdfer3wer[i].sdfsdfsd)
                                {
                                    MyAllLibs.sdfer3wer[i].kjfgh34fgdhhgf();
                                }
                                // Makes this category the one recorded in allLibs. It is read back
                                // at 301 as the active category once all items are done.
                                MyAllLibs.sdfsdf32343232sdf32 = active_FolderCat_ID;
                                MyAllLibs.dsfaszxcv232dsd();
                                for (int j = 0; j < MyAllLibs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    if (MyAllLibs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == old_active_FolderSub_ID)
                                    {
                                        // Same guard pattern as for the category:
                                        // fghfgh443rfgrnuy56tgh runs only when hb4523dsdfds is
                                        // false.
                                        if (!MyAllLibs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds)
                                        {
                                            MyAllLibs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();
                                        }
                                        // Records the sub id on the category. After the loop it is
                                        // read back through
                                        // allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd at 304.
                                        MyAllLibs.sdfer3wer[i].y4543dsfs3432dfd = old_active_FolderSub_ID;
                                        MyAllLibs.sdfer3wer[i].rte4rtertre();

                                        // Runs from the last item to the first, so PosInt finishes
                                        // on item 0's tab position. An item whose id is not found
                                        // in the sub entry's dfgdf43dfg433 is skipped and keeps
                                        // its stored instance.
                                        for (int u = UndoSubCats.Count - 1; u >= 0; u--)
                                        {
                                            newActiveNoteSubCatID = UndoSubCats[u].fdgs4dfgdfg;

                                            for (int k = 0; k < MyAllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; k++)
                                            {
                                                // Matches on fdgs4dfgdfg. The break at 273 means
                                                // only the first entry with that id is handled.
                                                if (MyAllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k].fdgs4dfgdfg == newActiveNoteSubCatID)
                                                {
                                                    dsfgsedfsdfds343 s = MyAllLibs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[k];

                                                    // fdgdf454fdre may return null or an empty list;
                                                    // only non-empty results are added.
                                                    List < string > lstActions = s.fdgdf454fdre();

                                                    if (lstActions != null && lstActions.Count > 0)
                                                    {
                                                        actionsNoSnapshot.AddRange(lstActions);
                                                    }

                                                    // Adds the id to dsferwer at most once. The
                                                    // identical check at 212 therefore never adds it a
                                                    // second time, and Redo removes it.
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(newActiveNoteSubCatID))
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(newActiveNoteSubCatID);
                                                    }

                                                    // Redo sets this flag back to false.
                                                    s.dfg4354gdfgfd = true;
                                                    s.dfgsdfgfd454fgf();

                                                    // Stores the live instance found in the sub entry,
                                                    // so Redo works on the object that was really in the
                                                    // sub entry.
                                                    UndoSubCats[u] = s;

                                                    int index;
                                                    // Clears only the first entry in sfdsagrtytrytr
                                                    // tagged with this id: it resets
                                                    // IsWorkingOnBackgroundUI and drops the tag. Redo
                                                    // repeats this at 439.
                                                    for (index = 0; index < uiTypeControls.sfdsagrtytrytr.Count; index++)
                                                    {
                                                        if (uiTypeControls.sfdsagrtytrytr[index].Tag != null && uiTypeControls.sfdsagrtytrytr[index].Tag.ToString() == newActiveNoteSubCatID)
                                                        {
                                                            uiTypeControls.sfdsagrtytrytr[index].IsWorkingOnBackgroundUI = false;
                                                            uiTypeControls.sfdsagrtytrytr[index].Tag = null;
                                                            break;
                                                        }
                                                    }

                                                    // Drops every queued RemoveFileInfo with this ID
                                                    // before the new ones below are added, so undoing
                                                    // the same item again does not pile up entries. The
                                                    // loop runs backwards so that RemoveAt does not
                                                    // shift unvisited elements.
                                                    for (index = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; index >= 0; index--)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[index].ID == newActiveNoteSubCatID)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(index);
                                                        }
                                                    }

                                                    // Under AddOrRemoveTaskLock, removes every Index
                                                    // task whose indexBook.ghfghfg545 equals the id. The
                                                    // loop runs backwards so that removals do not skip
                                                    // entries. Redo runs the same purge at 455.
                                                    lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                    {
                                                        if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                        {
                                                            for (int i2 = mdsiowoeroriee.TaskList.Count - 1; i2 >= 0; i2--)
                                                            {
                                                                if (mdsiowoeroriee.TaskList[i2].IndexTaskType == IndexTask.TaskType.Index &&
                                                                    mdsiowoeroriee.TaskList[i2].BookToken != null && mdsiowoeroriee.TaskList[i2].BookToken.indexBook != null &&
                                                                    mdsiowoeroriee.TaskList[i2].BookToken.indexBook.ghfghfg545 == newActiveNoteSubCatID
                                                                    )
                                                                {
                                                                    mdsiowoeroriee.TaskList.RemoveAt(i2);
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // The list sdfasjij3i4jijsdikfjij34wsdfd is changed
                                                    // only while holding its lock object. Entries whose
                                                    // ghfghfg545 equals the id are removed from the end
                                                    // backwards.
                                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                        {
                                                            for (int i2 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; i2 >= 0; i2--)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[i2].ghfghfg545 == newActiveNoteSubCatID)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(i2);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Same purge for sdfjj3ijijskdfjikji3j4isfjkj343dfd,
                                                    // matched through indexBook.ghfghfg545, under its
                                                    // own lock.
                                                    lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                    {
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                        {
                                                            for (int i2 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; i2 >= 0; i2--)
                                                            {
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[i2].indexBook.ghfghfg545 == newActiveNoteSubCatID)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(i2);
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Builds the folder path mcmnjernj3948dfjisjdkjj3s3d
                                                    // / sdfsfd34dsfds / dsfsdf34dsdsfd /
                                                    // dfsgrd4534fdg56435fgfd. Path.Combine throws on a
                                                    // null part, and it drops the earlier parts if a
                                                    // later part is rooted.
                                                    string fileName = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                    fileName = System.IO.Path.Combine(fileName, s.sdfsfd34dsfds);
                                                    fileName = System.IO.Path.Combine(fileName, s.dsfsdf34dsdsfd);
                                                    fileName = System.IO.Path.Combine(fileName, s.dfsgrd4534fdg56435fgfd);

                                                    // The first queued entry is a Directory removal for
                                                    // that path, stamped with the current time in ticks.
                                                    RemoveFileInfo fi1 = new RemoveFileInfo();
                                                    fi1.filename = fileName;
                                                    fi1.ID = newActiveNoteSubCatID;
                                                    fi1.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    fi1.TimeTick = DateTime.Now.Ticks;
                                                    // Whether Contains can match a freshly built entry
                                                    // depends on how RemoveFileInfo defines equality.
                                                    // Entries with this ID were already cleared at 116.
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(fi1))
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(fi1);

                                                    // Builds the item's file path under the
                                                    // asdfsajk3jkjisjdfij3jkjskdfs root, named by its id
                                                    // plus ".xml". For example, id "abc" gives the path
                                                    // ending in sdfsfd34dsfds / dsfsdf34dsdsfd /
                                                    // abc.xml.
                                                    string noteDirectory = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.sdfsfd34dsfds);
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.dsfsdf34dsdsfd);
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.fdgs4dfgdfg + ".xml");

                                                    RemoveFileInfo fi4 = new RemoveFileInfo();
                                                    fi4.filename = noteDirectory;
                                                    fi4.ID = newActiveNoteSubCatID;
                                                    fi4.fileType = RemoveFileInfo.RemoveFileType.File;
                                                    fi4.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(fi4))
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(fi4);

                                                    // Same three parts as the first path, but under the
                                                    // asdfsajk3jkjisjdfij3jkjskdfs root. This queues a
                                                    // second Directory removal alongside the xml file.
                                                    noteDirectory = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.sdfsfd34dsfds);
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.dsfsdf34dsdsfd);
                                                    noteDirectory = System.IO.Path.Combine(noteDirectory, s.dfsgrd4534fdg56435fgfd);
                                                    RemoveFileInfo fi2 = new RemoveFileInfo();
                                                    fi2.filename = noteDirectory;
                                                    fi2.ID = newActiveNoteSubCatID;
                                                    fi2.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                    fi2.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(fi2))
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(fi2);

                                                    // This entry and the one at 215 carry no file name,
                                                    // only the id and a search-related type:
                                                    // SearchSubCat here, SearchNoteSubCat below.
                                                    RemoveFileInfo fi3 = new RemoveFileInfo();
                                                    fi3.filename = null;
                                                    fi3.ID = newActiveNoteSubCatID;
                                                    fi3.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                                                    fi3.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(fi3))
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(fi3);
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(newActiveNoteSubCatID))
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(newActiveNoteSubCatID);

                                                    RemoveFileInfo fi5 = new RemoveFileInfo();
                                                    fi5.filename = null;
                                                    fi5.ID = newActiveNoteSubCatID;
                                                    fi5.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                                                    fi5.TimeTick = DateTime.Now.Ticks;
                                                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(fi5))
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(fi5);
                                                    // Marks the id as deleted for the note searcher;
                                                    // Redo removes it at 509.
                                                    if (!SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(newActiveNoteSubCatID))
                                                        SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(newActiveNoteSubCatID);

                                                    // The timer is created once, with a 5-second
                                                    // interval, and gets its Tick handler only at
                                                    // creation, so the handler is never attached twice.
                                                    // Later Undo calls only restart it if it has been
                                                    // disabled.
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d == null)
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d = new System.Windows.Threading.DispatcherTimer();
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Interval = TimeSpan.FromSeconds(5);
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.xjmnjje388dusfji343d.Tick += jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.skjkksdjfiiiii399dsf8934sdf;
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

                                                    s.dfgdsfg454fdg454();

                                                    // Hands the item's id to the sub entry's
                                                    // dhfdghf5465454, then calls fhfg546hggfh5654gfg on
                                                    // the same sub entry.
                                                    MyAllLibs.sdfer3wer[i].sdf34e23fds[j].dhfdghf5465454(newActiveNoteSubCatID);
                                                    MyAllLibs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                    // If the main window or its controls are gone, this
                                                    // leaves the k loop without touching tabs. The outer
                                                    // loop still continues with the next item.
                                                    if (!(Application.Current.MainWindow is mainWindow) || (Application.Current.MainWindow as mainWindow).allControls == null)
                                                    {
                                                        break;
                                                    }


                                                    // Finds the first tab control tagged with the sub
                                                    // id, then the tab item tagged with the item id. It
                                                    // records that item's index in PosInt and removes
                                                    // it. IsWorkingOnData is true during the removal and
                                                    // false after it; Redo uses the same bracket around
                                                    // AddNewItem.
                                                    for (int z = 0; z < uiTypeControls.dfgdf345435.Count; z++)
                                                    {
                                                        CustomTabControl tabControl = uiTypeControls.dfgdf345435[z];
                                                        if (tabControl != null && tabControl.Tag != null && tabControl.Tag.ToString() == old_active_FolderSub_ID)
                                                        {
                                                            for (int y = 0; y < tabControl.Items.Count; y++)
                                                            {
                                                                if (tabControl.Items[y] is CustomTabItem &&
                                                                    (tabControl.Items[y] as CustomTabItem).Tag != null &&
                                                                    (tabControl.Items[y] as CustomTabItem).Tag.ToString() == newActiveNoteSubCatID)
                                                                {
                                                                    PosInt = y;
                                                                    tabControl.IsWorkingOnData = true;
                                                                    tabControl.Items.RemoveAt(y);
                                                                    tabControl.IsWorkingOnData = false;
                                                                    break;
                                                                }
                                                            }
                                                            // Stops at the first tab control with the sub's tag,
                                                            // whether or not a matching tab item was found.
                                                            break;
                                                        }
                                                    }
                                                    break;
                                                }
                                            }
                                        }

                                        newActiveNoteSubCatID = MyAllLibs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg;
                                        if (MyAllLibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd != null)
                                        {
                                            MyAllLibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.dfgshgddfgd();
                                            search_NoteTextBoxText = MyAllLibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                            if (MyAllLibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                            {
                                                search_NoteSliderValue = MyAllLibs.sdfer3wer[i].sdf34e23fds[j].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                            }
                                        }
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }

                    // RemoveSnapshot is called even when no item reported any strings, in which
                    // case it gets an empty list.
                    if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySnapShots.RemoveSnapshot(actionsNoSnapshot);
                    }

                    // Reads the active ids back from allLibs rather than from local state. If
                    // dsfoo32ro32o90s3 is null, the sub id stays as item 0's, and the item id
                    // stays as set at 278.
                    active_FolderCat_ID = MyAllLibs.sdfsdf32343232sdf32;
                    if (MyAllLibs.dsfoo32ro32o90s3 != null)
                    {
                        old_active_FolderSub_ID = MyAllLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            newActiveNoteSubCatID = MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                search_NoteTextBoxText = MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    search_NoteSliderValue = MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }

                    // Pushes the category, sub, item id and search values into allControls. It
                    // also stores the search text in fgdf8567546 and calls ldfdsaovueronote when
                    // dsfwsdrfr3432 is set.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(active_FolderCat_ID, old_active_FolderSub_ID, newActiveNoteSubCatID, search_NoteTextBoxText, search_NoteSliderValue);

                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = search_NoteTextBoxText;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }


                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // Any exception from clearing the search control, hdooweoseerc or
                        // HideDigitPopup is swallowed, so the refresh cannot stop the undo.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }

                            if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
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


                // Runs whenever a command stack exists and the early return at 52 was not taken,
                // including when the list was empty.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// Re-applies the paste. Each stored item is handed back to the sub entry, its queued
        /// removals are withdrawn, and its tab is reinserted at PosInt.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                string active_FolderCat_ID = null;
                string active_FolderSub_ID = null;
                string newActiveNoteSubCatID = null;
                string search_NoteTextBoxText = null;
                int search_NoteSliderValue = 0;

                // Without a mainWindow, Redo returns here and also skips the final call at 618.
                if (Application.Current == null || Application.Current.MainWindow == null || !(Application.Current.MainWindow is mainWindow))
                {
                    return;
                }

                fdserwezdsfe uiTypeControls = (Application.Current.MainWindow as mainWindow).allControls;
                // Needs the controls, allLibs and at least one item, since item 0's ids are read
                // next.
                if (uiTypeControls != null && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoSubCats.Count > 0)
                {
                    adsdsae21q323 MyAllLibs = (Application.Current.MainWindow as mainWindow).allLibs;

                    active_FolderCat_ID = UndoSubCats[0].dfgsddfsgdgfd;
                    active_FolderSub_ID = UndoSubCats[0].dfgs4354fgdfgdfgfd;


                    if (active_FolderCat_ID != null && active_FolderSub_ID != null)
                    {
                        int frg;
                        for (frg = 0; frg < MyAllLibs.sdfer3wer.Count; frg++)
                        {
                            if (MyAllLibs.sdfer3wer[frg].dsfsfsdf == active_FolderCat_ID)
                            {
                                // Same guard as in Undo: kjfgh34fgdhhgf runs only when the
                                // category's sdfsdfsd is false.
                                if (!MyAllLibs.sdfer3wer[frg].sdfsdfsd)
                                {
                                    MyAllLibs.sdfer3wer[frg].kjfgh34fgdhhgf();
                                }

                                // Records this category in allLibs; it is read back at 564.
                                MyAllLibs.sdfsdf32343232sdf32 = active_FolderCat_ID;
                                MyAllLibs.dsfaszxcv232dsd();


                                // Gathers the dfsdfderew lists of all items from last to first and
                                // passes them to CopySnapshot once. This happens after the
                                // category matches but before the sub entry is found, so it runs
                                // even if no sub matches.
                                List<dfsdfderew> usedTags = new List<dfsdfderew>();
                                for (int u = UndoSubCats.Count - 1; u >= 0; u--)
                                {
                                    List<dfsdfderew> tagsOfSubCat = UndoSubCats[u].fgfdgfd4543fdgfd();
                                    if (tagsOfSubCat != null && tagsOfSubCat.Count > 0)
                                    {
                                        usedTags.AddRange(tagsOfSubCat);
                                    }
                                }
                                if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                                {
                                    (Application.Current.MainWindow as mainWindow).mySnapShots.CopySnapshot(usedTags);
                                }

                                for (int fi = 0; fi < MyAllLibs.sdfer3wer[frg].sdf34e23fds.Count; fi++)
                                {
                                    // First sub entry whose adfs234dfsdfd equals item 0's sub id;
                                    // the break at 555 ends the scan.
                                    if (MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].adfs234dfsdfd == active_FolderSub_ID)
                                    {
                                        if (!MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].hb4523dsdfds)
                                        {
                                            MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].fghfgh443rfgrnuy56tgh();
                                        }

                                        MyAllLibs.sdfer3wer[frg].y4543dsfs3432dfd = active_FolderSub_ID;
                                        MyAllLibs.sdfer3wer[frg].rte4rtertre();

                                        // Works on the instances that Undo stored in UndoSubCats,
                                        // with no lookup in the sub entry. Running from last to
                                        // first fits the single shared insert position PosInt.
                                        for (int u = UndoSubCats.Count - 1; u >= 0; u--)
                                        {
                                            newActiveNoteSubCatID = UndoSubCats[u].fdgs4dfgdfg;

                                            {
                                                dsfgsedfsdfds343 s = UndoSubCats[u];
                                                // Clears the flag that Undo set to true.
                                                s.dfg4354gdfgfd = false;


                                                int idx;
                                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                {
                                                    // Clears the first sfdsagrtytrytr entry tagged with
                                                    // this id, as Undo does.
                                                    for (idx = 0; idx < uiTypeControls.sfdsagrtytrytr.Count; idx++)
                                                    {
                                                        if (uiTypeControls.sfdsagrtytrytr[idx].Tag != null && uiTypeControls.sfdsagrtytrytr[idx].Tag.ToString() == newActiveNoteSubCatID)
                                                        {
                                                            uiTypeControls.sfdsagrtytrytr[idx].IsWorkingOnBackgroundUI = false;
                                                            uiTypeControls.sfdsagrtytrytr[idx].Tag = null;
                                                            break;
                                                        }
                                                    }
                                                }

                                                // List.Remove drops only the first occurrence. Undo
                                                // adds the id at most once, so this removes it, and
                                                // the same check at 507 then finds nothing.
                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(newActiveNoteSubCatID))
                                                {
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Remove(newActiveNoteSubCatID);
                                                }

                                                // Purges Index tasks for this id under
                                                // AddOrRemoveTaskLock, with the same filter and
                                                // backward loop as Undo.
                                                lock (mdsiowoeroriee.AddOrRemoveTaskLock)
                                                {
                                                    if (mdsiowoeroriee.TaskList != null && mdsiowoeroriee.TaskList.Count > 0)
                                                    {
                                                        for (int i2 = mdsiowoeroriee.TaskList.Count - 1; i2 >= 0; i2--)
                                                        {
                                                            if (mdsiowoeroriee.TaskList[i2].IndexTaskType == IndexTask.TaskType.Index &&
                                                                mdsiowoeroriee.TaskList[i2].BookToken != null && mdsiowoeroriee.TaskList[i2].BookToken.indexBook != null &&
                                                                mdsiowoeroriee.TaskList[i2].BookToken.indexBook.ghfghfg545 == newActiveNoteSubCatID
                                                                )
                                                            {
                                                                mdsiowoeroriee.TaskList.RemoveAt(i2);
                                                            }
                                                        }
                                                    }
                                                }

                                                // Same purge of sdfasjij3i4jijsdikfjij34wsdfd by
                                                // ghfghfg545, under its lock object.
                                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud)
                                                {
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                                                    {
                                                        for (int i2 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; i2 >= 0; i2--)
                                                        {
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[i2].ghfghfg545 == newActiveNoteSubCatID)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(i2);
                                                            }
                                                        }
                                                    }
                                                }
                                                // Same purge of sdfjj3ijijskdfjikji3j4isfjkj343dfd
                                                // through indexBook.ghfghfg545, under its own lock.
                                                lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd)
                                                {
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                                                    {
                                                        for (int i2 = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; i2 >= 0; i2--)
                                                        {
                                                            if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[i2].indexBook.ghfghfg545 == newActiveNoteSubCatID)
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(i2);
                                                            }
                                                        }
                                                    }
                                                }

                                                // Withdraws every queued RemoveFileInfo whose ID
                                                // equals the item's id. This covers the five entries
                                                // Undo added for it, and the loop runs backwards so
                                                // that removals do not skip entries.
                                                for (idx = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; idx >= 0; idx--)
                                                {
                                                    if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[idx].ID == s.fdgs4dfgdfg)
                                                    {
                                                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(idx);
                                                    }
                                                }

                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(newActiveNoteSubCatID))
                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Remove(newActiveNoteSubCatID);
                                                // Lets the note searcher treat the id as present
                                                // again, reversing Undo's add at 222.
                                                if (SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(newActiveNoteSubCatID))
                                                    SearchControl.MyNoteSearcher.DeletedSubCatIDs.Remove(newActiveNoteSubCatID);

                                                // Hands the item object to the sub entry's
                                                // fdghfd56455445gfh54, then calls
                                                // dfgdfg44fgfdgf(false) on the item.
                                                MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].fdghfd56455445gfh54(s);
                                                s.dfgdfg44fgfdgf(false);
                                                // The assignment at 523 runs for every item in
                                                // descending order anyway. As a result,
                                                // adf4ygfgh54fg always ends as item 0's id.
                                                if (u == 0)
                                                {
                                                    MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].adf4ygfgh54fg = s.fdgs4dfgdfg;
                                                }

                                                s.dfgdsfg454fdg454();
                                                s.sgff45fdgfd();
                                                s.fdg4543hdxcr342();

                                                // Each item in turn becomes the sub entry's
                                                // adf4ygfgh54fg before fhfg546hggfh5654gfg runs. For
                                                // three items this sets the ids of item 2, then item
                                                // 1, then item 0.
                                                MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].adf4ygfgh54fg = s.fdgs4dfgdfg;
                                                MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].fhfg546hggfh5654gfg();

                                                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                {
                                                    for (int z = 0; z < (Application.Current.MainWindow as mainWindow).allControls.dfgdf345435.Count; z++)
                                                    {
                                                        CustomTabControl tabControl = (Application.Current.MainWindow as mainWindow).allControls.dfgdf345435[z];
                                                        // Only the first tab control tagged with the sub id
                                                        // receives the item.
                                                        if (tabControl != null && tabControl.Tag != null && tabControl.Tag.ToString() == active_FolderSub_ID)
                                                        {
                                                            // Clamps PosInt to the range 0 to Items.Count. A
                                                            // stored 7 with 3 tabs becomes 3, which is the end
                                                            // position, and a negative value becomes 0. The
                                                            // clamped value is kept for the next item.
                                                            PosInt = Math.Max(0, Math.Min(PosInt, tabControl.Items.Count));
                                                            tabControl.IsWorkingOnData = true;
                                                            tabControl.AddNewItem(s, PosInt);
                                                            tabControl.IsWorkingOnData = false;
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // dfgshgddfgd runs only when the sub entry has a
                                        // ghdfg4534fgfdd.
                                        if (MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].ghdfg4534fgfdd != null)
                                        {
                                            MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].ghdfg4534fgfdd.dfgshgddfgd();
                                        }

                                        if (MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].ghdfg4534fgfdd != null && MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                        {
                                            // Unlike Undo, the search text here comes from
                                            // sdfgfds54fggdfgdfg454fgf.dsf3r3d. Both values may be
                                            // replaced at 573 and 576.
                                            search_NoteTextBoxText = MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dsf3r3d;
                                            search_NoteSliderValue = MyAllLibs.sdfer3wer[frg].sdf34e23fds[fi].ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                        }

                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }


                    // Re-reads the active category, sub and item ids and the search values from
                    // allLibs, exactly as Undo does after its loop.
                    active_FolderCat_ID = MyAllLibs.sdfsdf32343232sdf32;
                    if (MyAllLibs.dsfoo32ro32o90s3 != null)
                    {
                        active_FolderSub_ID = MyAllLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                        if (MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                        {
                            newActiveNoteSubCatID = MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.adf4ygfgh54fg;
                            if (MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd != null)
                            {
                                search_NoteTextBoxText = MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.fdsg435hjghf56fgf;
                                if (MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf != null)
                                {
                                    search_NoteSliderValue = MyAllLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.ghdfg4534fgfdd.sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                }
                            }
                        }
                    }

                    // Pushes the selection into allControls, stores the search text in fgdf8567546
                    // and calls ldfdsaovueronote when dsfwsdrfr3432 is set.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(active_FolderCat_ID, active_FolderSub_ID, newActiveNoteSubCatID, search_NoteTextBoxText, search_NoteSliderValue);
                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = search_NoteTextBoxText;
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }


                        // Snapshot items are refreshed after CopySnapshot and the re-added items.
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }

                        // Exceptions from clearing the search control, hdooweoseerc or
                        // HideDigitPopup are swallowed, as in Undo.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }

                            if ((Application.Current.MainWindow as mainWindow).allControls != null)
                                if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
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

                // Runs whenever a command stack and a mainWindow exist, even if no item was
                // restored.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }
    }
}
