/*
 * Undo/redo command for a batch of newly added book entries: Undo takes them back out of the data
 * and the visible list, and Redo puts them back at their recorded positions. Both directions take
 * the three names from UndoBooks[0] and walk allLibs down through three nested lists, loading and
 * selecting each level on the way, then handle every entry of UndoBooks inside the matched
 * innermost entry. Undo swaps each stored entry for the live object, records its list index and
 * queues its files on the shared static removal list, which a 5-second timer serves; Redo drops
 * those queued records before re-adding the stored object. Each direction ends by refreshing the
 * main window's parts and calling sfajk3j249ifsokk3jkd9fisfs on the shared static class.
 */
using SyleVia.Tab.Right;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using SyleVia.BookData;
using System.IO;

namespace SyleVia.Controls
{
    /// <summary>
    /// This class represents a file command in the undo/redo command stacks.
    /// </summary>
    public class NewBookCommandItem : FileCommandItem
    {
        /// <summary>
        /// The position of the new item
        /// </summary>
        public int PosInt = 0;

        /// <summary>
        /// Entries handled by this command, with UndoBooks[0] supplying the target names for the
        /// whole batch. Undo replaces each slot with the live object it finds in the data and
        /// writes that object's list index into Position. Redo reads the same objects and their
        /// Position values back, so this list carries state from one direction to the other.
        /// </summary>
        private List<dfsdfderew> UndoBooks = new List<dfsdfderew>();

        /// <summary>
        /// Takes the stack that owns the command and the entries created by the action being
        /// recorded. An empty list makes both Undo and Redo skip every lookup and go straight to
        /// the final shared call.
        /// </summary>
        public NewBookCommandItem(FileCommandStack commandStack, List<dfsdfderew> lst)
            : base(commandStack)
        {
            // The list is copied, so adding or removing entries in the caller's list later does
            // not change which entries this command handles. The entries themselves are the same
            // objects, and Undo overwrites the slots anyway.
            UndoBooks = new List<dfsdfderew>(lst);
            // The hint texts come from the localized resource strings, one for each direction.
            RedoHint = SyleVia.Resources.Languages.Strings.RedoNewItem;
            UndoHint = SyleVia.Resources.Languages.Strings.UndoNewItem;
        }

        public override bool Merge(FileCommandItem newitem)
        {
            // Returning false keeps every new-book action as its own step on the stack, so it is
            // never combined with the command pushed after it.
            return false;
        }

        /// <summary>
        /// Undo the command
        /// </summary>
        public override void Undo()
        {
            // Without an owning stack nothing is done, not even the final shared call at the end
            // of the method.
            if (_commandStack != null)
            {
                // Holds the batch's target names, filled from UndoBooks[0], and the book ID that
                // the inner loop is currently processing.
                string BookName = null, LibraryName = null, TabName = null, BookID = null;
                // Ends up holding the value read from the matched tab entry for the last processed
                // book. It stays null if no book matched and is then passed as null to the refresh
                // call.
                string SelectedID = null;
                // Stays 0 unless a matched tab entry has a non-null sdfgfds54fggdfgdfg454fgf.
                int Flag_Mark_Color_Index = 0;

                // The whole lookup needs the main window to be a mainWindow with a non-null
                // allLibs and at least one entry. Otherwise only the final shared call runs.
                if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoBooks.Count > 0)
                {
                    //Find target tab
                    adsdsae21q323 allTabs = (Application.Current.MainWindow as mainWindow).allLibs;
                    // All three names come from the first entry only, so the batch is expected to
                    // share one target. An entry with a different target would still be searched
                    // for inside the first entry's tab.
                    BookName = UndoBooks[0].fgfdgdfgfddf;
                    LibraryName = UndoBooks[0].ghjntytyertre;
                    TabName = UndoBooks[0].ghfghfg545;

                    // allControls is captured once here and used below to clear the controls that
                    // still point at a book.
                    fdserwezdsfe allControls = (Application.Current.MainWindow as mainWindow).allControls;
                    // Returning here also skips the refresh block and the final shared call. A
                    // failed check above, by contrast, still reaches the final call.
                    if (BookName == null || LibraryName == null || TabName == null || allControls == null) return;

                    //The parent book isn't null so proceed:
                    if (BookName != null && LibraryName != null && TabName != null)
                    {
                        // Linear search of allLibs.sdfer3wer by dsfsfsdf. Only the first match is
                        // used, because the break at the end of the matched block leaves the loop.
                        for (int i = 0; i < allTabs.sdfer3wer.Count; i++)
                        {
                            // Each level is loaded lazily when its flag is false, then its name is
                            // stored as selected and a refresh method is called. The same pattern
                            // repeats at the two levels below, so every level on the path is
                            // loaded and selected before any book is touched.
                            if (allTabs.sdfer3wer[i].dsfsfsdf == BookName)
                            {
                                //Load the tab if it's not loaded already
                                if (allTabs.sdfer3wer[i].sdfsdfsd == false)
                                    allTabs.sdfer3wer[i].kjfgh34fgdhhgf();

                                //selected tab = selectedbook
                                allTabs.sdfsdf32343232sdf32 = BookName;
                                // Called after the selected name is assigned, so it sees the new
                                // value.
                                allTabs.dsfaszxcv232dsd();

                                //Look for the library definition
                                for (int j = 0; j < allTabs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    // Second level: the entry whose adfs234dfsdfd equals
                                    // LibraryName. Again only the first match is used.
                                    if (allTabs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == LibraryName)
                                    {
                                        //The library data is loaded earlier if needed
                                        if (allTabs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds == false)
                                            allTabs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                                        //Set the selected library
                                        allTabs.sdfer3wer[i].y4543dsfs3432dfd = LibraryName;
                                        // Runs after y4543dsfs3432dfd is assigned, as at the level
                                        // above.
                                        allTabs.sdfer3wer[i].rte4rtertre();

                                        //Look for the Tab
                                        for (int ii = 0; ii < allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; ii++)
                                        {
                                            // Third level: the entry whose fdgs4dfgdfg equals
                                            // TabName owns the list sdf34dsfsd in which the books
                                            // are searched.
                                            if (allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].fdgs4dfgdfg == TabName)
                                            {
                                                //Load if it's necessary
                                                if (allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].dfgsdgdfgf == false)
                                                    allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].dfgshgddfgd();


                                                //Set tab as the selected tab
                                                allTabs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = TabName;
                                                // Same order as above: name first, then the refresh
                                                // call.
                                                allTabs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                //Time to load the book data and get rid of dfsdfderew data
                                                for (int li = UndoBooks.Count - 1; li >= 0; li--)
                                                {
                                                    // The loop runs from the last entry to the first,
                                                    // the opposite of Redo, so removals and reinsertions
                                                    // mirror each other. With A at index 2 and B at
                                                    // index 5, Undo removes B at 5 and then A at 2. Redo
                                                    // then inserts A at 2 and B at 5, which gives the
                                                    // earlier layout back.
                                                    BookID = UndoBooks[li].dsf3r3d;

                                                    // Finds the live entry with this ID in the tab's
                                                    // list. An ID with no match is skipped, and its
                                                    // UndoBooks slot and Position stay unchanged.
                                                    for (int wi = 0; wi < allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].sdf34dsfsd.Count; wi++)
                                                    {
                                                        if (allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].sdf34dsfsd[wi].dsf3r3d == BookID)
                                                        {
                                                            //Success
                                                            //Now look for the book we need
                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                // Clears the first control in sfsdrfsdfrerewr whose
                                                                // Tag string equals the ID. Every item in its
                                                                // igosooerweoowg loses Tag and Source, then its flag
                                                                // and its own Tag are reset, so the control no
                                                                // longer refers to this book.
                                                                for (int m = 0; m < allControls.sfsdrfsdfrerewr.Count; m++)
                                                                {
                                                                    if (allControls.sfsdrfsdfrerewr[m].Tag != null && allControls.sfsdrfsdfrerewr[m].Tag.ToString() == BookID)
                                                                    {
                                                                        for (int k = 0; k < allControls.sfsdrfsdfrerewr[m].igosooerweoowg.Count; k++)
                                                                        {
                                                                            allControls.sfsdrfsdfrerewr[m].igosooerweoowg[k].Tag = null;
                                                                            allControls.sfsdrfsdfrerewr[m].igosooerweoowg[k].Source = null;
                                                                        }

                                                                        allControls.sfsdrfsdfrerewr[m].sdfs3432dfgsdfsfd32sfds = false;
                                                                        allControls.sfsdrfsdfrerewr[m].Tag = null;
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            //Update the undobooks too
                                                            dfsdfderew tempbook = allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].sdf34dsfsd[wi];
                                                            // The live object replaces the stored one, so Redo
                                                            // later restores the object that was actually in the
                                                            // list. Before that, its fghfdg54645ghfg flag is set
                                                            // to false and jkdfppo3por3kjldfksdf00342jdf00203 is
                                                            // called on it.
                                                            tempbook.fghfdg54645ghfg = false;
                                                            tempbook.jkdfppo3por3kjldfksdf00342jdf00203();
                                                            UndoBooks[li] = tempbook;

                                                            //Now if there are any sent to undo remove values before leaving
                                                            for (int o = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; o >= 0; o--)
                                                            {
                                                                // Walks backwards because RemoveAt shifts later
                                                                // entries down, and a forward loop would skip the
                                                                // entry right after each removal. Every queued
                                                                // record with this ID is dropped before the new ones
                                                                // are added.
                                                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[o].ID == BookID)
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(o);
                                                                }
                                                            }

                                                            //Now queue the downloaded files for removal:
                                                            //1.1 The downloaded image thumbnail
                                                            string filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                                                            // Builds the first path from
                                                            // mcmnjernj3948dfjisjdkjj3s3d and three segments of
                                                            // the book. The fourth segment, gfhgf5645654fghgf,
                                                            // may be null, and in that case no record is queued
                                                            // for this path.
                                                            filename = Path.Combine(filename, tempbook.kyuhj5efdrkj43234df23);
                                                            filename = Path.Combine(filename, tempbook.jkhjhk54x45342543fdg3nyhj);
                                                            filename = Path.Combine(filename, tempbook.jkhjg43543s435u6fhrf);

                                                            if (tempbook.gfhgf5645654fghgf != null)
                                                            {
                                                                filename = Path.Combine(filename, tempbook.gfhgf5645654fghgf);

                                                                // Each record carries the path, the book ID that the
                                                                // clean-up loops match on, the kind of entry, and
                                                                // the current time in ticks.
                                                                RemoveFileInfo rfi = new RemoveFileInfo();
                                                                rfi.filename = filename;
                                                                rfi.ID = BookID;
                                                                rfi.fileType = RemoveFileInfo.RemoveFileType.File;
                                                                rfi.TimeTick = DateTime.Now.Ticks;
                                                                // Contains relies on RemoveFileInfo's equality, so
                                                                // whether a matching record is skipped depends on
                                                                // how that type compares records. A new record
                                                                // carries a fresh tick value.
                                                                if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rfi))
                                                                {
                                                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rfi);
                                                                }
                                                            }

                                                            //1.2 The downloaded image original file if it exists
                                                            filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                            // Second path: the same three segments under
                                                            // asdfsajk3jkjisjdfij3jkjskdfs, ending in the book
                                                            // ID plus ".xml", queued as a file.
                                                            filename = Path.Combine(filename, tempbook.kyuhj5efdrkj43234df23);
                                                            filename = Path.Combine(filename, tempbook.jkhjhk54x45342543fdg3nyhj);
                                                            filename = Path.Combine(filename, tempbook.jkhjg43543s435u6fhrf);
                                                            filename = Path.Combine(filename, tempbook.dsf3r3d + ".xml");

                                                            RemoveFileInfo rfi2 = new RemoveFileInfo();
                                                            rfi2.filename = filename;
                                                            rfi2.ID = BookID;
                                                            rfi2.fileType = RemoveFileInfo.RemoveFileType.File;
                                                            rfi2.TimeTick = DateTime.Now.Ticks;

                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rfi2))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rfi2);
                                                            }


                                                            //1.3 The downloaded books original files directory
                                                            filename = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                                                            // Third path: the same root and segments ending in
                                                            // the bare book ID, queued as a directory. The .xml
                                                            // file and this directory therefore sit side by side
                                                            // in one folder.
                                                            filename = Path.Combine(filename, tempbook.kyuhj5efdrkj43234df23);
                                                            filename = Path.Combine(filename, tempbook.jkhjhk54x45342543fdg3nyhj);
                                                            filename = Path.Combine(filename, tempbook.jkhjg43543s435u6fhrf);
                                                            filename = Path.Combine(filename, tempbook.dsf3r3d);

                                                            RemoveFileInfo rfi3 = new RemoveFileInfo();
                                                            rfi3.filename = filename;
                                                            rfi3.ID = BookID;
                                                            rfi3.fileType = RemoveFileInfo.RemoveFileType.Directory;
                                                            rfi3.TimeTick = DateTime.Now.Ticks;

                                                            if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(rfi3))
                                                            {
                                                                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(rfi3);
                                                            }

                                                            // The timer is shared. It is created once with a
                                                            // 5-second interval and the tick handler
                                                            // skjkksdjfiiiii399dsf8934sdf, or re-enabled if it
                                                            // exists but was stopped. A timer that is already
                                                            // running is left alone, so queuing more records
                                                            // does not restart its countdown.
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


                                                            //update the data to prepare for reconversion to xml
                                                            allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].dgf43dfg435324fdgd(BookID);

                                                            //Remove the book from database information since it's not needed anymore
                                                            allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].dfgdsfg454fdg454();

                                                            //Remove the book from the available list if the tab is on the UI
                                                            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                            {
                                                                // By now dgf43dfg435324fdgd has been given the ID
                                                                // and dfgdsfg454fdg454 has run on the tab entry, so
                                                                // the data side is done. This loop looks for the
                                                                // visible RightTabControl whose Tag equals TabName.
                                                                // If that tab is not shown, the data still changes
                                                                // but Position keeps its old value.
                                                                for (int m = 0; m < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; m++)
                                                                {
                                                                    RightTabControl subtab = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[m];

                                                                    if (subtab != null && subtab.Tag != null && subtab.Tag.ToString() == TabName)
                                                                    {
                                                                        for (int k = 0; k < subtab.Items.Count; k++)
                                                                        {
                                                                            // Only RightTabItem children whose Tag string equals
                                                                            // the ID count; other items are passed over.
                                                                            if (subtab.Items[k] is RightTabItem && (subtab.Items[k] as RightTabItem).Tag != null && (subtab.Items[k] as RightTabItem).Tag.ToString() == BookID)
                                                                            {
                                                                                //Remove this item
                                                                                PosInt = k;
                                                                                // The index is taken before RemoveAt, which is the
                                                                                // spot where Redo puts the item back. PosInt is
                                                                                // overwritten for each entry, and the loop ends with
                                                                                // UndoBooks[0], so PosInt holds that entry's index
                                                                                // afterwards when that entry was found.
                                                                                UndoBooks[li].Position = k;

                                                                                // IsWorkingOnData is true only around the removal
                                                                                // and is reset right after it.
                                                                                subtab.IsWorkingOnData = true;
                                                                                subtab.Items.RemoveAt(k);
                                                                                subtab.IsWorkingOnData = false;
                                                                                break;
                                                                            }
                                                                        }
                                                                        // Only the first tab control with a matching Tag is
                                                                        // handled, whether or not the item was found in it.
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                            //Save the library data
                                                            SelectedID = allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].fdsg435hjghf56fgf;

                                                            // When sdfgfds54fggdfgdfg454fgf is null, the flag
                                                            // index keeps its earlier value. Either way, the
                                                            // following break ends the search for this ID and
                                                            // moves on to the next entry.
                                                            if (allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].sdfgfds54fggdfgdfg454fgf == null) break;
                                                            Flag_Mark_Color_Index = allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].sdfgfds54fggdfgdfg454fgf.dfg43dfg4534dfg;
                                                            break;
                                                        }
                                                    }
                                                }
                                                // This break and the two below end the outer
                                                // searches after the first match at each level.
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

                    // The refresh runs even when no lookup matched, and then receives a null
                    // SelectedID and a flag index of 0.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(BookName, LibraryName, TabName, SelectedID, Flag_Mark_Color_Index);

                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = SelectedID;

                        // Each optional part of the main window is touched only when it exists.
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();

                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }
                        // Exceptions from clearing the search and hiding the popups are swallowed,
                        // so they cannot stop the final shared call below.
                        try
                        {
                            if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                            {
                                (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                            }
                            if ((Application.Current.MainWindow as mainWindow).allControls!=null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            {
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                                (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                            }
                        }
                            
                        catch { }
                    }

                    //Library is updated
                }

                // Called on every Undo that has an owning stack and got past the early return,
                // whether or not any entry was found.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

        /// <summary>
        /// Puts the stored entries back. It uses the same three-level walk as Undo, then processes
        /// each entry in forward order: the stored object is handed back to the tab entry and
        /// reinserted into the visible list at its recorded Position.
        /// </summary>
        public override void Redo()
        {
            if (_commandStack != null)
            {
                string BookName = null, LibraryName = null, TabName = null;
                string CurrentID = null;
                string SelectedID = null;
                fdserwezdsfe allControls = (Application.Current.MainWindow as mainWindow).allControls;

                // Nothing in Redo changes this value, so the refresh call always receives 0.
                int Flag_Mark_Color_Index = 0;

                // Same preconditions as Undo, plus a non-null allControls; if any fails, only the
                // final shared call runs.
                if (Application.Current.MainWindow is mainWindow && allControls != null  && (Application.Current.MainWindow as mainWindow).allLibs != null && UndoBooks.Count > 0)
                {
                    //Find target tab
                    adsdsae21q323 allTabs = (Application.Current.MainWindow as mainWindow).allLibs;
                    BookName = UndoBooks[0].fgfdgdfgfddf;
                    LibraryName = UndoBooks[0].ghjntytyertre;
                    TabName = UndoBooks[0].ghfghfg545;


                    //The parent book isn't null so proceed:
                    if (BookName != null && LibraryName != null && TabName != null)
                    {
                        // Same first-match walk as Undo, loading and selecting each level before
                        // any entry is reinserted.
                        for (int i = 0; i < allTabs.sdfer3wer.Count; i++)
                        {
                            if (allTabs.sdfer3wer[i].dsfsfsdf == BookName)
                            {
                                //Load the tab if it's not loaded already
                                if (allTabs.sdfer3wer[i].sdfsdfsd == false)
                                    allTabs.sdfer3wer[i].kjfgh34fgdhhgf();

                                //selected tab = selectedbook
                                allTabs.sdfsdf32343232sdf32 = BookName;
                                allTabs.dsfaszxcv232dsd();

                                //Look for the library definition
                                for (int j = 0; j < allTabs.sdfer3wer[i].sdf34e23fds.Count; j++)
                                {
                                    if (allTabs.sdfer3wer[i].sdf34e23fds[j].adfs234dfsdfd == LibraryName)
                                    {
                                        //The library data is loaded earlier if needed
                                        if (allTabs.sdfer3wer[i].sdf34e23fds[j].hb4523dsdfds == false)
                                            allTabs.sdfer3wer[i].sdf34e23fds[j].fghfgh443rfgrnuy56tgh();

                                        //Set the selected library
                                        allTabs.sdfer3wer[i].y4543dsfs3432dfd = LibraryName;
                                        allTabs.sdfer3wer[i].rte4rtertre();

                                        //Look for the Tab
                                        for (int ii = 0; ii < allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433.Count; ii++)
                                        {
                                            if (allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].fdgs4dfgdfg == TabName)
                                            {
                                                //Load if it's necessary
                                                if (allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].dfgsdgdfgf == false)
                                                    allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].dfgshgddfgd();


                                                //Set tab as the selected tab
                                                allTabs.sdfer3wer[i].sdf34e23fds[j].adf4ygfgh54fg = TabName;
                                                allTabs.sdfer3wer[i].sdf34e23fds[j].fhfg546hggfh5654gfg();

                                                //Time to add book name and get rid of dfsdfderew data
                                                for (int li = 0; li < UndoBooks.Count; li++)
                                                {
                                                    // The forward order pairs with Undo's reverse order,
                                                    // as traced in Undo, so recorded positions land
                                                    // correctly.
                                                    CurrentID = UndoBooks[li].dsf3r3d;

                                                    // Position was written by Undo. If the item was not
                                                    // shown at that time, Position keeps whatever value
                                                    // it had before.
                                                    int pos = UndoBooks[li].Position;

                                                    //Before doing anything let's get rid of the items
                                                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                    {
                                                        // Same control clean-up as in Undo. It is done
                                                        // first, so no control still refers to this ID when
                                                        // the book is added back.
                                                        for (int m = 0; m < allControls.sfsdrfsdfrerewr.Count; m++)
                                                        {
                                                            if (allControls.sfsdrfsdfrerewr[m].Tag != null && allControls.sfsdrfsdfrerewr[m].Tag.ToString() == CurrentID)
                                                            {
                                                                for (int k = 0; k < allControls.sfsdrfsdfrerewr[m].igosooerweoowg.Count; k++)
                                                                {
                                                                    allControls.sfsdrfsdfrerewr[m].igosooerweoowg[k].Tag = null;
                                                                    allControls.sfsdrfsdfrerewr[m].igosooerweoowg[k].Source = null;
                                                                }

                                                                allControls.sfsdrfsdfrerewr[m].sdfs3432dfgsdfsfd32sfds = false;
                                                                allControls.sfsdrfsdfrerewr[m].Tag = null;
                                                                break;
                                                            }
                                                        }
                                                    }


                                                    // This is the object Undo took from the live list,
                                                    // so the same instance goes back into the data.
                                                    dfsdfderew book = UndoBooks[li];

                                                    //Removing the undo
                                                    for (int ik = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; ik >= 0; ik--)
                                                    {
                                                        // Drops the removal records that Undo queued for
                                                        // this ID, walking backwards so RemoveAt skips
                                                        // nothing. This keeps the restored book's files out
                                                        // of the queue.
                                                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[ik].ID == book.dsf3r3d)
                                                        {
                                                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(ik);
                                                        }
                                                    }
                                            
                                                    //Let's turn the binary data into a real book data
                                                    allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].dsgdf43543fgfd(book);

                                                    //update the data to prepare for creation of the visuals
                                                    allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].dfgdsfg454fdg454();

                                                    //Add the new book if the book is within the book lists tab UI
                                                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                                                    {
                                                        // By now the stored object has been passed to
                                                        // dsgdf43543fgfd and dfgdsfg454fdg454 has run on the
                                                        // tab entry. Only after that is the visible list
                                                        // touched.
                                                        for (int m = 0; m < (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr.Count; m++)
                                                        {
                                                            RightTabControl subtab = (Application.Current.MainWindow as mainWindow).allControls.sfdsagrtytrytr[m];

                                                            // Tab controls are matched by Tag string against
                                                            // TabName. If none is shown, the book returns to the
                                                            // data only.
                                                            if (subtab != null && subtab.Tag != null && subtab.Tag.ToString() == TabName)
                                                            {
                                                                //Keep the position within the list
                                                                pos = Math.Max(0, Math.Min(pos, subtab.Items.Count));
                                                                // pos was just clamped to the range 0 to
                                                                // Items.Count, so AddNewItem gets a valid insert
                                                                // index. For example, pos 9 with 4 items becomes 4,
                                                                // an append, and pos -1 becomes 0.
                                                                subtab.IsWorkingOnData = true;

                                                                subtab.AddNewItem(book, pos);
                                                                subtab.IsWorkingOnData = false;
                                                                break;
                                                            }
                                                        }
                                                    }

                                                    //Save the library data
                                                    allTabs.sdfer3wer[i].sdf34e23fds[j].dfgdf43dfg433[ii].fdsg435hjghf56fgf = CurrentID;
                                                    // Each pass overwrites fdsg435hjghf56fgf and
                                                    // SelectedID, so after the loop both hold the last
                                                    // entry's ID, which is then passed to the refresh
                                                    // call.
                                                    SelectedID = CurrentID;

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

                    // The refresh block mirrors Undo, except that Redo also selects an item at the
                    // end.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls != null)
                    {
                        (Application.Current.MainWindow as mainWindow).allControls.dfsdfrwerwe(BookName, LibraryName, TabName, SelectedID, Flag_Mark_Color_Index);

                        (Application.Current.MainWindow as mainWindow).allControls.fgdf8567546 = SelectedID;

                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();

                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }
                        // As in Undo, failures in this block are swallowed.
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
                            
                        catch { }


                        // PosInt is the value left by Undo, which is the index of UndoBooks[0]
                        // when it was found, or 0. It is clamped to the last index of
                        // dsfssdf34r23423, so PosInt 6 with 3 items becomes 2.
                        PosInt = Math.Min(Math.Max(0, PosInt), (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.Items.Count - 1);


                        (Application.Current.MainWindow as mainWindow).allControls.dsfssdf34r23423.SelectedIndex = PosInt;
                        

                    }


                    //Library is updated
                }

                // Same final shared call as in Undo, reached on every Redo that has an owning
                // stack.
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sfajk3j249ifsokk3jkd9fisfs();
            }
        }

    }
}
