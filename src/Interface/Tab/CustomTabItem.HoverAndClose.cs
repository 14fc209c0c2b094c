/*
 * Handles hover-to-preload and the close button for a tab in the custom tab strip. When the
 * pointer enters an unselected tab with no mouse button held, a 0.35-second DispatcherTimer is
 * armed. Its tick checks that the pointer is still over the same tab, finds the matching entry in
 * the current collection and hands a one-entry load request to allControls.dfsgwdsf45324234.
 * MouseMoveCurrentCustomTabItemID, IsFirstTimeLoadBook and IsEnterLoadBookTimer are the state that
 * the enter handler and the tick share. The close handler wired in OnApplyTemplate confirms with
 * the user, then queues file and directory removals, purges pending index work, enqueues a
 * RemoveSubCatCommandItem, removes the tab and clears copy/cut state on all three tab control
 * types.
 */
using SyleVia.BookData;
using SyleVia.Controls;
using SyleVia.Resources.Languages;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;
using SyleVia.Tab.Right;
using SyleVia.Tab.Left;

namespace SyleVia.Interface.Tab
{
    public partial class CustomTabItem : TabItem, IDisposable
    {
        /// <summary>
        /// Runs on every pointer entry: first syncs the BookControl's df45324654rdfgddfgd record,
        /// then, only for an unselected tab entered with all buttons released, arms the hover timer
        /// and records this tab's Tag as the hover target.
        /// </summary>
        private void CustomTabItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // Bails out when WPF no longer reports the pointer over the item, so nothing is synced
            // or armed for a stale enter.
            if (!IsMouseOver)
            {
                return;
            }

            // Each link of the chain is null-checked because the main window may not be a
            // mainWindow or its controls may not be built yet.
            if (Application.Current.MainWindow is mainWindow && ((Application.Current.MainWindow as mainWindow).allControls != null) &&
                ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null))
            {
                BookControl control = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                if (control != null && control.IsVisible && control.IsEnabled)
                {
                    if (control.df45324654rdfgddfgd != null && control.ew4r324dsfsd != null)
                    {
                        // Same book: only ctime is refreshed, and PageNum is copied only when it
                        // differs, with updatestatus reset to None first. Example: record BookID
                        // "A" page 3, source dsf3r3d "A" and dfg43dfg4534dfg 5 gives ctime now,
                        // status None, PageNum 5. Different book: all four fields are overwritten.
                        if (control.ew4r324dsfsd.dsf3r3d == control.df45324654rdfgddfgd.BookID)
                        {
                            control.df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                            if (control.df45324654rdfgddfgd.PageNum != control.ew4r324dsfsd.dfg43dfg4534dfg)
                            {
                                control.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                                control.df45324654rdfgddfgd.PageNum = control.ew4r324dsfsd.dfg43dfg4534dfg;
                            }
                        }
                        else
                        {
                            control.df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                            control.df45324654rdfgddfgd.BookID = control.ew4r324dsfsd.dsf3r3d;
                            control.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                            control.df45324654rdfgddfgd.PageNum = control.ew4r324dsfsd.dfg43dfg4534dfg;
                        }
                    }
                }
            }

            // A selected tab is already showing its content, so no preload timer is armed for it.
            if (IsSelected)
            {
                return;
            }

            // The event's button state is checked so a click or drag in progress does not start a
            // preload.
            if (e.LeftButton == MouseButtonState.Released && e.RightButton == MouseButtonState.Released
                && e.MiddleButton == MouseButtonState.Released)
            {
                // The timer is created once and reused; the Tick handler is attached only at
                // creation, so it is never subscribed twice.
                if (LoadBookTimer == null)
                {
                    LoadBookTimer = new DispatcherTimer();
                    LoadBookTimer.Interval = TimeSpan.FromSeconds(0.35);
                    LoadBookTimer.Tick += LoadBookTimer_Tick;
                }
                try
                {
                    if (LoadBookTimer != null)
                    {
                        // An already running timer is left alone, so repeated enters don't reset
                        // its flags in the middle of a wait.
                        if (!LoadBookTimer.IsEnabled)
                        {
                            // IsFirstTimeLoadBook makes the first tick do nothing, so the earliest
                            // load comes on the second tick, about 0.7 s after entry (2 × 0.35 s).
                            IsFirstTimeLoadBook = true;
                            IsEnterLoadBookTimer = false;
                            LoadBookTimer.IsEnabled = true;
                            LoadBookTimer.Start();
                        }
                    }
                }
                catch { }

                // The Tag's string form is the tab's identity; the tick compares against this
                // value before loading.
                if (Tag != null)
                {
                    MouseMoveCurrentCustomTabItemID = Tag.ToString();
                }
                else
                {
                    MouseMoveCurrentCustomTabItemID = null;
                }
            }
        }

        /// <summary>
        /// Runs a chain of guards, then loads. The timer is stopped only on the success path inside
        /// the lock, so a failed guard leaves it ticking and the checks repeat every 0.35 s.
        /// IsEnterLoadBookTimer marks a tick in progress and is cleared on most exits.
        /// </summary>
        private void LoadBookTimer_Tick(object sender, EventArgs e)
        {
            // Consumes the skip set by the enter handler.
            if (IsFirstTimeLoadBook)
            {
                IsFirstTimeLoadBook = false;
                return;
            }

            // While the license window is open the tick returns without touching any flags, and
            // the timer keeps running.
            if (ValidateLicenseWindow.IsValidWindowOpen)
            {
                return;
            }

            // If an earlier tick is still marked as in progress, this one does nothing.
            if (IsEnterLoadBookTimer)
            {
                return;
            }

            IsEnterLoadBookTimer = true;

            if (!IsMouseOver)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            // The empty branch is the pass case. This reads the live Mouse state rather than event
            // args, so a button pressed after entry cancels this tick.
            if ((Mouse.LeftButton == MouseButtonState.Released) && (Mouse.RightButton == MouseButtonState.Released)
                && (Mouse.MiddleButton == MouseButtonState.Released))
            {

            }
            else
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            // The main window's IsSkipTimer flag suppresses the preload for this tick.
            if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).IsSkipTimer)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            if (ValidateLicenseWindow.IsValidWindowOpen)
            {
                return;
            }

            if (Tag == null)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            if (MouseMoveCurrentCustomTabItemID == null)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            // The tab under the pointer must still be the one recorded on entry; a mismatched ID
            // means the hover target changed, so no load happens.
            if (Tag.ToString() != MouseMoveCurrentCustomTabItemID)
            {
                IsEnterLoadBookTimer = false;
                return;
            }

            // The whole load runs under the lock object held by
            // jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks, so it is serialized with other code
            // locking the same object.
            lock (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.dsafjkji4387d8sfuuih3423dfdfs)
            {
                // The timer is stopped before loading, so one hover yields one load; a new mouse
                // enter is needed to arm it again.
                if (LoadBookTimer != null)
                {
                    IsEnterLoadBookTimer = false;
                    LoadBookTimer.Stop();
                    LoadBookTimer.IsEnabled = false;
                }

                MouseMoveCurrentCustomTabItemID = null;

                List<string[]> ToBeLoadedBookControlIDs = new List<string[]>();
                LoadBookControlInputData data = new LoadBookControlInputData();
                // Both IsKeying here and IsPreLoadingOne below are set on the request that is
                // handed off.
                data.IsKeying = true;

                if (allLibs == null || allLibs.dsfoo32ro32o90s3 == null)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }

                // After each call the chain is checked again before it is dereferenced, and the
                // tick returns if any link is null or the dfgdf43dfg433 list is empty.
                allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();

                if (allLibs == null || allLibs.dsfoo32ro32o90s3 == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }

                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();

                if (allLibs == null || allLibs.dsfoo32ro32o90s3 == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds == null || allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count == 0)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }

                string subcatid = null;
                // Linear search for the first entry whose fdgs4dfgdfg equals this tab's Tag.
                // dfgshgddfgd is called on the match before its ID is taken. With no match,
                // subcatid stays null and the tick ends.
                for (int topsubcat = 0; topsubcat < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count; topsubcat++)
                {
                    if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[topsubcat].fdgs4dfgdfg != null)
                    {
                        if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[topsubcat].fdgs4dfgdfg == Tag.ToString())
                        {
                            allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[topsubcat].dfgshgddfgd();
                            subcatid = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[topsubcat].fdgs4dfgdfg;
                            break;
                        }
                    }
                }

                if (subcatid == null)
                {
                    IsEnterLoadBookTimer = false;
                    return;
                }

                // Order matters to the consumer: dsfsfsdf, y4543dsfs3432dfd, Tag, subcatid.
                // Because a match requires equality, the last two elements always hold the same
                // string.
                string[] workingLibIDAndSelectedTopCatID = new string[4] { allLibs.dsfoo32ro32o90s3.dsfsfsdf, allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd, Tag.ToString(), subcatid };

                // WorkingLibID comes from allLibs.sdfsdf32343232sdf32, not from
                // dsfoo32ro32o90s3.dsfsfsdf, which fills the array's first slot. Sub-category and
                // book IDs are left null; only the array carries the sub-category.
                data.WorkingLibID = allLibs.sdfsdf32343232sdf32;
                data.SelectedTopCatID = allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd;
                data.SelectedSubCatID = null;
                data.SelectedBookID = null;
                data.IsPreLoadingOne = true;

                ToBeLoadedBookControlIDs.Add(workingLibIDAndSelectedTopCatID);

                // The list always holds exactly one entry at this point, so this branch always
                // runs.
                if (ToBeLoadedBookControlIDs.Count > 0)
                {
                    // Repeats the record sync from the enter handler just before loading, but it
                    // requires this tab to be visible and enabled and does not test
                    // control.IsEnabled.
                    if (Application.Current.MainWindow is mainWindow && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        BookControl control = (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432;
                        if (control != null && control.df45324654rdfgddfgd != null && control.ew4r324dsfsd != null && 
                            this.IsVisible && this.IsEnabled && control.IsVisible)
                        {
                            if (control.ew4r324dsfsd.dsf3r3d == control.df45324654rdfgddfgd.BookID)
                            {
                                control.df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                                if (control.df45324654rdfgddfgd.PageNum != control.ew4r324dsfsd.dfg43dfg4534dfg)
                                {
                                    control.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                                    control.df45324654rdfgddfgd.PageNum = control.ew4r324dsfsd.dfg43dfg4534dfg;
                                }
                            }
                            else
                            {
                                control.df45324654rdfgddfgd.ctime = DateTime.Now.Ticks;
                                control.df45324654rdfgddfgd.BookID = control.ew4r324dsfsd.dsf3r3d;
                                control.df45324654rdfgddfgd.updatestatus = PageUpdateStatus.None;
                                control.df45324654rdfgddfgd.PageNum = control.ew4r324dsfsd.dfg43dfg4534dfg;
                            }
                        }
                    }

                    data.ToBeLoadedBookControlIDs = ToBeLoadedBookControlIDs;
                    // The load request is handed off while the lock is still held.
                    allControls.dfsgwdsf45324234(data);
                }
            }

            // The success path ends here and clears the in-progress flag; the early returns inside
            // the lock clear it themselves.
            IsEnterLoadBookTimer = false;
        }

        /// <summary>
        /// The close behavior exists only if the applied template contains a ButtonBase named
        /// PART_TabCloseButton; otherwise the tab has no working close button.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ButtonBase closeButton = this.Template.FindName("PART_TabCloseButton", this) as ButtonBase;
            if (closeButton != null)
            {
                closeButton.Click += (a, b) =>
                {
                    // Only a No result aborts; Yes and any other result fall through to the
                    // removal.
                    MessageBoxResult msgResult = MyMessageBox.Show(Application.Current.MainWindow, closeButton, Strings.AreSureDeleteThis);

                    if (msgResult == MessageBoxResult.Yes)
                    {
                        
                    }
                    else if (msgResult == MessageBoxResult.No)
                    {
                        return;
                    }

                    // Walks up the visual tree. If the tab is not hosted in a CustomTabControl or
                    // has no Tag, nothing is removed.
                    CustomTabControl customTabControl1 = FindParentControl<CustomTabControl>(this);
                    if (customTabControl1 == null || this.Tag == null)
                    {
                        return;
                    }

                    if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null)
                    {
                        allLibs.dsfoo32ro32o90s3.kjfgh34fgdhhgf();
                    }

                    dsfgsedfsdfds343 customSubCatToBeRemoved = null;

                    // Same lookup as in the tick: the first entry whose fdgs4dfgdfg equals the Tag
                    // becomes the one to remove, after dfgshgddfgd is called on it.
                    if (allLibs != null && allLibs.dsfoo32ro32o90s3 != null && allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds != null)
                    {
                        allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fghfgh443rfgrnuy56tgh();
                        for (int toprealsubcat = 0; toprealsubcat < allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433.Count; toprealsubcat++)
                        {
                            if (allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[toprealsubcat].fdgs4dfgdfg == Tag.ToString())
                            {
                                allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[toprealsubcat].dfgshgddfgd();
                                customSubCatToBeRemoved = allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dfgdf43dfg433[toprealsubcat];
                                break;
                            }
                        }
                    }

                    // The multi-selection entry is dropped before the match check, so it is
                    // removed even when no matching entry is found.
                    if (MultiSelectedCustomItem != null && MultiSelectedCustomItem.Contains(Tag.ToString()))
                    {
                        MultiSelectedCustomItem.Remove(Tag.ToString());
                    }

                    // Without a matching entry the handler stops here, and only the selection has
                    // changed.
                    if (customSubCatToBeRemoved == null)
                    {
                        return;
                    }

                    string customSubCatUniqueIDToBeRemoved = customSubCatToBeRemoved.fdgs4dfgdfg;

                    // Pending removal entries with the same ID are dropped first, so the entries
                    // built below replace them. The loop runs backwards so RemoveAt does not skip
                    // the next element.
                    for (int i = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Count - 1; i >= 0; i--)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s[i].ID == customSubCatUniqueIDToBeRemoved)
                        {
                            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.RemoveAt(i);
                        }
                    }

                    // Directory path under root mcmnjernj3948dfjisjdkjj3s3d: sdfsfd34dsfds,
                    // dsfsdf34dsdsfd, then dfsgrd4534fdg56435fgfd; it is queued as a Directory
                    // removal.
                    string topCatDir = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.mcmnjernj3948dfjisjdkjj3s3d;
                    topCatDir = Path.Combine(topCatDir, customSubCatToBeRemoved.sdfsfd34dsfds);
                    topCatDir = Path.Combine(topCatDir, customSubCatToBeRemoved.dsfsdf34dsdsfd);
                    topCatDir = Path.Combine(topCatDir, customSubCatToBeRemoved.dfsgrd4534fdg56435fgfd);

                    RemoveFileInfo removeFileSubCatDir = new RemoveFileInfo();
                    removeFileSubCatDir.filename = topCatDir;
                    removeFileSubCatDir.ID = customSubCatUniqueIDToBeRemoved;
                    removeFileSubCatDir.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    removeFileSubCatDir.TimeTick = DateTime.Now.Ticks;

                    // Each entry is queued only if an equal one is not already present, which
                    // avoids duplicates.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeFileSubCatDir))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeFileSubCatDir);
                    }

                    // File path under root asdfsajk3jkjisjdfij3jkjskdfs. For example, with
                    // segments "L" and "T" and fdgs4dfgdfg "S1", it ends in L\T\S1.xml.
                    string subCatFileToBeRemoved = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    subCatFileToBeRemoved = Path.Combine(subCatFileToBeRemoved, customSubCatToBeRemoved.sdfsfd34dsfds);
                    subCatFileToBeRemoved = Path.Combine(subCatFileToBeRemoved, customSubCatToBeRemoved.dsfsdf34dsdsfd);
                    subCatFileToBeRemoved = Path.Combine(subCatFileToBeRemoved, customSubCatToBeRemoved.fdgs4dfgdfg + ".xml");

                    RemoveFileInfo removeFileSubCatFile = new RemoveFileInfo();
                    removeFileSubCatFile.filename = subCatFileToBeRemoved;
                    removeFileSubCatFile.ID = customSubCatUniqueIDToBeRemoved;
                    removeFileSubCatFile.fileType = RemoveFileInfo.RemoveFileType.File;
                    removeFileSubCatFile.TimeTick = DateTime.Now.Ticks;

                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeFileSubCatFile))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeFileSubCatFile);
                    }

                    // Uses the same root as the .xml file but ends in dfsgrd4534fdg56435fgfd, and
                    // it is queued as a Directory, not a File.
                    string bookCatFileToBeRemoved = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfsajk3jkjisjdfij3jkjskdfs;
                    bookCatFileToBeRemoved = Path.Combine(bookCatFileToBeRemoved, customSubCatToBeRemoved.sdfsfd34dsfds);
                    bookCatFileToBeRemoved = Path.Combine(bookCatFileToBeRemoved, customSubCatToBeRemoved.dsfsdf34dsdsfd);
                    bookCatFileToBeRemoved = Path.Combine(bookCatFileToBeRemoved, customSubCatToBeRemoved.dfsgrd4534fdg56435fgfd);

                    RemoveFileInfo removeFileBookCatDir = new RemoveFileInfo();
                    removeFileBookCatDir.filename = bookCatFileToBeRemoved;
                    removeFileBookCatDir.ID = customSubCatUniqueIDToBeRemoved;
                    removeFileBookCatDir.fileType = RemoveFileInfo.RemoveFileType.Directory;
                    removeFileBookCatDir.TimeTick = DateTime.Now.Ticks;

                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeFileBookCatDir))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeFileBookCatDir);
                    }

                    // The SearchSubCat and SearchNoteSubCat entries carry no filename; only the ID
                    // identifies what to drop.
                    RemoveFileInfo removeFileSubCat = new RemoveFileInfo();
                    removeFileSubCat.filename = null;
                    removeFileSubCat.ID = customSubCatUniqueIDToBeRemoved;
                    removeFileSubCat.fileType = RemoveFileInfo.RemoveFileType.SearchSubCat;
                    removeFileSubCat.TimeTick = DateTime.Now.Ticks;

                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeFileSubCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeFileSubCat);
                    }

                    // The ID is also recorded in asdfjiskjk3ijsdfs.dsferwer and in the note
                    // searcher's DeletedSubCatIDs, in each case without duplicates.
                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Contains(customSubCatUniqueIDToBeRemoved))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.asdfjiskjk3ijsdfs.dsferwer.Add(customSubCatUniqueIDToBeRemoved);
                    }

                    RemoveFileInfo removeFileNoteSubCat = new RemoveFileInfo();
                    removeFileNoteSubCat.filename = null;
                    removeFileNoteSubCat.ID = customSubCatUniqueIDToBeRemoved;
                    removeFileNoteSubCat.fileType = RemoveFileInfo.RemoveFileType.SearchNoteSubCat;
                    removeFileNoteSubCat.TimeTick = DateTime.Now.Ticks;

                    if (!jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Contains(removeFileNoteSubCat))
                    {
                        jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfajkj324993osoo3s.Add(removeFileNoteSubCat);
                    }

                    if (!SearchControl.MyNoteSearcher.DeletedSubCatIDs.Contains(customSubCatUniqueIDToBeRemoved))
                    {
                        SearchControl.MyNoteSearcher.DeletedSubCatIDs.Add(customSubCatUniqueIDToBeRemoved);
                    }

                    // Makes sure the shared 5-second timer with handler
                    // skjkksdjfiiiii399dsf8934sdf is running once new entries are queued. It is
                    // created on first use and restarted if stopped; a running timer is left as
                    // is.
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

                    // Finds this tab's position among the CustomTabItems, stores it on the entry
                    // and passes it as PosInt. If the tab is not found, the index stays 0.
                    int index = 0;

                    for (int i = 0; i < customTabControl1.Items.Count; i++)
                    {
                        if (customTabControl1.Items[i] is CustomTabItem)
                        {
                            if ((customTabControl1.Items[i] as CustomTabItem).Tag != null)
                            {
                                if ((customTabControl1.Items[i] as CustomTabItem).Tag.ToString() == customSubCatUniqueIDToBeRemoved)
                                {
                                    index = i;
                                    customSubCatToBeRemoved.Position = i;
                                    break;
                                }
                            }
                        }
                    }

                    // Under AddOrRemoveTaskLock, only Index-type tasks whose
                    // BookToken.indexBook.ghfghfg545 equals the Tag are removed; other task types
                    // are kept. The loop runs backwards so removals don't shift unvisited items.
                    object lockObject = mdsiowoeroriee.AddOrRemoveTaskLock;
                    lock (lockObject)
                    {
                        if (mdsiowoeroriee.TaskList != null)
                        {
                            if (mdsiowoeroriee.TaskList.Count > 0)
                            {
                                for (int itask = mdsiowoeroriee.TaskList.Count - 1; itask >= 0; itask--)
                                {
                                    if (mdsiowoeroriee.TaskList[itask].IndexTaskType == IndexTask.TaskType.Index)
                                    {
                                        if (mdsiowoeroriee.TaskList[itask].BookToken != null)
                                        {
                                            if (mdsiowoeroriee.TaskList[itask].BookToken.indexBook != null)
                                            {
                                                if (mdsiowoeroriee.TaskList[itask].BookToken.indexBook.ghfghfg545 == Tag.ToString())
                                                {
                                                    mdsiowoeroriee.TaskList.RemoveAt(itask);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Same backwards purge, by ghfghfg545, for the list guarded by
                    // jjjjds8iu3984u38dsjhfujhj34ud.
                    lockObject = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjjds8iu3984u38dsjhfujhj34ud;
                    lock (lockObject)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count > 0)
                        {
                            for (int isearchdirtydata = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.Count - 1; isearchdirtydata >= 0; isearchdirtydata--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd[isearchdirtydata].ghfghfg545 == Tag.ToString())
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfasjij3i4jijsdikfjij34wsdfd.RemoveAt(isearchdirtydata);
                                }
                            }
                        }
                    }

                    // Third purge, matching on indexBook.ghfghfg545, under its own lock object.
                    lockObject = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfij3i4jijkdsfmkjk3j4sdfsd;
                    lock (lockObject)
                    {
                        if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count > 0)
                        {
                            for (int iex = jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.Count - 1; iex >= 0; iex--)
                            {
                                if (jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd[iex].indexBook.ghfghfg545 == Tag.ToString())
                                {
                                    jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.sdfjj3ijijskdfjikji3j4isfjkj343dfd.RemoveAt(iex);
                                }
                            }
                        }
                    }

                    // Always holds exactly one entry here, since a null match returned earlier.
                    List<dsfgsedfsdfds343> TopSubCatsToBeRemoved = new List<dsfgsedfsdfds343>();
                    if (customSubCatToBeRemoved != null)
                    {
                        TopSubCatsToBeRemoved.Add(customSubCatToBeRemoved);
                    }

                    // IsWorkingOnFiles is true only while the command is built and enqueued, and
                    // is reset right after. The command carries the tab type, a creation tick, the
                    // position found above, the tab control ID (when allControls exists) and the
                    // tab's ID.
                    FileCommandStack.IsWorkingOnFiles = true;
                    RemoveSubCatCommandItem removeTopCommand = new RemoveSubCatCommandItem((Application.Current.MainWindow as mainWindow).MyFileCommandStack, TopSubCatsToBeRemoved);
                    removeTopCommand.TabType = TabControlType.CustomTabControl;
                    removeTopCommand.CreatedTimeTick = DateTime.Now.Ticks;
                    removeTopCommand.PosInt = index;
                    if ((Application.Current.MainWindow is mainWindow) && ((Application.Current.MainWindow as mainWindow).allControls != null))
                    {
                        removeTopCommand.TabControlID = (Application.Current.MainWindow as mainWindow).allControls.sada5643543;
                    }
                    removeTopCommand.TabItemID = Tag.ToString();
                    (Application.Current.MainWindow as mainWindow).MyFileCommandStack.Enqueue(removeTopCommand);
                    FileCommandStack.IsWorkingOnFiles = false;

                    // Search results are cleared, since they may refer to the removed entry.
                    if ((Application.Current.MainWindow as mainWindow).mySearchControl != null)
                    {
                        (Application.Current.MainWindow as mainWindow).mySearchControl.Clear();
                    }

                    // The BookControl is refreshed through ldfdsaovueronote and hdooweoseerc, and
                    // its digit popup is hidden; snapshots are refreshed when present.
                    if ((Application.Current.MainWindow as mainWindow).allControls != null && (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                    {
                        if ((Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432 != null)
                        {
                            (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.ldfdsaovueronote();
                        }
                        if ((Application.Current.MainWindow as mainWindow).mySnapShots != null)
                        {
                            (Application.Current.MainWindow as mainWindow).mySnapShots.RefreshItems();
                        }
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.hdooweoseerc();
                        (Application.Current.MainWindow as mainWindow).allControls.dsfwsdrfr3432.HideDigitPopup();
                    }

                    // RightTabItem's multi-selection is cleared only when the closed tab was the
                    // selected one.
                    if (IsSelected)
                    {
                        RightTabItem.MultiSelectedRightItem.Clear();
                    }

                    // The collection is updated by Tag before the tab leaves the control, so the
                    // data no longer lists the item when RemoveItem runs.
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.dhfdghf5465454(Tag.ToString());
                    // The top category's save is scheduled here, as the top-category strip
                    // schedules its library's.
                    allLibs.dsfoo32ro32o90s3.dsfsdfs33qdcgdfds.fhfg546hggfh5654gfg();
                    customTabControl1.RemoveItem(this);

                    // Finds the sdf34e23fds entry whose adfs234dfsdfd equals the current
                    // y4543dsfs3432dfd and calls fghfgh443rfgrnuy56tgh on it twice. If its
                    // dfgdf43dfg433 list is then empty, a null load is sent and fgdf8567546 is
                    // cleared. Only the first match is handled.
                    for (int i = 0; i < allLibs.dsfoo32ro32o90s3.sdf34e23fds.Count; i++)
                    {
                        if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].adfs234dfsdfd == allLibs.dsfoo32ro32o90s3.y4543dsfs3432dfd)
                        {
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();
                            allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].fghfgh443rfgrnuy56tgh();

                            if (allLibs.dsfoo32ro32o90s3.sdf34e23fds[i].dfgdf43dfg433.Count == 0)
                            {
                                allControls.dfsgwdsf45324234(null);
                                allControls.fgdf8567546 = null;
                            }

                            break;
                        }
                    }

                    // All pending copy and cut state in the Right, Custom and Left tab controls is
                    // discarded, whether or not it involved this tab.
                    RightTabControl.IsThereACopy = false;
                    RightTabControl.IsThereACut = false;
                    RightTabControl.ToBeCutList.Clear();
                    RightTabControl.ToBeCopiedList.Clear();
                    RightTabControl.CutLibID = null;
                    RightTabControl.CutTopCatID = null;
                    RightTabControl.CutSubCatID = null;
                    CustomTabControl.IsThereACopy = false;
                    CustomTabControl.IsThereACut = false;
                    CustomTabControl.ToBeCutList.Clear();
                    CustomTabControl.ToBeCopiedList.Clear();
                    LeftTabControl.IsThereACopy = false;
                    LeftTabControl.IsThereACut = false;
                    LeftTabControl.ToBeCutList.Clear();
                    LeftTabControl.ToBeCopiedList.Clear();
                };

            }
        }

        /// <summary>
        /// Deep-copies an element by writing it to XAML with XamlWriter and parsing the text back
        /// with XamlReader, which gives a new object tree. Only what XamlWriter can serialize
        /// survives; for example, event handlers are not carried over.
        /// </summary>
        public static object CloneElement(object elementToClone)
        {
            var strWriter = new StringWriter();
            System.Windows.Markup.XamlWriter.Save(elementToClone, strWriter);
            return System.Windows.Markup.XamlReader.Load(new XmlTextReader(new StringReader(strWriter.ToString())));
        }

        /// <summary>
        /// Returns the nearest visual ancestor of type T, or null at the root. The starting object
        /// itself is never tested. VisualTreeHelper.GetParent expects a Visual or Visual3D, so
        /// other DependencyObjects cannot be passed here.
        /// </summary>
        public static T FindParentControl<T>(DependencyObject outerDepObj) where T : DependencyObject
        {
            DependencyObject dObj = VisualTreeHelper.GetParent(outerDepObj);
            if (dObj == null) return null;

            if (dObj is T)
                return dObj as T;

            while ((dObj = VisualTreeHelper.GetParent(dObj)) != null)
            {
                if (dObj is T)
                    return dObj as T;
            }

            return null;
        }
    }
}
